/*
 * Runs a set of checks on a connection to confirm that its query engine honours individual query
 * field settings: alias, inclusion in the result, type conversion, distinct, ordering, filtering,
 * expressions and paging. Each check first calls GetDataSourceAsync, which builds a new data
 * source over the first table of the connection's schema. It then changes settings on that table's
 * fields, runs GetDataTableAsync, and compares the returned columns or rows with what the setting
 * should produce. Each check reports through OperationResult<bool>. Result is true when every step
 * passed. Otherwise Exception holds either the error from a failed schema or data call, or a
 * DashboardException with IQ_ValidationError. The only state the instance keeps between calls is
 * the connection.
 */
namespace Syncfusion.Dashboard.Core.Connection
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Syncfusion.Dashboard.Core.DataSources;
    using Syncfusion.Dashboard.Core.Exceptions;

    /// <summary>
    /// Class that contains the methods that test the different capabilities of specific fields.
    /// </summary>
    public class QueryFieldIntegration
    {
        /// <summary>
        /// The connection whose schema and query engine every check exercises. It is also added to
        /// the dashboard that GetDataSourceAsync creates for each data source.
        /// </summary>
        private readonly ConnectionBase connection;

        /// <summary>
        /// Initializes a new instance of the QueryFieldIntegration class.
        /// </summary>
        public QueryFieldIntegration(ConnectionBase connection)
        {
            // Rejects null here so that the checks can use the connection without testing it for
            // null on every call.
            this.connection = connection ?? throw new ArgumentNullException(nameof(connection));
        }

        /// <summary>
        /// Tests that QueryField.Alias is working
        /// </summary>
        public async Task<OperationResult<bool>> IsAliasWorkingAsync()
        {
            // Runs the check with CancellationToken.None, so the call cannot be cancelled. The
            // parameterless overloads below follow the same pattern.
            return await this.IsAliasWorkingAsync(CancellationToken.None);
        }

        /// <summary>
        /// Tests that QueryField.Alias is working
        /// </summary>
        public virtual async Task<OperationResult<bool>> IsAliasWorkingAsync(CancellationToken token)
        {
            // The alias that the check assigns and then expects as the name of the first returned
            // column.
            var columnId = "My field id";
            // Builds a new data source in which only the table's first field is left visible.
            var operationResult = await this.GetDataSourceAsync(token);

            // A schema failure is passed through unchanged as this check's exception, with Result
            // left false.
            if (operationResult.HasError)
            {
                return new OperationResult<bool>
                {
                    Exception = operationResult.Exception
                };
            }

            var ds = operationResult.Result;
            // Aliases the first field, the one GetDataSourceAsync left visible, so the alias
            // should rename the first column of the result.
            ds.Tables[0].Fields[0].SourceQueryField.Alias = columnId;

            // Fetches at most one row from offset 0. The pagination check shows that the third
            // argument is the row limit and the fourth is the offset. Only the column metadata is
            // inspected here.
            var result = await ds.GetDataTableAsync(ds.GetVisibleSourceFields(), token, 1, 0);

            // A query failure ends the check and returns the query's own exception.
            if (result.HasError)
            {
                return new OperationResult<bool>
                {
                    Exception = result.Exception
                };
            }

            // The column name must equal the alias exactly. If the column is still named after the
            // source field, the check fails and the message shows both names.
            if (result.Result.Data.Columns[0].ColumnName != columnId)
            {
                return new OperationResult<bool>
                {
                    Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError, string.Format(CultureInfo.CurrentCulture, "Expected colum id: {0}, Current column id: {1}", columnId, result.Result.Data.Columns[0].ColumnName))
                };
            }

            // Reached only when the alias shows up as the first column name.
            return new OperationResult<bool> { Result = true };
        }

        /// <summary>
        /// Tests that QueryField.IsInResult is working
        /// </summary>
        public async Task<OperationResult<bool>> IsIsInResultWorkingAsync()
        {
            return await this.IsIsInResultWorkingAsync(CancellationToken.None);
        }

        /// <summary>
        /// Tests that QueryField.IsInResult is working
        /// </summary>
        public virtual async Task<OperationResult<bool>> IsIsInResultWorkingAsync(CancellationToken token)
        {
            // Starts from a new data source with only the first field visible.
            var operationResult = await this.GetDataSourceAsync(token);

            if (operationResult.HasError)
            {
                return new OperationResult<bool>
                {
                    Exception = operationResult.Exception
                };
            }

            var ds = operationResult.Result;

            // Marks every field of the table as included in the result before the first query.
            ds.Tables[0].Fields.ForEach(f =>
            {
                f.SourceQueryField.IsInResult = true;
            });

            // Queries with one row, so that only the number of returned columns matters.
            var result = await ds.GetDataTableAsync(ds.GetVisibleSourceFields(), token, 1, 0);

            if (result.HasError)
            {
                return new OperationResult<bool>
                {
                    Exception = result.Exception
                };
            }

            // With every field included, expects one column per field of the table. For example, a
            // table with 5 fields must give 5 columns.
            if (result.Result.Data.Columns.Count != ds.Tables[0].Fields.Count)
            {
                return new OperationResult<bool>
                {
                    Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError, string.Format(CultureInfo.CurrentCulture, "Expected colum count: {0}, Current column count: {1}", ds.Tables[0].Fields.Count, result.Result.Data.Columns.Count))
                };
            }

            // Excludes the first field, which should drop exactly one column from the result.
            ds.Tables[0].Fields[0].SourceQueryField.IsInResult = false;

            result = await ds.GetDataTableAsync(ds.GetVisibleSourceFields(), token, 1, 0);

            if (result.HasError)
            {
                return new OperationResult<bool>
                {
                    Exception = result.Exception
                };
            }

            // Continuing the example, 5 fields with the first one excluded must give 4 columns.
            if (result.Result.Data.Columns.Count != ds.Tables[0].Fields.Count - 1)
            {
                return new OperationResult<bool>
                {
                    Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError, string.Format(CultureInfo.CurrentCulture, "Expected colum count: {0}, Current column count: {1}", ds.Tables[0].Fields.Count, result.Result.Data.Columns.Count))
                };
            }

            return new OperationResult<bool> { Result = true };
        }

        /// <summary>
        /// Test that QueryField.Conversion is working
        /// </summary>
        public async Task<OperationResult<bool>> IsConversionWorkingAsync()
        {
            return await this.IsConversionWorkingAsync(CancellationToken.None);
        }

        /// <summary>
        /// Test that QueryField.Conversion is working
        /// </summary>
        public virtual async Task<OperationResult<bool>> IsConversionWorkingAsync(CancellationToken token)
        {
            // Starts from a new data source built over the connection's first schema table.
            var operationResult = await this.GetDataSourceAsync(token);

            if (operationResult.HasError)
            {
                return new OperationResult<bool>
                {
                    Exception = operationResult.Exception
                };
            }

            var ds = operationResult.Result;

            // Needs a field whose native type is not String, because converting a string column to
            // String would change nothing visible. The first such field in table order is used.
            var f = ds.Tables[0].Fields.FirstOrDefault(fi => fi.Type.Type != SimplifiedDataType.String);

            // A table with only string fields cannot run this check, so it is reported as a
            // validation error rather than a pass.
            if (f == null)
            {
                return new OperationResult<bool>
                {
                    Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError, "The test requires a non string field")
                };
            }

            // Shows only the chosen field, so that it becomes column 0 of the result.
            ds.Tables[0].Fields.ForEach(fi =>
            {
                fi.IsVisible = fi == f;
            });

            var result = await ds.GetDataTableAsync(ds.GetVisibleSourceFields(), token, 1, 0);

            if (result.HasError)
            {
                return new OperationResult<bool>
                {
                    Exception = result.Exception
                };
            }

            // Before any conversion, the column type must match the field's DesiredType. This sets
            // the baseline that the converted query is compared against.
            if (result.Result.Data.Columns[0].DataType != f.DesiredType)
            {
                return new OperationResult<bool>
                {
                    Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError, string.Format(CultureInfo.CurrentCulture, "Expected colum type: {0}, Current column type: {1}", f.DesiredType, result.Result.Data.Columns[0].DataType))
                };
            }

            // Asks the engine to convert this field to String on output.
            f.SourceQueryField.Conversion = new ConversionInfo
            {
                OutputType = SimplifiedDataType.String
            };

            result = await ds.GetDataTableAsync(ds.GetVisibleSourceFields(), token, 1, 0);

            if (result.HasError)
            {
                return new OperationResult<bool>
                {
                    Exception = result.Exception
                };
            }

            // After the conversion, the column's type mapped through ToType must be string. For
            // example, an integer field that still arrives as a number fails here.
            if (result.Result.Data.Columns[0].DataType.ToType() != typeof(string))
            {
                return new OperationResult<bool>
                {
                    Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError, string.Format(CultureInfo.CurrentCulture, "Expected colum type: {0}, Current column type: {1}", typeof(string), result.Result.Data.Columns[0].DataType.ToType()))
                };
            }

            return new OperationResult<bool> { Result = true };
        }

        /// <summary>
        /// Test that QueryField.Distinct is working
        /// </summary>
        public async Task<OperationResult<bool>> IsDistinctWorkingAsync(DashboardContainer dashboard)
        {
            return await this.IsDistinctWorkingAsync(dashboard, CancellationToken.None);
        }

        /// <summary>
        /// Test that QueryField.Distinct is working
        /// </summary>
        public virtual async Task<OperationResult<bool>> IsDistinctWorkingAsync(DashboardContainer dashboard, CancellationToken token)
        {
            // Starts from a new data source built over the connection's first schema table.
            var operationResult = await this.GetDataSourceAsync(token);

            if (operationResult.HasError)
            {
                return new OperationResult<bool>
                {
                    Exception = operationResult.Exception
                };
            }

            var ds = operationResult.Result;

            // Uses the first field of the table. Its source is replaced by a constant below, so
            // its original type does not matter.
            var f = ds.Tables[0].Fields.FirstOrDefault();

            if (f == null)
            {
                return new OperationResult<bool>
                {
                    Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError, "The test requires a field")
                };
            }

            // Replaces the field's source with a constant string expression under a fixed alias,
            // so every row of the table yields the same value.
            f.SourceQueryField.Type = SimplifiedDataType.String;
            f.SourceQueryField.Expression = new ValueInfo { Value = "Test distinct" }.ToExpressionField();
            f.SourceQueryField.Alias = "expression_1";

            // Shows only the rewritten field, so that each row holds just the constant.
            ds.Tables[0].Fields.ForEach(fi =>
            {
                fi.IsVisible = fi == f;
            });

            // Asks for two rows. Without Distinct, the constant appears once per row.
            var result = await ds.GetDataTableAsync(ds.GetVisibleSourceFields(), token, 2, 0);

            if (result.HasError)
            {
                return new OperationResult<bool>
                {
                    Exception = result.Exception
                };
            }

            // Exactly two rows are required, so the table must hold at least two rows. With a
            // single row the check fails before Distinct is ever tested.
            if (result.Result.Data.Rows.Count != 2)
            {
                return new OperationResult<bool>
                {
                    Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError, string.Format(CultureInfo.CurrentCulture, "Expected row count: {0}, Current row count: {1}", 2, result.Result.Data.Rows.Count))
                };
            }

            // Every row now holds the same constant, so Distinct should collapse the result to one
            // row even though the limit allows two.
            f.SourceQueryField.Distinct = true;

            result = await ds.GetDataTableAsync(ds.GetVisibleSourceFields(), token, 2, 0);

            if (result.HasError)
            {
                return new OperationResult<bool>
                {
                    Exception = result.Exception
                };
            }

            if (result.Result.Data.Rows.Count != 1)
            {
                return new OperationResult<bool>
                {
                    Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError, string.Format(CultureInfo.CurrentCulture, "Expected row count: {0}, Current row count: {1}", 1, result.Result.Data.Rows.Count))
                };
            }

            return new OperationResult<bool> { Result = true };
        }

        /// <summary>
        /// Tests that QueryField.Order is working
        /// </summary>
        public async Task<OperationResult<bool>> IsOrderWorkingAsync()
        {
            return await this.IsOrderWorkingAsync(CancellationToken.None);
        }

        /// <summary>
        /// Tests that QueryField.Order is working
        /// </summary>
        public virtual async Task<OperationResult<bool>> IsOrderWorkingAsync(CancellationToken token)
        {
            // Starts from a new data source built over the connection's first schema table.
            var operationResult = await this.GetDataSourceAsync(token);

            if (operationResult.HasError)
            {
                return new OperationResult<bool>
                {
                    Exception = operationResult.Exception
                };
            }

            var ds = operationResult.Result;

            // Orders by the first field of the table, which is made the only visible column below.
            var f = ds.Tables[0].Fields.FirstOrDefault();

            if (f == null)
            {
                return new OperationResult<bool>
                {
                    Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError, "The test requires a field")
                };
            }

            ds.Tables[0].Fields.ForEach(fi =>
            {
                fi.IsVisible = fi == f;
            });

            // Sorts ascending first. The same field is then sorted descending.
            f.SourceQueryField.Order = QueryOrder.Asc;

            var result = await ds.GetDataTableAsync(ds.GetVisibleSourceFields(), token, 2, 0);

            if (result.HasError)
            {
                return new OperationResult<bool>
                {
                    Exception = result.Exception
                };
            }

            // Two rows are needed to observe an order.
            if (result.Result.Data.Rows.Count != 2)
            {
                return new OperationResult<bool>
                {
                    Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError, string.Format(CultureInfo.CurrentCulture, "Expected row count: {0}, Current row count: {1}", 2, result.Result.Data.Rows.Count))
                };
            }

            // The two values must differ. Equal values would pass both the ascending and the
            // descending check and prove nothing.
            if (result.Result.Data.Rows.First()[0] == result.Result.Data.Rows.ElementAt(1)[0])
            {
                return new OperationResult<bool>
                {
                    Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError, "The test requires 2 different rows")
                };
            }

            // Values are compared through IComparable. A value whose type does not implement it
            // becomes null and fails the check.
            IComparable v1 = result.Result.Data.Rows.First()[0] as IComparable;
            IComparable v2 = result.Result.Data.Rows.ElementAt(1)[0] as IComparable;

            // Ascending passes when the first value is not greater than the second. For values 3
            // then 7, CompareTo is negative and the check passes, while 7 then 3 fails.
            if (v1 == null || v2 == null || v1.CompareTo(v2) > 0)
            {
                return new OperationResult<bool>
                {
                    Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError, "The values were not comparable or value1 was greater than value2")
                };
            }

            // Reverses the order on the same field and queries again.
            f.SourceQueryField.Order = QueryOrder.Desc;

            result = await ds.GetDataTableAsync(ds.GetVisibleSourceFields(), token, 2, 0);

            if (result.HasError)
            {
                return new OperationResult<bool>
                {
                    Exception = result.Exception
                };
            }

            if (result.Result.Data.Rows.Count != 2)
            {
                return new OperationResult<bool>
                {
                    Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError, string.Format(CultureInfo.CurrentCulture, "Expected row count: {0}, Current row count: {1}", 2, result.Result.Data.Rows.Count))
                };
            }

            v1 = result.Result.Data.Rows.First()[0] as IComparable;
            v2 = result.Result.Data.Rows.ElementAt(1)[0] as IComparable;

            // Descending passes when the first value is not less than the second, so 7 then 3
            // passes here.
            if (v1 == null || v2 == null || v1.CompareTo(v2) < 0)
            {
                return new OperationResult<bool>
                {
                    Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError, "The values were not comparable or value2 was greater than value1")
                };
            }

            return new OperationResult<bool> { Result = true };
        }

        /// <summary>
        /// Tests that QueryField.Filter is working
        /// </summary>
        public async Task<OperationResult<bool>> IsFilterWorkingAsync(DashboardContainer dashboard)
        {
            return await this.IsFilterWorkingAsync(dashboard, CancellationToken.None);
        }

        /// <summary>
        /// Tests that QueryField.Filter is working
        /// </summary>
        public virtual async Task<OperationResult<bool>> IsFilterWorkingAsync(DashboardContainer dashboard, CancellationToken token)
        {
            // Starts from a new data source built over the connection's first schema table.
            var operationResult = await this.GetDataSourceAsync(token);

            if (operationResult.HasError)
            {
                return new OperationResult<bool>
                {
                    Exception = operationResult.Exception
                };
            }

            var ds = operationResult.Result;

            // Takes the first field and marks it distinct, so the two rows fetched below hold
            // different values and a filter on one of them must drop the other.
            var f = ds.Tables[0].Fields.FirstOrDefault();
            f.SourceQueryField.Distinct = true;

            if (f == null)
            {
                return new OperationResult<bool>
                {
                    Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError, "The test requires a field")
                };
            }

            // Shows only the filtered field, so that column 0 holds its values.
            ds.Tables[0].Fields.ForEach(fi =>
            {
                fi.IsVisible = fi == f;
            });

            var result = await ds.GetDataTableAsync(ds.GetVisibleSourceFields(), token, 2, 0);

            if (result.HasError)
            {
                return new OperationResult<bool>
                {
                    Exception = result.Exception
                };
            }

            // Two distinct values are needed, so one of them can be filtered for.
            if (result.Result.Data.Rows.Count != 2)
            {
                return new OperationResult<bool>
                {
                    Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError, string.Format(CultureInfo.CurrentCulture, "Expected row count: {0}, Current row count: {1}", 2, result.Result.Data.Rows.Count))
                };
            }

            // Takes the second row's value as text. A null value stays null and selects the ISNULL
            // operator below instead of ISEQUAL.
            var v1 = result.Result.Data.Rows.ElementAt(1)[0]?.ToString();

            // Filters the field to rows equal to that value, building the filter against the
            // supplied dashboard and converting it to the form the query field stores.
            f.SourceQueryField.Filter = new FilterInfo(dashboard)
            {
                Operator = v1 == null ? FunctionType.ISNULL : FunctionType.ISEQUAL,
                Value = v1.ToValueInfo(dashboard)
            }.ToFilter();

            result = await ds.GetDataTableAsync(ds.GetVisibleSourceFields(), token, 2, 0);

            if (result.HasError)
            {
                return new OperationResult<bool>
                {
                    Exception = result.Exception
                };
            }

            // Only the matching value should remain. For example, rows "A" and "B" filtered on "B"
            // must return one row.
            if (result.Result.Data.Rows.Count != 1)
            {
                return new OperationResult<bool>
                {
                    Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError, string.Format(CultureInfo.CurrentCulture, "Expected row count: {0}, Current row count: {1}", 1, result.Result.Data.Rows.Count))
                };
            }

            // Reads the remaining row's value as text, for comparison with the value that was
            // filtered on.
            var v2 = result.Result.Data.Rows.First()[0]?.ToString();

            // The row left by the filter must hold the filtered value, compared as strings with
            // ordinal string equality.
            if (v1?.Equals(v2) != true)
            {
                return new OperationResult<bool>
                {
                    Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError, "Expecting that v1 equals v2")
                };
            }

            return new OperationResult<bool> { Result = true };
        }

        /// <summary>
        /// Tests that QueryField.Expression is working
        /// </summary>
        public async Task<OperationResult<bool>> IsExpressionWorkingAsync(DashboardContainer dashboard)
        {
            return await this.IsExpressionWorkingAsync(dashboard, CancellationToken.None);
        }

        /// <summary>
        /// Tests that QueryField.Expression is working
        /// </summary>
        public async Task<OperationResult<bool>> IsExpressionWorkingAsync(DashboardContainer dashboard, CancellationToken token)
        {
            // Starts from a new data source built over the connection's first schema table.
            var operationResult = await this.GetDataSourceAsync(token);

            if (operationResult.HasError)
            {
                return new OperationResult<bool>
                {
                    Exception = operationResult.Exception
                };
            }

            var ds = operationResult.Result;

            var f = ds.Tables[0].Fields.FirstOrDefault();

            if (f == null)
            {
                return new OperationResult<bool>
                {
                    Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError, "The test requires a field")
                };
            }

            // Shows only the first field, which is later turned into an aggregate of itself.
            ds.Tables[0].Fields.ForEach(fi =>
            {
                fi.IsVisible = fi == f;
            });

            // Reads every row, using int.MaxValue as the limit, so that the baseline count covers
            // the whole table.
            var result = await ds.GetDataTableAsync(ds.GetVisibleSourceFields(), token, int.MaxValue, 0);

            if (result.HasError)
            {
                return new OperationResult<bool>
                {
                    Exception = result.Exception
                };
            }

            // The number of rows counted here must be reproduced by the aggregate below.
            var dataRowCount = result.Result.Data.Rows.Count;

            // Builds COUNT over a reference to the field itself and makes that the field's
            // expression. The same column now returns an aggregate instead of raw values.
            var functionInfo = FunctionInfo.Build(FunctionType.COUNT) as OneArgFunctionInfo;
            functionInfo.Arg1 = new FieldReferenceInfo(f).ToExpressionField();
            f.SourceQueryField.Expression = functionInfo.ToExpressionField();

            result = await ds.GetDataTableAsync(ds.GetVisibleSourceFields(), token, int.MaxValue, 0);

            if (result.HasError)
            {
                return new OperationResult<bool>
                {
                    Exception = result.Exception
                };
            }

            // An aggregate with no other columns should come back as a single row.
            if (result.Result.Data.Rows.Count != 1)
            {
                return new OperationResult<bool>
                {
                    Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError, "Expecting 1 row")
                };
            }

            // The count may arrive as any numeric type, so it is converted to Int64 with invariant
            // culture before comparing. For example, if 250 rows were read earlier, the aggregate
            // must read 250.
            var v1 = Convert.ToInt64(result.Result.Data.Rows.First()[0], CultureInfo.InvariantCulture);

            if (v1 != dataRowCount)
            {
                return new OperationResult<bool>
                {
                    Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError, string.Format(CultureInfo.CurrentCulture, "Expected value for Count: {0}, actual value: {1}", dataRowCount, v1))
                };
            }

            return new OperationResult<bool> { Result = true };
        }

        /// <summary>
        /// Tests that pagination is working
        /// </summary>
        public async Task<OperationResult<bool>> IsPaginationWorkingAsync()
        {
            return await this.IsPaginationWorkingAsync(CancellationToken.None);
        }

        /// <summary>
        /// Tests that pagination is working
        /// </summary>
        public virtual async Task<OperationResult<bool>> IsPaginationWorkingAsync(CancellationToken token)
        {
            // Starts from a new data source built over the connection's first schema table.
            var operationResult = await this.GetDataSourceAsync(token);

            if (operationResult.HasError)
            {
                return new OperationResult<bool>
                {
                    Exception = operationResult.Exception
                };
            }

            var ds = operationResult.Result;

            var f = ds.Tables[0].Fields.FirstOrDefault();

            if (f == null)
            {
                return new OperationResult<bool>
                {
                    Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError, "The test requires a field")
                };
            }

            // Shows only the first field, and sets ascending order on every field so that
            // consecutive pages come back in a fixed sequence.
            ds.Tables[0].Fields.ForEach(fi =>
            {
                fi.IsVisible = fi == f;
                fi.SourceQueryField.Order = QueryOrder.Asc;
            });

            // Reads the first two rows in one query to learn which values pages one and two should
            // hold.
            var result = await ds.GetDataTableAsync(ds.GetVisibleSourceFields(), token, 2, 0);

            if (result.HasError)
            {
                return new OperationResult<bool>
                {
                    Exception = result.Exception
                };
            }

            // Fewer than two rows cannot show the difference between two pages.
            if (result.Result.Data.Rows.Count < 2)
            {
                return new OperationResult<bool>
                {
                    Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError, "The tested table requires at least 2 rows")
                };
            }

            IComparable v1 = result.Result.Data.Rows[0][0] as IComparable;
            IComparable v2 = result.Result.Data.Rows[1][0] as IComparable;

            // The two values must differ. If they were equal, a page returning the wrong row would
            // still match.
            if (v1 == null || v2 == null || v1.CompareTo(v2) == 0)
            {
                return new OperationResult<bool>
                {
                    Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError, "The values were not comparable or value2 was equal to value1")
                };
            }

            // First page: one row at offset 0.
            result = await ds.GetDataTableAsync(ds.GetVisibleSourceFields(), token, 1, 0);

            if (result.HasError)
            {
                return new OperationResult<bool>
                {
                    Exception = result.Exception
                };
            }

            // RowCount is the number of rows on this page, which must be exactly one.
            if (result.Result.RowCount != 1)
            {
                return new OperationResult<bool>
                {
                    Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError, "Expecting 1 row")
                };
            }

            // On the first page of size 1 the reported total must be greater than 1, as on the page
            // at skip 1 below. Both checks must stay consistent with how
            // the provider fills TotalRowCount.
            if (result.Result.TotalRowCount <= 1)
            {
                return new OperationResult<bool>
                {
                    Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError, "Expecting more than 1 row in total count")
                };
            }

            // The single row on the first page must be the first row of the two-row read.
            IComparable qrV1 = result.Result.Data.Rows[0][0] as IComparable;

            if (v1.CompareTo(qrV1) != 0)
            {
                return new OperationResult<bool>
                {
                    Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError, "Expecting value v1")
                };
            }

            // Second page: one row at offset 1. It must hold the second row of the two-row read.
            result = await ds.GetDataTableAsync(ds.GetVisibleSourceFields(), token, 1, 1);

            if (result.HasError)
            {
                return new OperationResult<bool>
                {
                    Exception = result.Exception
                };
            }

            if (result.Result.RowCount != 1)
            {
                return new OperationResult<bool>
                {
                    Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError, "Expecting 1 row")
                };
            }

            if (result.Result.TotalRowCount <= 1)
            {
                return new OperationResult<bool>
                {
                    Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError, "Expecting more than 1 row in total count")
                };
            }

            IComparable qrV2 = result.Result.Data.Rows[0][0] as IComparable;

            // Matching v2 shows that the offset skipped exactly one row.
            if (v2.CompareTo(qrV2) != 0)
            {
                return new OperationResult<bool>
                {
                    Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError, "Expecting value v2")
                };
            }

            // Asks for one row at an offset equal to the total count reported by the previous
            // page, which is just past the last row. With a total of 10, the offset is 10 and no
            // row should come back.
            result = await ds.GetDataTableAsync(ds.GetVisibleSourceFields(), token, 1, (int)result.Result.TotalRowCount);

            if (result.HasError)
            {
                return new OperationResult<bool>
                {
                    Exception = result.Exception
                };
            }

            // No row may be returned past the end of the data.
            if (result.Result.RowCount != 0)
            {
                return new OperationResult<bool>
                {
                    Exception = new DashboardException(DashboardErrorCode.IQ_ValidationError, "Expecting no row")
                };
            }

            return new OperationResult<bool> { Result = true };
        }

        /// <summary>
        /// Gets a test data source built from the first table of the connection schema
        /// </summary>
        protected virtual async Task<OperationResult<DataSource>> GetDataSourceAsync(CancellationToken token)
        {
            // Reads the connection's schema. A failed read or an empty result stops here and
            // returns the schema's exception.
            var operationResult = this.connection.GetSchemaAsync();

            if (operationResult.HasError || operationResult.Result == null)
            {
                return new OperationResult<DataSource>
                {
                    Exception = operationResult.Exception
                };
            }

            // Only the first table of the first category is used. A schema with no categories or
            // no tables gives null here.
            var table = operationResult.Result.Categories.FirstOrDefault()?.Tables.FirstOrDefault();

            if (table == null)
            {
                return new OperationResult<DataSource>
                {
                    Exception = new DashboardException(DashboardErrorCode.IC_UnableToRetrieveSchema, "The connection has no schema table")
                };
            }

            // Rejects a table whose field list is empty, because every check indexes into or picks
            // from the table's fields.
            if (!table.Fields?.Any() == true)
            {
                return new OperationResult<DataSource>
                {
                    Exception = new DashboardException(DashboardErrorCode.IC_UnableToRetrieveSchema, "The schema table has no fields")
                };
            }

            // Creates a new dashboard that holds this connection; the new data source is bound to
            // it.
            var dashboard = DashboardContainer.New();
            dashboard.Connections.Add(this.connection);

            var ds = new DataSource(dashboard);

            // Adds the schema table under a newly generated GUID string, so each data source gets
            // a name that differs from every earlier one.
            var ts = ds.AddTable(table, Guid.NewGuid().ToString(), false);

            // Hides every field, then shows only the first one. Checks that do not set visibility
            // themselves therefore query a single column.
            ts.Fields.ForEach(f =>
            {
                f.IsVisible = false;
            });

            ts.Fields[0].IsVisible = true;
            return new OperationResult<DataSource> { Result = ds };
        }
    }
}

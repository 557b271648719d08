using System;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using Syncfusion.Dashboard.Core.Properties;

namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Extension methods used for implicit conversion of objects
    /// </summary>
    public static class ImplicitConversionExtensions
    {
        /// <summary>
        /// Add a dependency for ImplicitConversionExtensions, to implicitly convert an SimplifiedDataType instance into a DataTypeInfo instance.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static ConversionInfo ToConversionInfo(this SimplifiedDataType type)
        {
            // Only OutputType is set, and every other conversion setting keeps its default.
            return new ConversionInfo { OutputType = type };
        }

        /// <summary>
        /// Add a dependency for ImplicitConversionExtensions, to implicitly convert a FieldInfo instance into an ExpressionField instance.
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        public static ExpressionField ToExpressionField(this FieldReferenceInfo field)
        {
            return new ExpressionField { Expression = field };
        }

        /// <summary>
        /// Add a dependency for ImplicitConversionExtensions, to implicitly convert a FunctionInfo instance into an ExpressionField instance.
        /// </summary>
        /// <param name="function"></param>
        /// <returns></returns>
        public static ExpressionField ToExpressionField(this FunctionInfo function)
        {
            return new ExpressionField { Expression = function };
        }

        /// <summary>
        /// Add a dependency for ImplicitConversionExtensions, to implicitly convert a ValueInfo instance into an ExpressionField instance.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static ExpressionField ToExpressionField(this ValueInfo value)
        {
            return new ExpressionField { Expression = value };
        }

        /// <summary>
        /// Add a dependency for extension methods to implicitly convert a string to ValueInfo.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="dashboard"></param>
        /// <returns></returns>
        public static ValueInfo ToValueInfo(this string value, DashboardContainer dashboard)
        {
            // The dashboard argument is not used, and only the string is stored.
            return new ValueInfo { Value = value };
        }

        /// <summary>
        /// Add a dependency for extension methods to implicitly convert a ValueInfo to string.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string FromValueInfo(this ValueInfo value)
        {
            return value?.Value;
        }

        /// <summary>
        /// Add a dependency for extension methods to implicitly convert any element into an AndOrFilter.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static AndOrFilter ToFilter(this FilterInfo element)
        {
            var filter = new AndOrFilter();
            if (element != null)
            {
                filter.Add(element);
            }

            return filter;
        }

        /// <summary>
        /// Add a dependency for extension methods to implicitly convert FilterObject containers to filter infos
        /// </summary>
        /// <param name="group"></param>
        /// <returns></returns>
        public static FilterInfo ToFilterInfo(this AndOrFilter group)
        {
            // Only the first top-level condition is returned, and the rest of the tree is dropped.
            // A null or empty group gives null.
            return group?.Elements.FirstOrDefault()?.Element;
        }

        /// <summary>
        /// Add a dependency for extension methods to implicitly convert a System.Data.DataTable to <see cref="QueryResultTable"/> object
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        public static QueryResultTable ToResultTable(this DataTable table)
        {
            if (table == null)
            {
                return null;
            }

            var dashboardTable = new QueryResultTable(table.TableName);
            // This column carries the total row count for all matches. Only the first row's value
            // is read, and the column is removed before the columns are copied so it never appears
            // in the result.
            if (table.Columns.Contains("¤TotalRowCount"))
            {
                if (table.Rows.Count > 0)
                {
                    try
                    {
                        // A value that cannot be converted is ignored, and TotalRowCount keeps its
                        // default.
                        dashboardTable.TotalRowCount =
                            Convert.ToInt64(table.Rows[0]["¤TotalRowCount"], CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                        // Ignored
                    }
                }

                // This changes the caller's DataTable by removing the column from it.
                table.Columns.Remove("¤TotalRowCount");
            }
            else { dashboardTable.TotalRowCount = table.Rows.Count; }

            foreach (DataColumn col in table.Columns)
            {
                dashboardTable.AddColumn(col.ColumnName, col.DataType.ToSimplified());
            }

            foreach (DataRow row in table.Rows)
            {
                dashboardTable.AddRow(row.ItemArray);
            }

            return dashboardTable;
        }

        /// <summary>
        /// Converts the <see cref="DataTable"/> in to <see cref="QueryResultTable"/>  with restricted number of records 
        /// mentioned in <paramref name="maximumRows"/> parameter.
        /// </summary>
        /// <param name="table"></param>
        /// <param name="maximumRows"></param>
        /// <returns></returns>
        public static QueryResultTable ToResultTable(this DataTable table, long maximumRows)
        {
            if (table == null)
            {
                return null;
            }

            var dashboardTable = new QueryResultTable(table.TableName);
            foreach (DataColumn col in table.Columns)
            {
                dashboardTable.AddColumn(col.ColumnName, col.DataType.ToSimplified());
            }

            var rowsCount = table.Rows.Count;
            // When the table holds no more rows than maximumRows, every row is copied and no limit is
            // applied.
            var noLimit = rowsCount <= maximumRows;

            for (var i = 0; i < rowsCount; i++)
            {
                // When the limit applies, copying stops once maximumRows rows are copied, and
                // HasMoreRecords is set.
                if (!noLimit && i >= maximumRows)
                {
                    dashboardTable.HasMoreRecords = true;
                    break;
                }

                var row = table.Rows[i];

                dashboardTable.AddRow(row.ItemArray);
            }

            return dashboardTable;
        }

        /// <summary>
        /// Add a dependency for extension methods to implicitly convert a <see cref="QueryResultTable"/> into a System.Data.DataTable object.
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        public static DataTable ToDataTable(this QueryResultTable table)
        {
            if (table == null)
            {
                return null;
            }

            var dataTable = new DataTable(table.TableName);
            foreach (var col in table.Columns)
            {
                // Column types are mapped back from the simplified types, so the original column
                // types may not be restored exactly.
                dataTable.Columns.Add(col.ColumnName, col.DataType.ToType());
            }

            foreach (var row in table.Rows)
            {
                dataTable.Rows.Add(row.ItemArray());
            }

            return dataTable;
        }

        /// <summary>
        ///  Get the dashboard exception message for case mismatch when using var instead of string on column name.
        /// </summary>
        /// <param name="callStack"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string ToCustomDashboardExpectionTrace(this StackFrame callStack, string input)
        {
            // The line number is turned into a string using the current culture.
            return string.Format(
                Resources.Err_MismatchedCase,
                input,
                callStack.GetFileName(),
                callStack.GetMethod().Name,
                callStack.GetFileLineNumber().ToString());
        }
    }
}

using System.Globalization;
using System.Linq;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Core.Exceptions;
using Syncfusion.Dashboard.Core.Properties;
using System;

namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Represents a referred field.
    /// </summary>
    public class FieldReferenceInfo : ICloneable<FieldReferenceInfo>, IValidable, ISimilarCheckable<FieldReferenceInfo>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FieldReferenceInfo"/> class.
        /// </summary>
        public FieldReferenceInfo()
        {
            // Ids start empty rather than null, so a default instance fails Validate at FieldId.
            // IsSame compares with !=, so an empty id and a null id do not match.
            this.Id = string.Empty;
            this.FieldId = string.Empty;
            this.TableId = string.Empty;
            this.ConnectionId = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FieldReferenceInfo"/> class.
        /// </summary>
        /// <param name="dsf">A <see cref="DataSourceField"/> instance.</param>
        public FieldReferenceInfo(DataSourceField dsf)
        {
            // A null dsf leaves all four ids null.
            this.Id = dsf?.Id;
            // A field without a parent refers to its source query field by Id, and a child field
            // refers to it by Alias. Both are null when there is no source field.
            this.FieldId = (string.IsNullOrEmpty(dsf?.ParentFieldId)) ? dsf?.SourceQueryField?.Id : dsf?.SourceQueryField?.Alias;
            this.TableId = dsf?.SourceQueryField?.TableId;
            this.ConnectionId = dsf?.ConnectionId;
        }

        /// <summary>
        /// Gets or sets the identifier of the referred query field.
        /// </summary>
        public string FieldId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the SQL standard the fiscal year should follow.
        /// </summary>
        public FiscalYearFormat FiscalYearStart { get; set; }

       

        /// <summary>
        /// Gets or sets the identifier of the referred query field reference.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the identifier of the referred query table.
        /// </summary>
        public string TableId { get; set; }

        /// <summary>
        /// Gets or sets the identifier of the referred query connection.
        /// </summary>
        public string ConnectionId { get; set; }

        /// <summary>
        /// Gets or sets expression field format type
        /// </summary>
        public FunctionType? Format { get; set; }

        /// <summary>
        /// Gets the conversion info of the current <see cref="FieldReferenceInfo"/> instance.
        /// </summary>
        public ConversionInfo Conversion { get; set; }

        /// <summary>
        /// Converts the description information to a <see cref="QueryField"/> instance.
        /// </summary>
        /// <param name="dashboard">A <see cref="DashboardContainer"/> instance.</param>
        public QueryField ToQueryField(DashboardContainer dashboard)
        {
            // The result's Id is FieldId, not Id. The Conversion instance is passed as is, not
            // cloned.
            var retVal = new QueryField { Id=this.FieldId, TableId = this.TableId, Conversion = this.Conversion };
            if (this.Format != null)
            {
                retVal.Expression = FunctionExtensions.BuildFormatFunction(this.Format.Value, dashboard, this, this.Conversion).ToExpressionField();
            }
            return retVal;
        }

        /// <summary>
        /// Validates the instance according to the current dashboard information.
        /// </summary>
        /// <param name="dashboard">An instance of the <see cref="DashboardContainer"/> class representing the dashboard the instance should be validated with.</param>
        /// <param name="query">A <see cref="QueryObject"/> of the dashboard contains the instance.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="dashboard"/> represents a null reference (<see langword="Nothing"/> in Visual Basic).</exception>
        public OperationResult<bool> Validate(DashboardContainer dashboard, QueryObject query)
        {
            var retVal = new OperationResult<bool>();
             
            // Checks stop at the first failure, so only one error is reported. The order is
            // FieldId, Id, TableId, ConnectionId, then the query, the table and the connection.
            if (string.IsNullOrEmpty(this.FieldId))
            {
                retVal.Exception = new DashboardParameterNullException("FieldId");
                return retVal;
            }

            if (string.IsNullOrEmpty(this.Id))
            {
                retVal.Exception = new DashboardParameterNullException("Id");
                return retVal;
            }

            if (string.IsNullOrEmpty(this.TableId))
            {
                retVal.Exception = new DashboardParameterNullException("TableId");
                return retVal;
            }

            if (string.IsNullOrEmpty(this.ConnectionId))
            {
                retVal.Exception = new DashboardParameterNullException("ConnectionId");
                return retVal;
            }

            if (query == null || query.Tables == null || query.Fields == null)
            {
                retVal.Exception = new DashboardParameterNullException("query");
                return retVal;
            }

            // The table match ignores case, and every table in the query needs a non-null Id.
            // Fields must be non-null above even though only Tables is searched.
            if (!query.Tables.Any(t => t.Id.ToUpperInvariant() == this.TableId.ToUpperInvariant()))
            {
                retVal.Exception = new DashboardException(DashboardErrorCode.IQ_MissingTable, string.Format(CultureInfo.CurrentCulture, Resources.Err_TableNotFoundFormat, this.TableId), true);
                return retVal;
            }

            // Existence is checked by ConnectionId alone. A null dashboard or null Connections is
            // reported as a missing connection, not as a null argument.
            if (dashboard == null || dashboard.Connections?.Exists(this.ConnectionId) != true)
            {
                retVal.Exception = new DashboardException(DashboardErrorCode.IQ_ConnectionNotFound, string.Format(CultureInfo.CurrentCulture, Resources.Err_ConnectionNotFoundFormat, this.ConnectionId), true);
                return retVal;
            }

            retVal.Result = true;
            return retVal;
        }

        /// <summary>
        /// Creates a copy of the instance.
        /// </summary>
        public FieldReferenceInfo Clone()
        {
            // Conversion is deep-copied. All other copied members are strings or a nullable enum.
            return new FieldReferenceInfo
            {
                Id = this.Id,
                FieldId = this.FieldId,
                TableId = this.TableId,
                ConnectionId = this.ConnectionId,
                Format = this.Format,
                FiscalYearStart = this.FiscalYearStart,
                Conversion = this.Conversion?.Clone()
            };
        }

        /// <summary>
        /// Gets a <see cref="Boolean"/> value indicating whether the specified <see cref="FieldReferenceInfo"/> is the same as the current instance.
        /// </summary>
        /// <param name="fieldReference">A <see cref="FieldReferenceInfo"/> to be tested.</param>
        public bool IsSame(FieldReferenceInfo fieldReference)
        {
            if (ReferenceEquals(this, fieldReference))
            {
                return true;
            }

            if (fieldReference == null)
            {
                return false;
            }

            // Both sides must either have or lack a Conversion. Its content is compared only when
            // both have one.
            bool convertSelf = this.Conversion != null;
            bool convertOther = fieldReference.Conversion != null;

            // Ids are compared with ordinal, case-sensitive equality here, while Validate ignores
            // case when matching the table.
            if (this.Id != fieldReference.Id || this.FieldId != fieldReference.FieldId || this.TableId != fieldReference.TableId || this.ConnectionId != fieldReference.ConnectionId || this.Format!=fieldReference.Format
              ||convertSelf != convertOther)
            {
                return false;
            }

            if (convertSelf)
            {
                return this.Conversion.IsSame(fieldReference.Conversion);
            }
            return true;
        }

        internal SimplifiedDataType GetFieldReferenceType(DashboardContainer dashboard)
        {
            // The lookup key combines the connection, table and field ids. The first data source
            // containing that key supplies DesiredType.
            var fullId = DataSourceField.BuildFullId(this.ConnectionId, this.TableId, this.FieldId);
            // Needs a non-null dashboard with non-null DataSources. The matching source's fields
            // are enumerated again below.
            var dataSource = dashboard.DataSources.FirstOrDefault(ds => ds.GetAllSourceFields(false).Any(f => f.FullId == fullId));
            if (dataSource != null)
            {
                return dataSource.GetAllSourceFields(false).First(f => f.FullId == fullId).DesiredType;
            }

            // Fields not found in any data source are typed as String.
            return SimplifiedDataType.String;
        }
    }
}

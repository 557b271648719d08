using Syncfusion.Dashboard.Core.Connection;
using System;
using System.Globalization;
using System.Linq;

namespace Syncfusion.Dashboard.Core.DataSources
{
    /// <summary>
    /// Class DataSourceField
    /// </summary>
    public class DataSourceField
    {
        /// <summary>
        /// The filter rank limit
        /// </summary>
        private int filterRankLimit = int.MaxValue;

        /// <summary>
        /// Builds the full identifier.
        /// </summary>
        /// <param name="tableIdentifier">The table identifier.</param>
        /// <param name="fieldId">The field identifier.</param>
        /// <returns>System.String.</returns>
        public static string BuildFullId(string tableIdentifier, string fieldId)
        {
            // Joins with a dot: table identifier "c1.t1" and field "Sales" give "c1.t1.Sales".
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}", tableIdentifier, fieldId);
        }

        /// <summary>
        /// Builds the full identifier.
        /// </summary>
        /// <param name="connectionId">The connection identifier.</param>
        /// <param name="tableId">The table identifier.</param>
        /// <param name="fieldId">The field identifier.</param>
        /// <returns>System.String.</returns>
        public static string BuildFullId(string connectionId, string tableId, string fieldId)
        {
            // The table identifier comes from DataSource.GetTableIdentifier, so both overloads
            // produce full ids in the same form.
            return BuildFullId(DataSource.GetTableIdentifier(connectionId, tableId), fieldId);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceField" /> class.
        /// </summary>
        /// <param name="dashboard">The dashboard.</param>
        /// <param name="tableIdentifier">The table identifier.</param>
        /// <param name="sourceField">The source field.</param>
        public DataSourceField(DashboardContainer dashboard, string tableIdentifier, QueryField sourceField)
            : this(dashboard)
        {
            this.TableIdentifier = tableIdentifier;
            this.SourceQueryField = sourceField;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceField" /> class.
        /// </summary>
        /// <param name="dashboard">The dashboard.</param>
        /// <param name="tableIdentifier">The table identifier.</param>
        /// <param name="fieldId">The field identifier.</param>
        /// <param name="sourceField">The source field.</param>
        public DataSourceField(DashboardContainer dashboard, string tableIdentifier, string fieldId, QueryField sourceField)
            : this(dashboard, fieldId)
        {
            this.TableIdentifier = tableIdentifier;
            this.SourceQueryField = sourceField;
        }

	    /// <summary>
	    /// Initializes a new instance of the <see cref="DataSourceField" /> class.
	    /// </summary>
	    /// <param name="dashboard">The dashboard.</param>
	    /// <param name="guid">The unique identifier.</param>
	    /// <exception cref="System.ArgumentNullException">dashboard</exception>
	    public DataSourceField(DashboardContainer dashboard, string guid = null)
        {
            this.Dashboard = dashboard ?? throw new ArgumentNullException(nameof(dashboard));
            // Without a given id, a GUID without hyphens has its first two characters removed,
            // giving 30 characters.
            this.Id = string.IsNullOrEmpty(guid) ? Guid.NewGuid().ToString("N").Remove(0, 2) : guid;
        }

        /// <summary>
        /// Gets or sets the table identifier.
        /// </summary>
        /// <value>The table identifier.</value>
        public string TableIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the format.
        /// </summary>
        /// <value>The format.</value>
        public FormatOptions Format { get; set; }

        /// <summary>
        /// Gets the dashboard.
        /// </summary>
        /// <value>The dashboard.</value>
        public DashboardContainer Dashboard { get; }

        /// <summary>
        /// Gets or sets the filter rank limit.
        /// </summary>
        /// <value>The filter rank limit.</value>
        public int FilterRankLimit
        {
            // Starts at int.MaxValue.
            get { return this.filterRankLimit; }
            set { this.filterRankLimit = value; }
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public DataTypeInfo Type => this.SourceQueryField?.Type;

        /// <summary>
        /// Gets or sets the type of the desired.
        /// </summary>
        /// <value>The type of the desired.</value>
        public SimplifiedDataType DesiredType
        {
            // With no source query field the type reads as String, and setting it does nothing.
            get { return this.SourceQueryField?.DesiredType ?? SimplifiedDataType.String; }
            set
            {
                if (this.SourceQueryField != null)
                {
                    // The conversion record is created on first use, so reading DesiredType after
                    // setting it gives the set value.
                    if (this.SourceQueryField.Conversion == null)
                        this.SourceQueryField.Conversion = new ConversionInfo();

                    this.SourceQueryField.Conversion.OutputType = value;
                }
            }
        }

        /// <summary>
        /// Gets the full identifier.
        /// </summary>
        /// <value>The full identifier.</value>
        public virtual string FullId
        {
            get
            {
                // Without a table identifier the bare source field id is used, or an empty string
                // when that is blank too.
                if (string.IsNullOrWhiteSpace(this.TableIdentifier))
                {
                    if (!string.IsNullOrWhiteSpace(this.SourceQueryField?.Id))
                        return this.SourceQueryField.Id;

                    return string.Empty;
                }

                // Requires SourceQueryField whenever TableIdentifier is set; a null source field
                // throws here.
                return BuildFullId(this.TableIdentifier, this.SourceQueryField.Id);
            }
        }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the name of the unique column.
        /// </summary>
        /// <value>The name of the unique column.</value>
        public string UniqueColumnName { get; set; }

        /// <summary>
        /// Gets or sets the name of the column.
        /// </summary>
        /// <value>The name of the column.</value>
        public string ColumnName { get; set; }

        /// <summary>
        /// Gets or sets the source query field.
        /// </summary>
        /// <value>The source query field.</value>
        public QueryField SourceQueryField { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is visible.
        /// </summary>
        /// <value><c>true</c> if this instance is visible; otherwise, <c>false</c>.</value>
        public bool IsVisible
        {
            get
            {
                // Visibility is stored on the source query field; without one the field reads as
                // hidden and setting it does nothing.
                return this.SourceQueryField?.IsInResult ?? false;
            }
            set
            {
                if (this.SourceQueryField != null)
                    this.SourceQueryField.IsInResult = value;
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get
            {
                if (this.SourceQueryField != null)
                {
                    // An alias takes precedence over the source field id as the display name, and
                    // setting Name writes the alias.
                    if (!string.IsNullOrEmpty(this.SourceQueryField.Alias))
                        return this.SourceQueryField.Alias;
                    return this.SourceQueryField.Id;
                }
                return string.Empty;
            }
            set
            {
                if (this.SourceQueryField != null)
                    this.SourceQueryField.Alias = value;
            }
        }

        /// <summary>
        /// Gets or sets the parent field identifier.
        /// </summary>
        /// <value>The parent field identifier.</value>
        public string ParentFieldId { get; set; }

        /// <summary>
        /// Gets the connection identifier.
        /// </summary>
        /// <value>The connection identifier.</value>
        public string ConnectionId
        {
            get
            {
                var ti = this.TableIdentifier;
                if (ti == null) return null;
                // Splits only at the first dot: "c1.t1.x" gives connection id "c1".
                var split = ti.Split(".".ToCharArray(), 2);
                return split?.FirstOrDefault();
            }
        }

        /// <summary>
        /// Determines whether if the specified variable id references this instance.
        /// </summary>
        /// <param name="variableId">The variable id.</param>
        /// <returns><c>true</c> if the specified variable id does referencing this instance; otherwise, <c>false</c>.</returns>
        public bool DoesReferenceVariable(string variableId)
        {
            bool result = false;
            if (variableId != null)
            {
                // Variable ids are compared ignoring case, in the filter values first and then in
                // the expression's variable references.
                string safeVariableId = variableId.ToUpperInvariant();
                result = this.SourceQueryField?.Filter?.GetAllElements()?.Any(f => (f.Value?.IsVariable ?? false) && f.Value.Value?.ToUpperInvariant() == safeVariableId) == true;
                if (!result)
                {
                    if (this.SourceQueryField?.HasExpression ?? false)
                        result = this.SourceQueryField.Expression.GetAllVariableReferences().Any(
                            vr => vr.Value?.ToUpperInvariant() == safeVariableId);
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the format function.
        /// </summary>
        /// <returns>FunctionType?.</returns>
        public FunctionType? GetFormatFunction()
        {
            // Only fields that are not expression fields are checked; SourceQueryField must not be
            // null here.
            if (!this.SourceQueryField.IsExpressionField)
            {
                // Returns the first function in the expression that is a format function for the
                // desired type, or null when there is none.
                var fmtFuncs = DesiredType.GetFormatFunctions().ToArray();
                var fld = SourceQueryField.Expression?.GetAllFunctions()?.FirstOrDefault(f => fmtFuncs.Contains(f.Type));
                return fld?.Type;
            }
            return null;
        }

        /// <summary>
        /// Determines whether the specified expected type is good type.
        /// </summary>
        /// <param name="expectedType">Type of the expected.</param>
        /// <returns><c>true</c> if the specified expected type is good type; otherwise, <c>false</c>.</returns>
        public bool IsGoodType(SimplifiedDataType expectedType)
        {
            switch (expectedType)
            {
                // Boolean and Number accept any desired type except Date and String; Date accepts
                // only Date; other expected types accept all.
                case SimplifiedDataType.Boolean:
                case SimplifiedDataType.Integer:
                case SimplifiedDataType.Real:
                    return this.DesiredType != SimplifiedDataType.Date && this.DesiredType != SimplifiedDataType.String;
                case SimplifiedDataType.Date:
                    return this.DesiredType == SimplifiedDataType.Date;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Returns the duplicate dashboard source field.
        /// </summary>
        /// <returns>DataSourceField.</returns>
        public virtual DataSourceField Clone()
        {
            // The source query field is deep-cloned, while Format is copied by reference and is
            // shared with the original.
            return new DataSourceField(this.Dashboard, this.TableIdentifier, this.SourceQueryField?.Clone())
            {
                Id = this.Id,
                FilterRankLimit = this.FilterRankLimit,
                Format = this.Format,
                UniqueColumnName = this.UniqueColumnName,
                ParentFieldId = this.ParentFieldId
            };
        }

        /// <summary>
        /// Gets the connection.
        /// </summary>
        /// <returns>ConnectionBase.</returns>
        public ConnectionBase GetConnection()
        {
            // Returns null when the dashboard has no connection list.
            return this.Dashboard.Connections?.Get(this.ConnectionId);
        }
    }
}

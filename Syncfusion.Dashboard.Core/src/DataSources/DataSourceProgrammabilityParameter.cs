using Syncfusion.Dashboard.Core.Connection;
using System;
using System.Globalization;

namespace Syncfusion.Dashboard.Core.DataSources
{
    /// <summary>
    /// Class DataSourceProgrammabilityParameter
    /// </summary>
    public class DataSourceProgrammabilityParameter
    {
        /// <summary>
        /// The dashboard
        /// </summary>
        private readonly DashboardContainer dashboard;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceProgrammabilityParameter" /> class.
        /// </summary>
        /// <param name="dashboard">The dashboard.</param>
        /// <exception cref="System.ArgumentNullException">dashboard</exception>
        public DataSourceProgrammabilityParameter(DashboardContainer dashboard)
        {
            // Value starts as an empty ValueInfo so it is never null after construction.
            this.Value = new ValueInfo();
            this.dashboard = dashboard ?? throw new ArgumentNullException(nameof(dashboard));
        }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public DataTypeInfo Type { get; set; }

        /// <summary>
        /// Gets or sets the table identifier.
        /// </summary>
        /// <value>The table identifier.</value>
        public string TableIdentifier { get; set; }

        /// <summary>
        /// Gets the full identifier.
        /// </summary>
        /// <value>The full identifier.</value>
        public string FullId
        {
            get
            {
                // Follows the same full id rules as DataSourceField: the bare Id with no table
                // identifier, an empty string when both are blank, otherwise "table.id".
                if (string.IsNullOrWhiteSpace(TableIdentifier))
                {
                    if (string.IsNullOrWhiteSpace(Id))
                        return string.Empty;
                    return Id;
                }
                return string.Format(CultureInfo.InvariantCulture, "{0}.{1}", this.TableIdentifier, Id);
            }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public ValueInfo Value { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is null.
        /// </summary>
        /// <value><c>true</c> if this instance is null; otherwise, <c>false</c>.</value>
        public bool IsNull { get; set; }

        /// <summary>
        /// Returns the duplicate parameter.
        /// </summary>
        /// <returns>DataSourceProgrammabilityParameter.</returns>
        public DataSourceProgrammabilityParameter Clone()
        {
            // Value is deep-cloned, while Type is copied by reference.
            return new DataSourceProgrammabilityParameter(dashboard)
            {
                Id = Id,
                Type = Type,
                TableIdentifier = TableIdentifier,
                Value = Value?.Clone(),
                IsNull = IsNull
            };
        }
    }

}

using System;
using Syncfusion.Dashboard.Core.Connection;

namespace Syncfusion.Dashboard.Core.DataSources
{
    /// <summary>
    /// Class DataSourceExpressionField
    /// </summary>
    public class DataSourceExpressionField : DataSourceField
    {
        /// <summary>
        /// The full identifier
        /// </summary>
        private string fullId;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceExpressionField" /> class.
        /// </summary>
        /// <param name="dashboard">The dashboard.</param>
        /// <param name="fullId">The full identifier.</param>
        public DataSourceExpressionField(DashboardContainer dashboard, string fullId)
            : base(dashboard)
        {
            // With no id given, a new 32-character GUID is used, so every expression field has a
            // non-null FullId.
            this.fullId = fullId ?? Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// Gets or sets the aggregate.
        /// </summary>
        /// <value>The aggregate.</value>
        public FunctionType? Aggregate { get; set; }

        /// <summary>
        /// Gets the full identifier.
        /// </summary>
        /// <value>The full identifier.</value>
        public override string FullId => this.fullId;

        /// <summary>
        /// Returns the dashboard source field.
        /// </summary>
        /// <returns>DataSourceField.</returns>
        public override DataSourceField Clone()
        {
            // The clone keeps this field's FullId instead of building it from TableIdentifier,
            // which the base class would do.
            return new DataSourceExpressionField(this.Dashboard, this.FullId)
            {
                Aggregate = Aggregate,
                Id = Id,
                TableIdentifier = TableIdentifier,
                SourceQueryField = SourceQueryField?.Clone(),
                FilterRankLimit = FilterRankLimit,
                Format = Format,
                UniqueColumnName = UniqueColumnName
            };
        }
    }

}

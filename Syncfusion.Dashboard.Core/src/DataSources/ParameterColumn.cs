/*
 * Holds a parameter column bound to a dashboard, with its data source id and its list of column
 * items.
 */
namespace Syncfusion.Dashboard.Core.DataSources
{
    using System;

    public class ParameterColumn : IItem
    {
        public ParameterColumn(DashboardContainer dashboard)
        {
            // A null dashboard is rejected at construction.
            this.Dashboard = dashboard ?? throw new ArgumentNullException(nameof(dashboard));

        }
        public DashboardContainer Dashboard { get; set; }
        public string DatasourceId { get; set; }
        public ItemCollection<ParameterColumnItem> ColumnList { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }

        public IItem Clone(bool newId = false)
        {
            // Returns null for any newId value.
            return null;
        }
    }
}

/*
 * A dashboard item that keeps its chart settings in Properties.
 */
namespace Syncfusion.Dashboard.Base.Serialization
{

    public class ChartItem : DashboardItem
    {
        public ChartItemSettings Properties { get; set; }

    }

}

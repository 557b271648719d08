/*
 * A dashboard item that keeps its card display settings in Properties.
 */
namespace Syncfusion.Dashboard.Base.Serialization
{

    public class CardItem : DashboardItem
    {
        public CardItemSettings Properties { get; set; }

    }

}

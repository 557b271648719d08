/*
 * Pairs a column name with a flag saying whether it is visible.
 */
namespace Syncfusion.Dashboard.Service.Base
{
    public class JalritiaColumns
    {
        public string Column { get; set; }
        public bool IsVisible { get; set; }
    }
}

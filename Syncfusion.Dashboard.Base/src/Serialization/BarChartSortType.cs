using System.ComponentModel;
namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Sort choices; Ascending is 0, and None's Description reads "Default" while the others repeat
    /// their member names.
    /// </summary>
    public enum BarChartSortType
    {
        [Description("Ascending")]
        Ascending,

        [Description("Descending")]
        Descending,

        [Description("Default")]
        None
    }
}

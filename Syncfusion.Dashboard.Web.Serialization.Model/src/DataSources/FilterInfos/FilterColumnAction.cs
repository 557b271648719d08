/*
 * Filter column actions numbered 0 to 4; Include is the default value 0.
 */
namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos
{
    public enum FilterColumnAction
    {
        Include,
        Exclude,
        Single,
        Range,
        Like
    }
}

/*
 * Link targets; Dashboard is 0, while None is last.
 */
namespace Syncfusion.Dashboard.Base.Serialization
{
    public enum LinkType
    {
        Dashboard,
        Tab,
        Url,
        Cell,
        Row,
        Status,
        None
    }
}

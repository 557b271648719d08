namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM
{
    /// <summary>
    /// Action of an initial date filter; converted by name to and from the saved filter column action, so the names match it.
    /// </summary>
    public enum DateFilterCondition
    {
        Include,
        Exclude,
        Single,
        Range,
        Like,
        Custom,
        Relative,
        NoFilter
    }
}

namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM
{
    /// <summary>
    /// Kind of an initial date filter; converted by name to and from the saved initial date type, so the names match it.
    /// </summary>
    public enum InitialDateFilterType
    {
        Basic,
        Exact,
        Relative
    }
}

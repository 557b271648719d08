namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common
{
    /// <summary>
    /// What a link is raised from: a cell, a row, a URL or a status; None when not linked.
    /// </summary>
    public enum LinkType
    {
        Cell,
        Row,
        Url,
        Status,
        None
    }
}

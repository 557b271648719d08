namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common
{
    /// <summary>
    /// Target of a grid URL link (a report or a URL) and how its parameters are passed (split or combined).
    /// </summary>
    public enum UrlLinkType
    {
        Report,
        Url,
        Split,
        Combined
    }
}

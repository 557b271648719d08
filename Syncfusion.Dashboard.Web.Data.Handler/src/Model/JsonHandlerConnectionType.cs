namespace Syncfusion.Dashboard.Web.Data.Handler.Model
{
    /// <summary>
    /// How the JSON reply of a web source is read: plainly, or as a Google Analytics report whose listed columns stay text.
    /// </summary>
    public enum JsonHandlerConnectionType
    {
        Default,
        GoogleAnalytics
    }
}

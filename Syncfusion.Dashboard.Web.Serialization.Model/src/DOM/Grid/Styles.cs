namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.Grid
{
    /// <summary>
    /// Styles class.
    /// </summary>
    public class Styles
    {
        /// <summary>
        /// get and set FontFormats.
        /// </summary>
        public FontFormats FontFormats { get; set; }

        /// <summary>
        /// get and set BackgroundColor.
        /// </summary>
        public string BackgroundColor { get; set; }
    }
}

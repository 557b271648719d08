namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.Grid
{
    /// <summary>
    /// HeaderSettings class.
    /// </summary>
    public class HeaderSettings
    {
        /// <summary>
        /// get and set Foreground.
        /// </summary>
        public string Foreground { get; set; }

        /// <summary>
        /// get and set Background.
        /// </summary>
        public string Background { get; set; }
    }
}

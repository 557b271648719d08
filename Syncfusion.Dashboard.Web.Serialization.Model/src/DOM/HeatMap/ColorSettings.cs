namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.HeatMap
{
    /// <summary>
    /// Colours at the two ends of a heat map's colour range.
    /// </summary>
    public class ColorSettings
    {
        /// <summary>
        /// get and set MinColor.
        /// </summary>
        public string MinColor { get; set; }

        /// <summary>
        /// get and set MaxColor.
        /// </summary>
        public string MaxColor { get; set; }
    }
}

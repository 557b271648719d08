namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.Label
{
    /// <summary>
    /// Style of a run of label text, in CSS terms (FontWeight, FontStyle and TextDecoration hold the lower-case names of the Label enums).
    /// </summary>
    public class TextStyleProperties
    {
        /// <summary>
        /// get and set FontColor.
        /// </summary>
        public string FontColor { get; set; }

        /// <summary>
        /// get and set FontFamily.
        /// </summary>
        public string FontFamily { get; set; }

        /// <summary>
        /// get and set FontSize.
        /// </summary>
        public string FontSize { get; set; }

        /// <summary>
        /// get and set FontStyle.
        /// </summary>
        public string FontStyle { get; set; }

        /// <summary>
        /// get and set FontWeight.
        /// </summary>
        public string FontWeight { get; set; }

        /// <summary>
        /// get and set TextDecoration.
        /// </summary>
        public string TextDecoration { get; set; }

        /// <summary>
        /// get and set TextHighlightColor.
        /// </summary>
        public string TextHighlightColor { get; set; }
    }
}

namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.Grid
{
    /// <summary>
    /// Font of a grid cell picked by a conditional format.
    /// </summary>
    public class FontFormats
    {
        /// <summary>
        /// get and set IsBold.
        /// </summary>
        public bool IsBold { get; set; }

        /// <summary>
        /// get and set IsItalic.
        /// </summary>
        public bool IsItalic { get; set; }

        /// <summary>
        /// get and set IsUnderline.
        /// </summary>
        public bool IsUnderline { get; set; }

        /// <summary>
        /// get and set IsStrikethrough.
        /// </summary>
        public bool IsStrikethrough { get; set; }

        /// <summary>
        /// get and set TextColor.
        /// </summary>
        public string TextColor { get; set; }
    }
}

namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common
{
    /// <summary>
    /// ColumnUrl class.
    /// </summary>
    public class ColumnUrl
    {
        /// <summary>
        /// get and set CaptionName.
        /// </summary>
        public string CaptionName { get; set; }

        /// <summary>
        /// get and set UniqueColumnName.
        /// </summary>
        public string UniqueColumnName { get; set; }

        /// <summary>
        /// get and set UrlLink.
        /// </summary>
        public string UrlLink { get; set; }
    }
}

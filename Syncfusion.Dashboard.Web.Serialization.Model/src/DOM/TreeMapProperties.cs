using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM
{
    /// <summary>
    /// TreeMapProperties class.
    /// </summary>
	public class TreeMapProperties : WidgetProperties
    {
        #region Properties

        /// <summary>
        /// get and set ShowLegend.
        /// </summary>
        public bool ShowLegend { get; set; }

        /// <summary>
        /// get and set EnableDrilldown.
        /// </summary>
		public bool EnableDrilldown { get; set; }

        /// <summary>
        /// get and set IsCustomRange.
        /// </summary>
		public bool IsCustomRange { get; set; }

        /// <summary>
        /// get and set SaturatedColor.
        /// </summary>
		public string SaturatedColor { get; set; }

        /// <summary>
        /// get and set MinColor.
        /// </summary>
        public string MinColor { get; set; }

        /// <summary>
        /// get and set MidColor.
        /// </summary>
        public string MidColor { get; set; }

        /// <summary>
        /// get and set MaxColor.
        /// </summary>
        public string MaxColor { get; set; }

        /// <summary>
        /// get and set UrlLink.
        /// </summary>
        public UrlLink UrlLink { get; set; }

        #endregion
    }
}

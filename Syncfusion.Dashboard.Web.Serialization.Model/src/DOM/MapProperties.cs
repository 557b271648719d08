using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM
{
    /// <summary>
    /// BubbleMapProperties class.
    /// </summary>
    public class BubbleMapProperties : WidgetProperties
    {
        #region Properties

        /// <summary>
        /// get and set BubbleColor.
        /// </summary>
        public string BubbleColor { get; set; }

        /// <summary>
        /// get and set ShapeFillColor.
        /// </summary>
        public string ShapeFillColor { get; set; }

        /// <summary>
        /// get and set ShapeData.
        /// </summary>
        public string ShapeData { get; set; }

        /// <summary>
        /// get and set ShapePropertyPath.
        /// </summary>
        public string ShapePropertyPath { get; set; }

        /// <summary>
        /// get and set UrlLink.
        /// </summary>
        public UrlLink UrlLink { get; set; }

        #endregion
    }

    /// <summary>
    /// ChoroplethMapProperties class.
    /// </summary>
    public class ChoroplethMapProperties : WidgetProperties
    {
        #region Properties

        /// <summary>
        /// get and set ShowLegend.
        /// </summary>
        public bool ShowLegend { get; set; }

        /// <summary>
        /// get and set ShapeData.
        /// </summary>
        public string ShapeData { get; set; }

        /// <summary>
        /// get and set ShapePropertyPath.
        /// </summary>
        public string ShapePropertyPath { get; set; }

        /// <summary>
        /// get and set IsPaletteColor.
        /// </summary>
        public bool IsPaletteColor { get; set; }

        /// <summary>
        /// get and set MinColor.
        /// </summary>
        public string MinColor { get; set; }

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

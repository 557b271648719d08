using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.HeatMap;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM
{
    /// <summary>
    /// HeatMapProperties class.
    /// </summary>
    public class HeatMapProperties : WidgetProperties
    {
        #region Properties

        /// <summary>
        /// get and set CellSettings.
        /// </summary>
        public CellSettings CellSettings { get; set; }
       
        /// <summary>
        /// get and set XAxisSettings.
        /// </summary>
        public AxisSettings XAxisSettings { get; set; }

       
        /// <summary>
        /// get and set YAxisSettings.
        /// </summary>
        public AxisSettings YAxisSettings { get; set; }
       
        /// <summary>
        /// get and set LegendSettings .
        /// </summary>
        public LegendSettings LegendSettings { get; set; }

       
        /// <summary>
        /// get and set ColorSettings.
        /// </summary>
        public ColorSettings ColorSettings { get; set; }

       
        /// <summary>
        /// get and set UrlLink.
        /// </summary>
        public UrlLink UrlLink { get; set; }

        #endregion
    }
}

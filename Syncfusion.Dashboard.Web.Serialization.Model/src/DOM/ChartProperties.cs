using System.Collections.Generic;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Chart;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common;
using Syncfusion.Dashboard.Core.CustomColor;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM
{
    /// <summary>
    /// ChartProperties class.
    /// </summary>
    public class ChartProperties : WidgetProperties
    {
        #region  Properties
        
        /// <summary>
        /// get and set ChartType.
        /// </summary>
        public string ChartType { get; set; }
       
        /// <summary>
        /// get and set EnableAnimation.
        /// </summary>
        public bool EnableAnimation { get; set; }
       
        /// <summary>
        /// get and set ShowLegend.
        /// </summary>
        public bool ShowLegend { get; set; }
        
         /// <summary>
        /// get and set ShowValueLabels.
        /// </summary>
        public bool ShowValueLabels { get; set; }
        
         /// <summary>
        /// get and set ValueLabelRotation.
        /// </summary>
        public string ValueLabelRotation { get; set; }
       
        /// <summary>
        /// get and set LegendPosition.
        /// </summary>
        public string LegendPosition { get; set; }
       
        /// <summary>
        /// get and set ShowValueLabelSuffix.
        /// </summary>
        public bool ShowValueLabelSuffix { get; set; }

        /// <summary>
        /// get and set ValueLabelSuffix.
        /// </summary>
        public string ValueLabelSuffix { get; set; }
        
         /// <summary>
        /// get and set CategoryGridLines.
        /// </summary>
        public bool CategoryGridLines { get; set; }

        /// <summary>
        /// get and set PrimaryValueGridLines.
        /// </summary>
        public bool PrimaryValueGridLines { get; set; }
        
         /// <summary>
        /// get and set ShowMarker.
        /// </summary>
        public bool ShowMarker { get; set; }
       
        /// <summary>
        /// get and set Axis.
        /// </summary>
        public Axis Axis { get; set; }
       
        /// <summary>
        /// get and set DataLabel.
        /// </summary>
        public string DataLabel { get; set; }
       
        /// <summary>
        /// get and set IsEnableDrillDown.
        /// </summary>
        public bool IsEnableDrillDown { get; set; }
       
        /// <summary>
        /// get and set IsBasicChartType.
        /// </summary>
        public bool IsBasicChartType { get; set; }
       
        /// <summary>
        /// get and set DisplayNames.
        /// </summary>
        public List<ChartColumnSetting> DisplayNames { get; set; }

       
        /// <summary>
        /// get and set CustomLegendBtnVisibilty.
        /// </summary>
        public bool CustomLegendBtnVisibilty { get; set; }
       
        /// <summary>
        /// get and set CustomLegendInfo.
        /// </summary>
        public CustomLegendSettings CustomLegendInfo { get; set; }
       
        /// <summary>
        /// get and set IsColorPaletteCategoryVisible.
        /// </summary>
        public bool IsColorPaletteCategoryVisible { get; set; }
       
        /// <summary>
        /// get and set IsDefaultColorPalette.
        /// </summary>
        public bool IsDefaultColorPalette { get; set; }
       
        /// <summary>
        /// get and set IsCustomLegend.
        /// </summary>
        public bool IsCustomLegend { get; set; }
       
        /// <summary>
        /// get and set ColorPaletteModel.
        /// </summary>
        public List<ColorPaletteModelSetting> ColorPaletteModel { get; set; }

        /// <summary>
        /// get and set UrlLink.
        /// </summary>
        public UrlLink UrlLink { get; set; }

       
        /// <summary>
        /// get and set TrendLineSettings.
        /// </summary>
        public List<TrendLineSettings> TrendLineSettings { get; set; }
        
        /// <summary>
        /// get and set ColorSets.
        /// </summary>
        public ColorSets ColorSets { get; set; }
        #endregion
    }
}

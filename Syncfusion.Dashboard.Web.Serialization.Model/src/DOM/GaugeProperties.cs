using System.Collections.Generic;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Gauge;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM
{
    /// <summary>
    /// GaugeProperties class.
    /// </summary>
	public class GaugeProperties : WidgetProperties
    {
        #region Properties

        /// <summary>
        /// get and set RangeColor.
        /// </summary>
        public string RangeColor { get; set; }

        /// <summary>
        /// get and set EnableCustomRange.
        /// </summary>
        public bool EnableCustomRange { get; set; }

        /// <summary>
        /// get and set MinValue.
        /// </summary>
        public double MinValue { get; set; }

        /// <summary>
        /// get and set MaxValue.
        /// </summary>
        public double MaxValue { get; set; }

        /// <summary>
        /// get and set ScaleWidth.
        /// </summary>
        public double ScaleWidth { get; set; }

        /// <summary>
        /// get and set Direction.
        /// </summary>
        public Model.DOM.Gauge.Direction Direction { get; set; }

        /// <summary>
        /// get and set EnableAnimation.
        /// </summary>
        public bool EnableAnimation { get; set; }

        /// <summary>
        /// get and set ShowRange
        /// </summary>
        public bool ShowRange { get; set; }

        /// <summary>
        /// get and set ShowValueLabel.
        /// </summary>
        public bool ShowValueLabel { get; set; }

        /// <summary>
        /// get and set IsCustomMin.
        /// </summary>
		public bool IsCustomMin { get; set; }

        /// <summary>
        /// get and set IsCustomMax.
        /// </summary>
		public bool IsCustomMax { get; set; }

        /// <summary>
        /// get and set IsColumnBind.
        /// </summary>
		public bool IsColumnBind { get; set; }

        /// <summary>
        /// get and set RangeLabelText
        /// </summary>
		public string RangeLabelText { get; set; }

        /// <summary>
        /// get and set ShowScaleLabel
        /// </summary>
		public bool ShowScaleLabel { get; set; }

        /// <summary>
        /// get and set ShowTicks
        /// </summary>
		public bool ShowTicks { get; set; }


        /// <summary>
        /// get and set GaugeType.
        /// </summary>
        public string GaugeType { get; set; }

        /// <summary>
        /// get and set ValuePointer
        /// </summary>
		public string ValuePointer { get; set; }

        /// <summary>
        /// get and set TargetPointer
        /// </summary>
		public string TargetPointer { get; set; }

        /// <summary>
        /// get and set RangeWidth.
        /// </summary>
        public RangeWidth RangeWidth { get; set; }

        /// <summary>
        /// get and set ScaleLabelPosition.
        /// </summary>
        public ScaleLabelPosition ScaleLabelPosition { get; set; }

        /// <summary>
        /// get and set ValueLabelPosition.
        /// </summary>
        public ValueLabelPosition ValueLabelPosition { get; set; }

        /// <summary>
        /// get and set TicksHeight
        /// </summary>
        public double TicksHeight { get; set; }

        /// <summary>
        /// get and set TicksWidth
        /// </summary>
        public double TicksWidth { get; set; }

        /// <summary>
        /// get and set NeedlePointerHeight
        /// </summary>
        public double NeedlePointerHeight { get; set; }

        /// <summary>
        /// get and set NeedlePointerColor
        /// </summary>
        public string NeedlePointerColor { get; set; }

        /// <summary>
        /// get and set LabelType
        /// </summary>
        public string LabelType { get; set; }

        /// <summary>
        /// get and set RangeCollection
        /// </summary>
		public List<GaugeRangeSettings> RangeCollection { get; set; }

        /// <summary>
        /// get and set TargetPointerColor
        /// </summary>
        public string TargetPointerColor { get; set; }

        /// <summary>
        /// get and set TicksPosition.
        /// </summary>
        public TicksPosition TicksPosition { get; set; }

        /// <summary>
        /// get and set UrlLink.
        /// </summary>
        public UrlLink UrlLink { get; set; }
        #endregion
    }
}

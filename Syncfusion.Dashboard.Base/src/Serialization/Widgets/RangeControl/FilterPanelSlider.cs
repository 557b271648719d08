using System;
using System.Xml.Serialization;

namespace Syncfusion.Dashboard.Base.Serialization.Widgets.RangeControl
{
    /// <summary>
    /// Holds the properties of filter range slider control.
    /// </summary>
    public class FilterPanelSlider : FilterItem
    {
        /// <summary>
        /// Gets or sets the properties of Range Slider.
        /// </summary>
        public RangeSliderItemSettings Properties { get; set; }
    }
}

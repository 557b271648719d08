using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM
{
    /// <summary>
    /// RangeSliderProperties class.
    /// </summary>
    public class RangeSliderProperties : WidgetProperties
    {
        #region Properties

        /// <summary>
        /// get and set Type.
        /// </summary>
        public RangeSliderType Type { get; set; }

        /// <summary>
        /// get and set Orientation.
        /// </summary>
        public RangeSliderOrientation Orientation { get; set; }

        #endregion

        #region RangeSliderType

        /// <summary>
        /// RangeSliderType enum.
        /// </summary>
        public enum RangeSliderType
        {
            /// <summary>
            /// MinRange.
            /// </summary>
            MinRange,

            /// <summary>
            /// Range.
            /// </summary>
            Range,
            SingleThumb
        }

        #endregion

        #region RangeSliderOrientation

        /// <summary>
        /// RangeSliderOrientation enum.
        /// </summary>
        public enum RangeSliderOrientation
        {
            /// <summary>
            /// Horizontal.
            /// </summary>
            Horizontal,

            /// <summary>
            /// Vertical.
            /// </summary>
            Vertical,
        }

        #endregion
    }
}

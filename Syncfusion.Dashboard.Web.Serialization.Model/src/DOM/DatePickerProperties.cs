using System;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM
{
    /// <summary>
    /// DatePickerProperties class.
    /// </summary>
    public class DatePickerProperties : WidgetProperties
    {
        #region Properties

        /// <summary>
        /// get and set LimitDates.
        /// </summary>
        public bool LimitDates { get; set; }

        /// <summary>
        /// get and set HighlightAvailableDates.
        /// </summary>
        public bool HighlightAvailableDates { get; set; }

        /// <summary>
        /// get and set Type.
        /// </summary>
        public Model.DOM.DatePicker.DatePickerType Type { get; set; }

        #endregion
    }
}

using System.Xml.Serialization;

namespace Syncfusion.Dashboard.Base.Serialization.Widgets.DatePicker
{
    /// <summary>
    /// Holds the properties of filter date picker.
    /// </summary>
    public class FilterPanelDatePicker : FilterItem
    {
        /// <summary>
        /// Gets or sets Date values.
        /// </summary>
        public DatePickerItemSettings DateValues { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to highlight available dates or not.
        /// </summary>
        public bool HighlightAvailableDates { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to limit available dates or not.
        /// </summary>
        public bool LimitDates { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to show the custom date picker or common datepicker.
        /// </summary>
        public bool ShowCustomDatePicker { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to show range view option or not.
        /// </summary>
        public bool ShowRangeView { get; set; }
    }
}

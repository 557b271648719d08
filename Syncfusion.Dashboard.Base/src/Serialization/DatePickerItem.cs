using CoreEntities = Syncfusion.Dashboard.Base.Serialization;
namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Date picker widget. DateValues has no default and is null until assigned. Its start, end,
    /// range and format values are kept as plain strings, and nothing here parses them or checks
    /// that the start comes before the end.
    /// </summary>
    public class DatePickerItem : DashboardItem
    {
        /// <summary>
        /// Gets or sets whether to highlight available dates
        /// </summary>
        public bool HighlightAvailableDates { get; set; }

        /// <summary>
        /// Gets or sets whether to limit the dates
        /// </summary>
        public bool LimitDates { get; set; }
        /// <summary>
        /// Date picker values like value, format and range
        /// </summary>
        public DatePickerItemSettings DateValues { get; set; }
        /// <summary>
        /// Gets or sets whether to enable custom date picker
        /// </summary>
        public bool ShowCustomDatePicker { get; set; }

        /// <summary>
        /// Gets or sets whether to show the range view
        /// </summary>
        public bool ShowRangeView { get; set; }

    }

    /// <summary>
    /// Represents a model class for DatePickerItemSettings
    /// </summary>
    public class DatePickerItemSettings
    {
        /// <summary>
        /// Gets or Sets the End value for the DatePickerItem Range
        /// </summary>
        public string EndValue { get; set; }

        /// <summary>
        /// Gets or Sets the Format View of DatePicker Dates
        /// </summary>
        public string Format { get; set; }

        /// <summary>
        /// Gets or Sets the Date Picker Range to hold the Start and End of the DatePickerItem
        /// </summary>
        public string Range { get; set; }

        /// <summary>
        /// Gets or Sets the Start value for the DatePickerItem Range
        /// </summary>
        public string StartValue { get; set; }
    }
}

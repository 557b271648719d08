/*
 * Holds a custom date-time display setting: a display mode plus a set of format choices, one for
 * each date or time part. AdvancedCustomDateTimeFormat pairs the mode with a
 * CustomDateTimeDisplayFormat. That class carries one enum property for each part and a free-text
 * CustomizeDisplayFormat string. Both classes are plain property bags with no logic, so whatever
 * reads them decides which part's format applies to a given mode.
 */
namespace Syncfusion.Dashboard.Base.Data.Common
{
    public class AdvancedCustomDateTimeFormat
    {
        /// <summary>
        /// An unset ModeType reads as Year, member 0 of CustomDateTimeDisplayMode.
        /// </summary>
        public CustomDateTimeDisplayMode ModeType { get; set; }
        public CustomDateTimeDisplayFormat DisplayFormat { get; set; }
    }
    /// <summary>
    /// Every enum property here starts at its Default member, which is 0 in each of these enums.
    /// </summary>
    public class CustomDateTimeDisplayFormat
    {
        public YearCustomDisplayFormat YearDisplayFormats { get; set; }
        public QuarterCustomDisplayFormat QuarterDisplayFormats { get; set; }
        public MonthCustomDisplayFormat MonthDisplayFormats { get; set; }
        public DayCustomDisplayFormat DayDisplayFormats { get; set; }
        public TimeCustomDisplayFormat TimeDisplayFormats { get; set; }
        public HourCustomDisplayFormat HourDisplayFormats { get; set; }
        public MinuteCustomDisplayFormat MinuteDisplayFormats { get; set; }
        public SecondCustomDisplayFormat SecondDisplayFormats { get; set; }
        public WeekNumberCustomDisplayFormat WeekNumberDisplayFormats { get; set; }
        public DayOfWeekCustomDisplayFormat DayOfWeekDisplayFormats { get; set; }
        public QuarterYearCustomDisplayFormat QuarterYearDisplayFormats { get; set; }
        public WeekYearCustomDisplayFormat WeekYearDisplayFormats { get; set; }
        public DateHourCustomDisplayFormat DateHourDisplayFormats { get; set; }
        public WeekOfYearCustomDisplayFormat WeekOfYearDisplayFormats { get; set; }
        public MonthYearCustomDisplayFormat MonthYearDisplayFormats { get; set; }
        public MonthDayYearCustomDisplayFormat MonthDayYearDisplayFormats { get; set; }
        public DayMonthYearCustomDisplayFormat DayMonthYearDisplayFormats { get; set; }
        public DateCustomDisplayFormat DateDisplayFormats { get; set; }
        public DateTimeCustomDisplayFormat DateTimeDisplayFormats { get; set; }
        /// <summary>
        /// Starts null; it is kept apart from the enum choices, and nothing here ties it to the
        /// Custom members.
        /// </summary>
        public string CustomizeDisplayFormat { get; set; }
    }
}

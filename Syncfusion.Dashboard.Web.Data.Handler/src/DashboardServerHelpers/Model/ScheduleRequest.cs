namespace Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A schedule to create or update on the dashboard server (e.g. the refresh of a shared data source).
    /// </summary>
    public class ScheduleRequest
    {
        /// <summary>
        /// Gets or sets the schedule id (set when updating).
        /// </summary>
        public Guid ScheduleId { get; set; }

        /// <summary>
        /// Gets or sets the schedule name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the scheduled item.
        /// </summary>
        public Guid ItemId { get; set; }

        /// <summary>
        /// Gets or sets the kind of the scheduled item.
        /// </summary>
        public string ItemType { get; set; }

        /// <summary>
        /// Gets or sets what the schedule does with the item.
        /// </summary>
        public string ExportType { get; set; }

        /// <summary>
        /// Gets or sets the first run, in UTC ("yyyy-MM-ddTHH:mm:ssZ").
        /// </summary>
        public string StartTime { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the schedule never ends.
        /// </summary>
        public bool NeverEnd { get; set; }

        /// <summary>
        /// Gets or sets the recurrence (a RecurrenceType name).
        /// </summary>
        public string ScheduleType { get; set; }

        public HourlySchedule HourlySchedule { get; set; }

        public DailySchedule DailySchedule { get; set; }

        public WeeklySchedule WeeklySchedule { get; set; }

        public MonthlySchedule MonthlySchedule { get; set; }
    }

    /// <summary>
    /// The answer to a schedule request.
    /// </summary>
    public class ScheduleResponse
    {
        /// <summary>
        /// Gets or sets the id of the created or updated schedule (empty when it failed).
        /// </summary>
        public Guid ScheduleId { get; set; }

        /// <summary>
        /// Gets or sets the status message.
        /// </summary>
        public string StatusMessage { get; set; }
    }

    /// <summary>
    /// Runs every ScheduleInterval ("h:mm").
    /// </summary>
    public class HourlySchedule
    {
        public string ScheduleInterval { get; set; }
    }

    /// <summary>
    /// Runs every EveryNdays days.
    /// </summary>
    public class DailySchedule
    {
        public string RecurrenceType { get; set; }

        public int EveryNdays { get; set; }
    }

    /// <summary>
    /// Runs on RecurrenceDays every RecurrenceWeeks weeks.
    /// </summary>
    public class WeeklySchedule
    {
        public int RecurrenceWeeks { get; set; }

        public List<string> RecurrenceDays { get; set; }
    }

    /// <summary>
    /// Runs on a day of every MonthInterval months.
    /// </summary>
    public class MonthlySchedule
    {
        public string RecurrenceType { get; set; }

        public MonthlyScheduleDayRecurrence DayRecurrence { get; set; }
    }

    public class MonthlyScheduleDayRecurrence
    {
        public int DayInterval { get; set; }

        public int MonthInterval { get; set; }
    }

    /// <summary>
    /// Runs on a day of a month every YearInterval years.
    /// </summary>
    public class YearlySchedule
    {
        public string RecurrenceType { get; set; }

        public int YearInterval { get; set; }

        public YearlyScheduleMonthRecurrence MonthRecurrence { get; set; }
    }

    public class YearlyScheduleMonthRecurrence
    {
        public int DayOfMonth { get; set; }

        public string MonthOfYear { get; set; }
    }

    public enum RecurrenceType
    {
        Hourly,
        Daily,
        Weekly,
        Monthly,
        Yearly
    }

    public enum DailyScheduleRecurrenceType
    {
        Every,
        WeekDays
    }

    public enum DayOfTheWeek
    {
        Sunday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday
    }

    public enum MonthlyScheduleRecurrenceType
    {
        CalendarDay,
        WeekDay
    }

    public enum ApiYearlyScheduleRecurrenceType
    {
        DayOfTheMonth,
        WeekDayOfTheMonth
    }

    public enum MonthOfTheYear
    {
        January,
        February,
        March,
        April,
        May,
        June,
        July,
        August,
        September,
        October,
        November,
        December
    }
}

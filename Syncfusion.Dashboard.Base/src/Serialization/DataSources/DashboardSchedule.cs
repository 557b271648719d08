using System.Xml.Serialization;

namespace Syncfusion.Dashboard.Base.Serialization.DataSources
{
    /// <summary>
    /// Class that holds the daily refresh task
    /// </summary>
    public class DailySchedule
    {
        /// <summary>
        /// Gets or sets the day to refresh
        /// </summary>
        public int Days { get; set; }
    }

    /// <summary>
    /// Class that holds the hourly refresh task
    /// </summary>
    public class HourlySchedule
    {
        /// <summary>
        /// Gets or sets the hours to refresh
        /// </summary>
        public int Hours { get; set; }

        /// <summary>
        /// Gets or sets the minutes to refresh
        /// </summary>
        public int Minutes { get; set; }

        /// <summary>
        /// Gets or sets the seconds to refresh
        /// </summary>
        public int Seconds { get; set; }
    }

    /// <summary>
    /// Class that holds the monthly refresh task
    /// </summary>
    public class MonthlySchedule
    {
        /// <summary>
        /// Gets or sets the day to refresh
        /// </summary>
        public int Day { get; set; }

        /// <summary>
        /// Gets or sets the month to refresh
        /// </summary>
        public int Month { get; set; }
    }

    /// <summary>
    /// Class that holds the weekly refresh task
    /// </summary>
    public class WeeklySchedule
    {
        /// <summary>
        /// Gets or sets the week to refresh
        /// </summary>
        public int Week { get; set; }

        /// <summary>
        /// Gets or sets the week days to refresh
        /// </summary>
        public string WeekDays { get; set; }
    }

    /// <summary>
    /// Class that holds the yearly refresh task
    /// </summary>
    public class YearlySchedule
    {
        /// <summary>
        /// Gets or sets the year to refresh
        /// </summary>
        public int Year { get; set; }

        /// <summary>
        /// Gets or sets the day to refresh
        /// </summary>
        public int Day { get; set; }

        /// <summary>
        /// Gets or sets the month to refresh
        /// </summary>
        public int Month { get; set; }
    }
}

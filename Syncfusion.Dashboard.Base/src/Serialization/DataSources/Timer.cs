using System;
using System.Xml.Serialization;

namespace Syncfusion.Dashboard.Base.Serialization.DataSources
{
    /// <summary>
    /// Class that holds the refresh task
    /// </summary>
    public class Timer
    {
        /// <summary>
        /// Gets or sets the refresh type
        /// </summary>
        [XmlAttribute]
        public RefreshType Type { get; set; }

        /// <summary>
        /// Gets or sets the Timer Name
        /// </summary>
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Timer ID
        /// </summary>
        [XmlAttribute]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the schedule mode of timer
        /// </summary>
        public string Mode { get; set; }

        /// <summary>
        /// Gets or sets the yearly schedule
        /// </summary>
        public YearlySchedule YearlySchedule { get; set; }

        /// <summary>
        /// Gets or sets the monthly schedule
        /// </summary>
        public MonthlySchedule MonthlySchedule { get; set; }

        /// <summary>
        /// Gets or sets the weekly schedule
        /// </summary>
        public WeeklySchedule WeeklySchedule { get; set; }

        /// <summary>
        /// Gets or sets the daily schedule
        /// </summary>
        public DailySchedule DailySchedule { get; set; }

        /// <summary>
        /// Gets or sets the hourly schedule
        /// </summary>
        public HourlySchedule HourlySchedule { get; set; }
    }
}

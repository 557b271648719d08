using System;
using System.Collections.Generic;
using System.Linq;

namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Represents the rule of time validation for query table time stamp.
    /// </summary>
    public class TimeValidationRule
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TimeValidationRule"/> class.
        /// </summary>
        public TimeValidationRule()
        {
            // The default is one day and disabled. While disabled, only the presence of a stamp
            // for the table is checked.
            this.Value = 1;
            this.Unit = TimeUnit.Day;
            this.IsEnabled = false;
        }

        /// <summary>
        /// Gets or sets the stamp time's value.
        /// </summary>
        public int Value { get; set; }

        /// <summary>
        /// Gets or sets the stamp time's unit.
        /// </summary>
        public TimeUnit Unit { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the rule of time validation is enabled.
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Validate if the time stamp is valid for the table.
        /// </summary>
        /// <param name="tableId">An identifier of the query table.</param>
        /// <param name="timeStamps">The sequence of <see cref="TimeStampInfo"/> representing time stamp of connection tables.</param>
        public bool IsTimeStampValid(string tableId, IEnumerable<TimeStampInfo> timeStamps)
        {
            if (string.IsNullOrEmpty(tableId) || timeStamps == null)
            {
                return false;
            }

            // The table match ignores case, and the first match wins when duplicates exist. Every
            // stamp scanned before a match needs a non-null Table.
            var stamp = timeStamps.FirstOrDefault(t => t.Table.ToUpperInvariant() == tableId.ToUpperInvariant());
            if (stamp == null)
            {
                return false;
            }

            // A missing stamp fails even when the rule is disabled. Disabling skips only the age
            // check below.
            if (!this.IsEnabled)
            {
                return true;
            }

            var timeStamp = stamp.TimeStamp;
            // Age is measured against UtcNow, so stored stamps are expected in UTC. A stamp in the
            // future gives a negative span and always passes.
            var now = DateTime.UtcNow;
            var span = now.Subtract(timeStamp);
            switch (this.Unit)
            {
                case TimeUnit.Second:
                    // The age is rounded to the nearest unit before comparing. With Value 1, an
                    // age of 1.4 rounds to 1 and passes, while 1.6 rounds to 2 and fails.
                    return Math.Round(span.TotalSeconds) <= this.Value;
                case TimeUnit.Minute:
                    return Math.Round(span.TotalMinutes) <= this.Value;
                case TimeUnit.Hour:
                    return Math.Round(span.TotalHours) <= this.Value;
                case TimeUnit.Day:
                    return Math.Round(span.TotalDays) <= this.Value;
                case TimeUnit.Week:
                    return Math.Round(span.TotalDays / 7) <= this.Value;
                case TimeUnit.Month:
                    // A month is counted as 31 days and a year as 365. For example, 45 days gives
                    // round(1.45) = 1 month.
                    return Math.Round(span.TotalDays / 31) <= this.Value;
                case TimeUnit.Year:
                    return Math.Round(span.TotalDays / 365) <= this.Value;
                default:
                    // An enum value not listed above throws instead of passing or failing.
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Clone a copy of the current <see cref="TimeValidationRule"/> instance.
        /// </summary>
        public TimeValidationRule Clone()
        {
            return new TimeValidationRule
            {
                IsEnabled = this.IsEnabled,
                Unit = this.Unit,
                Value = this.Value
            };
        }
    }
}

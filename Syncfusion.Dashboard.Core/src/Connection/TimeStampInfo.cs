using System;

namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Represents the information of connection time stamp.
    /// </summary>
    public class TimeStampInfo
    {
        /// <summary>
        /// Gets or sets an identifier of the table whose time stamp is stored.
        /// </summary>
        public string Table { get; set; }

        /// <summary>
        /// Gets or sets the time stamp's value.
        /// </summary>
        public DateTime TimeStamp { get; set; }

        /// <summary>
        /// Creates a copy of the instance.
        /// </summary>
        public TimeStampInfo Clone()
        {
            // The copy shares nothing mutable, because DateTime is a value type and strings are
            // immutable.
            return new TimeStampInfo { TimeStamp = this.TimeStamp, Table = Table };
        }
    }
}

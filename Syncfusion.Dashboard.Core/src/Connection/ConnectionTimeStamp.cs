/*
 * Records, for one source and target id pair, a timestamp per table, updating an existing entry in
 * place or appending a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Syncfusion.Dashboard.Core.Connection
{
    public class ConnectionTimeStamp
    {
        /// <summary>
        /// Lazy builds the empty list on first read of TimeStamps, so that getter never returns
        /// null.
        /// </summary>
        private Lazy<List<TimeStampInfo>> timeStamps = new Lazy<List<TimeStampInfo>>();
        public string SourceId { get; set; }
        public string TargetId { get; set; }
        public List<TimeStampInfo> TimeStamps
        {
            get { return this.timeStamps.Value; }
        }

        public void SetTimeStamp(string tableId, DateTime timeStamp)
        {
            // The table match is exact and case-sensitive, and only the first match is updated.
            TimeStampInfo tsi = TimeStamps.FirstOrDefault(t => t.Table == tableId);

            if (tsi == null)
            {
                tsi = new TimeStampInfo() { Table = tableId, TimeStamp = timeStamp };
                TimeStamps.Add(tsi);
            }
            else
            {
                tsi.TimeStamp = timeStamp;
            }
        }
    }
}

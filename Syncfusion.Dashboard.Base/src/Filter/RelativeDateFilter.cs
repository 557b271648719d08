using System;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;

namespace Syncfusion.Dashboard.Base.Filter
{
    /// <summary>
    /// A relative date filter such as "last 2 months" on one column; RelativeDateFiltration turns
    /// it into a date range.
    /// </summary>
    [Serializable]
    public class RelativeDateFilter
    {
        public RelativeDateFormat RelativeDateFormatType { get; set; }

        public DateInstance Instance { get; set; }

        /// <summary>
        /// Number of periods for Last, Next, Past and Upcoming.
        /// </summary>
        public int Range { get; set; }

        public bool UseAnchorDate { get; set; }

        /// <summary>
        /// Date the range is computed from when UseAnchorDate is set (invariant culture).
        /// </summary>
        public string AnchorDate { get; set; }

        public string UniqueColumnName { get; set; }

        public string StartDate { get; set; }

        public string EndDate { get; set; }

        public RelativeDateFilterType Type { get; set; }
    }
}

using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common;
using System.Collections.Generic;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos
{
    /// <summary>
    /// Validating the individual dates based on selected columns/  Single Column Filtering
    /// </summary>
    public partial class DateCondition
    {
        /// <summary>
        /// Get or set the Filter condition
        /// </summary>
        public FilterColumnAction Action { get; set; }

        /// <summary>
        /// Specifies the List of date have passed in a simple filtering
        /// </summary>
        public List<string> DateFilterList { get; set; }

        /// <summary>
        /// Specifies the Format of the given dates
        /// </summary>
        public DateTimeFormat DateFormat { get; set; }

        /// <summary>
        /// Specifies the start date of base filter parameter
        /// </summary>
        public string StartDate { get; set; }

        /// <summary>
        /// Specifies the end date of base filter parameter
        /// </summary>
        public string EndDate { get; set; }
    }
}

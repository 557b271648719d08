using System;
using System.Collections.Generic;
using Syncfusion.Dashboard.Base.Data;

namespace Syncfusion.Dashboard.Base.Filter
{
    /// <summary>
    /// Date filter of a column: a list of formatted date values, or an exact start/end range.
    /// </summary>
    public class DateFilter : ICloneable
    {
        #region Private Members
        private List<string> dateFilterList = new List<string>();
        private List<string> displayDateFilterList = new List<string>();
        #endregion

        #region Public Properties

        public FilterColumnAction Action { get; set; }

        /// <summary>
        /// Formatted values to filter; starts empty, so values can be added without a null check.
        /// </summary>
        public List<string> DateFilterList
        {
            get { return dateFilterList; }
            set { dateFilterList = value; }
        }

        public List<string> DisplayDateFilterList
        {
            get { return displayDateFilterList; }
            set { displayDateFilterList = value; }
        }

        public DateTimeFormat DateFormat { get; set; }

        public DateFilterType ExactDateFilterType { get; set; }

        public InitialDateType DateFilterType { get; set; }

        public bool IsExactDate { get; set; }

        public string StartDate { get; set; }

        public string EndDate { get; set; }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// The lists are copied, so changing them on the clone leaves this instance alone.
        /// </summary>
        public object Clone()
        {
            return new DateFilter
            {
                Action = Action,
                DateFilterList = DateFilterList != null ? new List<string>(DateFilterList) : null,
                DisplayDateFilterList = DisplayDateFilterList != null ? new List<string>(DisplayDateFilterList) : null,
                DateFormat = DateFormat,
                ExactDateFilterType = ExactDateFilterType,
                DateFilterType = DateFilterType,
                IsExactDate = IsExactDate,
                StartDate = StartDate,
                EndDate = EndDate
            };
        }

        #endregion
    }
}

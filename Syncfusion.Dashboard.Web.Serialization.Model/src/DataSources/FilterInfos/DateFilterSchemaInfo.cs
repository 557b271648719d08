using Newtonsoft.Json;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common;
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos
{
    /// <summary>
    /// Specifies the DateFilterSchemaInfo
    /// </summary>
    public partial class DateFilterSchemaInfo
    {
        /// <summary>
        /// Specifies the ColumnName
        /// </summary>
        public string ColumnName { get; set; }

        /// <summary>
        /// Specifies the Column Id
        /// </summary>
        public string ColumnId { get; set; }

        /// <summary>
        /// Specifies the DateAndTimeFormatCondition
        /// </summary>
        [ScriptIgnore]
        public DateTimeFormat DateAndTimeFormatConditionEnum { get; set; }

        /// <summary>
        /// Specifies the DateAndTimeFormatCondition
        /// </summary>
        public string DateAndTimeFormatCondition
        {
            get
            {
                return DateAndTimeFormatConditionEnum.ToString();
            }
            set
            {
                // Case-sensitive parse, unlike the case-insensitive TopN summary parsing.
                DateAndTimeFormatConditionEnum = (DateTimeFormat)Enum.Parse(typeof(DateTimeFormat), value);
            }
        }

        /// <summary>
        /// Specifies the whether the Member List checkbox is checked
        /// </summary>
        public bool IsCheckAll { get; set; }

        /// <summary>
        /// Specifies the whether the Include option is checked
        /// </summary>
        public bool IsInclude { get; set; }

        /// <summary>
        /// Specifies the FilterValues
        /// </summary>
        public List<string> FilterValues { get; set; }

        /// <summary>
        /// Get the Top n filtering applied status
        /// </summary>
        public bool IsTopNApplied { get; set; }

        /// <summary>
        /// Get the Top n filtering information
        /// </summary>
        public TopNFilterConditionInfo TopNFilterConditionInfo { get; set; }

        /// <summary>
        /// Specifies the DateFormatInfo
        /// </summary>
        public DateFormatInfo DateFormatInfo { get; set; }

        /// <summary>
        /// Specifies the Constructor of Date Filter Schema Information
        /// </summary>
        public DateFilterSchemaInfo()
        {
            // DateFormatInfo is never null after construction; FilterValues and
            // TopNFilterConditionInfo stay null until assigned.
            DateFormatInfo = new DateFormatInfo();
        }
    }
}

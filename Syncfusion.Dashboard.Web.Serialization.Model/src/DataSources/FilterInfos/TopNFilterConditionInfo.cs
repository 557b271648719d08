using Newtonsoft.Json;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common;
using System;
using System.Web.Script.Serialization;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos
{
    /// <summary>
    /// Specifies to TopN FilterCondition Information
    /// </summary>
    public partial class TopNFilterConditionInfo
    {

        /// <summary>
        /// Specifies ColumnId  
        /// </summary> 
        public string ColumnId { get; set; }

        /// <summary>
        /// Specifies the TopN Condition 
        /// </summary>
        [ScriptIgnore]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public TopNCondition TopNConditionEnum { get; set; }

        /// <summary>
        /// Specifies the TopN Condition 
        /// </summary>
        public string TopNCondition
        {
            get
            {
                return TopNConditionEnum.ToString();
            }
            set
            {
                // Case-sensitive, while SummaryType below ignores case.
                TopNConditionEnum = (TopNCondition)Enum.Parse(typeof(TopNCondition), value);
            }
        }

        /// <summary>
        /// Specifies the NumberOfItems
        /// </summary>
        public double NumberOfItems { get; set; }

        /// <summary>
        /// Specifies the ColumnName
        /// </summary>
        public string ColumnName { get; set; }

        /// <summary>
        /// Specifies the SummaryType
        /// </summary>
        [ScriptIgnore]
        public SummaryType SummaryTypeEnum { get; set; }

        /// <summary>
        /// Specifies the SummaryType
        /// </summary>
        public string SummaryType
        {
            get
            {
                return SummaryTypeEnum.ToString();
            }
            set
            {
                // Case-insensitive parse; null or unknown names still throw.
                SummaryTypeEnum = (SummaryType)Enum.Parse(typeof(SummaryType), value, true);
            }
        }

        /// <summary>
        /// Specifies whether a format is applied for the date field
        /// </summary>
        public bool IsFormatAppliedForDateField { get; set; }

        /// <summary>
        /// Specifies the DateFormat format info
        /// </summary>
        [ScriptIgnore]
        public DateTimeFormatForFilter DateAndTimeFormatEnum { get; set; }

        /// <summary>
        /// Specifies the DateFilterFormat
        /// </summary>
        public string DateAndTimeFormat
        {
            get
            {
                return DateAndTimeFormatEnum.ToString();
            }
            set
            {
                // Case-sensitive parse into DateTimeFormatForFilter, unlike
                // TopNFilteringInfo.DateFormat, which ignores case.
                DateAndTimeFormatEnum = (DateTimeFormatForFilter)Enum.Parse(typeof(DateTimeFormatForFilter), value);
            }
        }

    }
}

using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common;
using System.Collections.Generic;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos
{
    /// <summary>
    /// Specifies Dimension Filter Information
    /// </summary>
    public class DimensionFilterInfo
    {
        /// <summary>
        /// Specifies AllowFiltering based filtering has been applied on the dashboard item.
        /// </summary>
        public bool IsAllowFilteringApplied { get; set; }

        /// <summary>
        /// Specifies Inclusive filtering based filtering has been applied on the dashboard item.
        /// </summary>
        public bool IsConditionFilteringApplied { get; set; }

        /// <summary>
        /// Specifies TopN filtering based filtering has been applied on the dashboard item.
        /// </summary>
        public bool IsTopNFilteringApplied { get; set; }

        /// <summary>
        /// Specifies Allow filtering information property  
        /// </summary>  
        public AllowFilteringInfo AllowFilterInfo { get; set; }

        /// <summary>
        /// Specifies Condition filtering information property  
        /// </summary> 
        public ConditionFilteringInfo ConditionFilterInfo { get; set; }

        /// <summary>
        /// Specifies TopN filtering information property 
        /// </summary> 
        public TopNFilteringInfo TopNFilterInfo { get; set; }
    }
    /// <summary>
    /// Specifies Allow Filtering Information
    /// </summary>
    public class AllowFilteringInfo
    {
        /// <summary>
        /// Specifies exclusive or inclusive filtering type applied
        /// </summary>
        public bool IsInclude { get; set; }

        /// <summary>
        /// Specifies filter values property
        /// </summary>
        public List<string> FilterValues { get; set; }

        /// <summary>
        /// Specifies whether a filter based on the specified Date Filter format is applied
        /// </summary>
        public bool IsDateFormatFilteringApplied { get; set; }

        /// <summary>
        /// Specifies Date filter format information property
        /// </summary>
        public DateFormatInfo DateFilterInfo { get; set; }

        /// <summary>
        /// Specifies whether select all checkBox selected at checkBoxList
        /// </summary>
        public bool IsCheckAll { get; set; }

    }
    /// <summary>
    /// Specifies Condition Filtering Information
    /// </summary>
    public class ConditionFilteringInfo
    {
        /// <summary>
        /// Specifies ColumnName property
        /// </summary>  
        public string ColumnName { get; set; }

        /// <summary>
        /// Specifies ColumnId
        /// </summary>  
        public string ColumnId { get; set; }

        /// <summary>
        /// Specifies Summary type property
        /// </summary>  
		[System.Web.Script.Serialization.ScriptIgnore]
        public SummaryType SummaryTypeEnum { get; set; }

        /// <summary>
        /// Specifies Summary type property
        /// </summary>  
        public string SummaryType
        {
            get
            {
                return SummaryTypeEnum.ToString();
            }
            set
            {
                // The summary type parses case-insensitively and throws on null or on an unknown
                // name.
                SummaryTypeEnum = (SummaryType)System.Enum.Parse(typeof(SummaryType), value, true);
            }
        }

        /// <summary>
        /// Specifies ConditionSummaryType property
        /// </summary>  
        public string ConditionSummaryType
        {
            get
            {
                return ConditionSummaryTypeEnum.ToString();
            }
            set
            {
                // The condition name parses case-insensitively into NumberFilterOption; the enum
                // property itself is hidden from JavaScriptSerializer.
                ConditionSummaryTypeEnum = (NumberFilterOption)System.Enum.Parse(typeof(NumberFilterOption), value, true);
            }
        }

        /// <summary>
        /// Specifies the condition based on which filtering process will run.
        /// </summary>
		[System.Web.Script.Serialization.ScriptIgnore]
        public NumberFilterOption ConditionSummaryTypeEnum { get; set; }

        /// <summary>
        /// Specifies filter value list in condition filter
        /// </summary> 
        public List<string> Values { get; set; }
    }
    /// <summary>
    /// Specifies TopN Filtering Information
    /// </summary>
    public class TopNFilteringInfo
    {
        /// <summary>
        /// Specifies mode property
        /// </summary> 
        public string Mode
        {
            get
            {
                return ModeEnum.ToString();
            }
            set
            {
                // value.ToString() throws NullReferenceException on null before any parsing takes
                // place.
                ModeEnum = (FilterRange)System.Enum.Parse(typeof(FilterRange), value.ToString(), true);
            }
        }

        /// <summary>
        /// Specifies mode property
        /// </summary> 
		[System.Web.Script.Serialization.ScriptIgnore]
        public FilterRange ModeEnum { get; set; }

        /// <summary>
        /// Specifies NoOfRecords property
        /// </summary> 
        public int NoOfRecords { get; set; }

        /// <summary>
        /// Specifies ColumnName property
        /// </summary> 
        public string ColumnName { get; set; }

        /// <summary>
        /// Specifies ColumnId property
        /// </summary> 
        public string ColumnId { get; set; }

        /// <summary>
        /// Specifies Summary type property
        /// </summary> 
        public string SummaryType
        {
            get
            {
                return SummaryTypeEnum.ToString();
            }
            set
            {
                // An empty string leaves the current summary type as it is; null still throws at
                // ToString().
                if (!string.IsNullOrEmpty(value.ToString()))
                {
                    SummaryTypeEnum = (SummaryType)System.Enum.Parse(typeof(SummaryType), value.ToString(), true);
                }
            }
        }

        /// <summary>
        /// Specifies Summary type property
        /// </summary>	
		[System.Web.Script.Serialization.ScriptIgnore]
        public SummaryType SummaryTypeEnum { get; set; }

        /// <summary>
        /// Specifies IsBasedOnDateAndTimeField property
        /// </summary> 
        public bool IsBasedOnDateAndTimeField { get; set; }

        /// <summary>
        /// Specifies DateFormat property
        /// </summary>
        public string DateFormat
        {

            get
            {
                return DateFormatEnum.ToString();
            }
            set
            {
                // Empty input keeps the previous date format; only non-empty text is parsed,
                // case-insensitively.
                if (!string.IsNullOrEmpty(value.ToString()))
                {
                    DateFormatEnum = (DateTimeFormatForFilter)System.Enum.Parse(typeof(DateTimeFormatForFilter), value.ToString(), true);
                }
            }
        }

        /// <summary>
        /// Specifies DateFormat property
        /// </summary>
        public DateTimeFormatForFilter DateFormatEnum { get; set; }

        ///<summary>
        /// Specifies IsHierarchicalFilter property
        ///</summary>  
        public bool IsHierarchicalFilter { get; set; }
    }
}

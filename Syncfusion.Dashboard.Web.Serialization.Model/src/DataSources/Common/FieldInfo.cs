/*
 * Describes one field in a container: its name, summary, sorting, formatting, filter and KPI
 * settings, serialized by Newtonsoft under the keys in its JsonProperty attributes.
 */
using Newtonsoft.Json;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.KpiInfo;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Data;
using System.Web.Script.Serialization;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common
{

    /// <summary>
    /// Specifies field information
    /// </summary>
    [JsonObject]
    public partial class FieldInfo
    {
        public string Id { get; set; }

        /// <summary>
        /// Written to and read from JSON as Field, not Name.
        /// </summary>
        [JsonProperty("Field")]
        public string Name { get; set; }

        /// <summary>
        /// ScriptIgnore hides this from JavaScriptSerializer, which then sees the summary only
        /// through the SummaryType string.
        /// </summary>
        [ScriptIgnore]
        public SummaryType SummaryTypeEnum { get; set; }

        [JsonProperty("SummaryType")]
        public string SummaryType
        {
            get
            {
                // Returns the member name; a numeric value with no matching member comes out as
                // its digits.
                return SummaryTypeEnum.ToString();
            }
            // Enum.Parse also accepts a numeric string and stores it even when no member has that
            // value; any other unmatched text throws ArgumentException.
            set
            {
                // The input is parsed case-insensitively against the enum member names;
                // null throws ArgumentNullException.
                SummaryTypeEnum = (SummaryType)System.Enum.Parse(typeof(SummaryType), value, true);
            }
        }

        [JsonProperty("Sorting")]
        public SortingOrder Sorting { get; set; }

        [JsonProperty("CustomSorting")]
        public CustomSort CustomSorting { get; set; }

        [JsonProperty("FieldType")]
        public FieldType FieldType { get; set; }

        /// <summary>
        /// Has no JsonProperty, so Newtonsoft uses the property name DateTimeFormat as its key.
        /// </summary>
        public DateTimeFormat DateTimeFormat { get; set; }

        [JsonProperty("MeasureFormatting")]
        public MeasureFormatting MeasureFormatting { get; set; }

        [JsonProperty("FilterInfo")]
        public FilterInfo FilterInfo { get; set; }

        [JsonProperty("FieldActualType")]
        public string FieldActualType { get; set; }

        [JsonProperty("IsKPIColumn")]
        public bool IsKPIColumn { get; set; }

        [JsonProperty("KPIColumnInfo")]
        public KpiInformation KPIColumnInfo
        {
            get; set;
        }

        [JsonProperty("UniqueColumnName")]
        public string UniqueColumnName { get; set; }

        [JsonProperty("IsExpression")]
        public bool IsExpression { get; set; }

        [JsonProperty("IsAggregatedExpression")]
        public bool IsAggregatedExpression { get; set; }
    }
}

using Newtonsoft.Json;
using System;
using System.Web.Script.Serialization;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos
{
    /// <summary>
    /// Specifies DateFormat Information for filtering
    /// </summary>
    public partial class DateFormatInfo
    {
        /// <summary>
        /// Specifies the DateFormatCondition
        /// </summary>
        [ScriptIgnore]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public DateFormatOption DateFormatConditionEnum { get; set; }

        /// <summary>
        /// Specifies the DateFormatCondition
        /// </summary>
        public string DateFormatCondition
        {
            get
            {
                return DateFormatConditionEnum.ToString();
            }
            set
            {
                // Case-sensitive; null or unknown names throw instead of falling back to a default
                // option.
                DateFormatConditionEnum = (DateFormatOption)Enum.Parse(typeof(DateFormatOption), value);
            }
        }

        /// <summary>
        /// Specifies the StartDate
        /// </summary>
        public string StartDate { get; set; }

        /// <summary>
        /// Specifies the EndDate
        /// </summary>
        public string EndDate { get; set; }
    }
}

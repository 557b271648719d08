using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos
{
    /// <summary>
    /// Specifies Allow Filter Schema Information
    /// </summary>
    public partial class DimensionFilterSchemaInfo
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
        /// Hidden from JavaScriptSerializer, which uses the DimensionFilterCondition string
        /// instead; Newtonsoft writes this enum by name.
        /// </summary>
        [System.Web.Script.Serialization.ScriptIgnore]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public DimensionFilterCondition DimensionFilterConditionEnum { get; set; }

        /// <summary>
        /// Specifies the DimensionFilterCondition
        /// </summary> 
        public string DimensionFilterCondition
        {
            get
            {
                return DimensionFilterConditionEnum.ToString();
            }
            set
            {
                // Case-sensitive; an unknown or null condition name throws ArgumentException or
                // ArgumentNullException.
                DimensionFilterConditionEnum = (DimensionFilterCondition)Enum.Parse(typeof(DimensionFilterCondition), value);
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


    }
}

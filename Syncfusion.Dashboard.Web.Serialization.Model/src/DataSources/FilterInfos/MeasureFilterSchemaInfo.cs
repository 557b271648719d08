using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos
{
    /// <summary>
    /// Specifies Measure Filter Schema information
    /// </summary>
    public partial class MeasureFilterSchemaInfo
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
        /// Specifies the MeasureFilterCondition
        /// </summary>
        [System.Web.Script.Serialization.ScriptIgnore]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public MeasureFilterCondition MeasureFilterConditionEnum { get; set; }

        /// <summary>
        /// Specifies the MeasureFilterCondition
        /// </summary> 
        public string MeasureFilterCondition
        {
            get
            {
                return MeasureFilterConditionEnum.ToString();
            }
            set
            {
                // Case-sensitive parse; StringEnumConverter writes the enum as its name when
                // Newtonsoft serializes it.
                MeasureFilterConditionEnum = (MeasureFilterCondition)Enum.Parse(typeof(MeasureFilterCondition), value);
            }
        }

        /// <summary>
        /// Specifies the FilterValues
        /// </summary>
        public List<string> FilterValues { get; set; }

        /// <summary>
        ///Specifies the IsIncludeBlanks
        /// </summary>
        public bool IsIncludeNull { get; set; }
    }
}

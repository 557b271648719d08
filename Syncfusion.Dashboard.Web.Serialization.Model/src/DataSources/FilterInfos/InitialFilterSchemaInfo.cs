using Newtonsoft.Json;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos
{
    /// <summary>
    /// Specifies initial filter schema information
    /// </summary>
    public partial class InitialFilterSchemaInfo
    {
        /// <summary>
        /// Specifies the DataSource Name
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// The table identifier, kept beside the display name TableName.
        /// </summary>
        public string TableId { get; set; }

        /// <summary> 
        /// Specifies the ColumnName
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Specifies the Column Id 
        /// </summary>
        public string Id { get; set; }

        /// <summary> 
        /// Specifies the ColumnDataType
        /// </summary>
        public string DataType { get; set; }
        /// <summary>
        /// Specifies the operator type at initial scheme information
        /// </summary>
        public OperatorType OperatorTypeEnum { get; set; }

        /// <summary>
        /// Specifies the operator type at initial scheme information
        /// </summary>
         
        public string OperatorType
        {
            get
            {
                return OperatorTypeEnum.ToString();
            }
            set
            {
                // Case-sensitive parse; OperatorTypeEnum carries no ScriptIgnore, so
                // JavaScriptSerializer writes it beside this string.
                OperatorTypeEnum = (OperatorType)System.Enum.Parse(typeof(OperatorType), value);
            }
        }

        /// <summary>
        /// Specifies the MeasureFilterSchemaInfo filter value
        /// </summary>		
        public MeasureFilterSchemaInfo MeasureFilterSchemaInfo { get; set; }

        /// <summary>
        /// Specifies the DimensionFilterSchemaInfo filter value
        /// </summary>	
        public DimensionFilterSchemaInfo DimensionFilterSchemaInfo { get; set; }

        /// <summary>
        /// Specifies the DateFilterSchemaInfo filter value
        /// </summary>
        public DateFilterSchemaInfo DateFilterSchemaInfo { get; set; }

        /// <summary>
        /// Specifies the BooleanFilterSchemaInfo filter value
        /// </summary>	
        public BooleanFilterSchemaInfo BooleanFilterSchemaInfo { get; set; }

        /// <summary>
        /// Specifies the Initial Filter Type
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public InitialFilterType Type { get; set; }

        /// <summary>
        /// Specifies the Constructor of Measure Filter Schema Information
        /// </summary>
        public InitialFilterSchemaInfo()
        {
            // Every sub-schema is created up front, so each is non-null whichever Type is set.
            MeasureFilterSchemaInfo = new MeasureFilterSchemaInfo();
            DimensionFilterSchemaInfo = new DimensionFilterSchemaInfo();
            DateFilterSchemaInfo = new DateFilterSchemaInfo();
            BooleanFilterSchemaInfo = new BooleanFilterSchemaInfo();
        }

    }
}

namespace Syncfusion.Dashboard.Base.Serialization
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    using Syncfusion.Dashboard.Base.Filter;

    /// <summary>
    /// Field information
    /// </summary>
    public class FieldInfo
    {
        /// <summary>
        /// Defines values
        /// </summary>
        private readonly List<double> values = new List<double>();

        /// <summary>
        /// Defines fieldInfoCollection
        /// </summary>
        private List<FieldInfo> fieldInfoCollection = new List<FieldInfo>();

        /// <summary>
        /// Defines filterValues
        /// </summary>
        private List<string> filterValues = new List<string>();

        /// <summary>
        /// Defines relativeDateItems
        /// </summary>
        private List<RelativeDateInfo> relativeDateItems = new List<RelativeDateInfo>();

        /// <summary>
        /// Defines dateTimeFormat
        /// </summary>
        private Syncfusion.Dashboard.Base.Data.DateTimeFormat dateTimeFormat;

        /// <summary>
        /// Defines numberofTopRecords
        /// </summary>
        private int numberofTopRecords;

        /// <summary>
        /// Defines schemaInfos
        /// </summary>
        private List<FieldInfo> schemaInfos;

        /// <summary>
        /// Initializes a new instance of the <see cref="FieldInfo"/> class.
        /// </summary>
        public FieldInfo()
        {
        }

        /// <summary>
        /// Gets or sets the ActualDataType
        /// </summary>
        public string ActualDataType { get; set; }

        /// <summary>
        /// Gets or sets the AxisType
        /// </summary>
        public Syncfusion.Dashboard.Base.Data.AxisType AxisType { get; set; }

        /// <summary>
        /// Gets or sets the Caption
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// Gets or sets the ColumnName
        /// </summary>
        public string ColumnName { get; set; }

        /// <summary>
        /// Gets or sets the ColumnType
        /// </summary>
        public Syncfusion.Dashboard.Base.Data.FieldType ColumnType { get; set; }

        /// <summary>
        /// Gets or sets the ConditionMeasureName
        /// </summary>
        public string ConditionMeasureName { get; set; }

        /// <summary>
        /// Gets or sets the ConditionSummaryType
        /// </summary>
        public Syncfusion.Dashboard.Base.Data.SummaryType ConditionSummaryType { get; set; }

        /// <summary>
        /// Gets or sets the CustomColumnType
        /// </summary>
        public Syncfusion.Dashboard.Base.Data.FieldType CustomColumnType { get; set; }

        /// <summary>
        /// Gets or sets the CustomText
        /// </summary>
        public string CustomText { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsCustomDateApplied
        /// </summary>
        public bool IsCustomDateApplied { get; set; }

        /// <summary>
        /// Gets or sets the AdvancedDateTimeFormat setting
        /// </summary>
        public Syncfusion.Dashboard.Base.Data.Common.AdvancedCustomDateTimeFormat AdvancedDateTimeFormatSettings { get; set; }

        /// <summary>
        /// Gets or sets the CustomDate
        /// </summary>
        public CustomDate CustomDate { get; set; }

        /// <summary>
        /// Gets or sets the DataSourceName
        /// </summary>
        public string DataSourceName { get; set; }

        /// <summary>
        /// Gets or sets the DataType
        /// </summary>
        public string DataType { get; set; }

        /// <summary>
        /// Gets or sets the DateTimeFormat
        /// </summary>
        public Syncfusion.Dashboard.Base.Data.DateTimeFormat DateTimeFormat
        {
            get
            {
                return this.dateTimeFormat;
            }

            // Stores the value and then maps WeekofYear to WeekOfYear and WeekofMonth to
            // WeekOfMonth, so the getter never returns those two spellings. Any other format is
            // kept as given. Code that compares against this property only needs to test the
            // second spelling of each pair.
            set
            {
                this.dateTimeFormat = value;
                switch (this.dateTimeFormat)
                {
                    case Syncfusion.Dashboard.Base.Data.DateTimeFormat.WeekofYear:
                        this.dateTimeFormat = Syncfusion.Dashboard.Base.Data.DateTimeFormat.WeekOfYear;
                        break;
                    case Syncfusion.Dashboard.Base.Data.DateTimeFormat.WeekofMonth:
                        this.dateTimeFormat = Syncfusion.Dashboard.Base.Data.DateTimeFormat.WeekOfMonth;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the DefaultDataType
        /// </summary>
        public string DefaultDataType { get; set; }

        /// <summary>
        /// Gets or sets the DefaultHierarchyName
        /// </summary>
        public string DefaultHierarchyName { get; set; }

        /// <summary>
        /// Gets or sets the DefaultLevelName
        /// </summary>
        public string DefaultLevelName { get; set; }

        /// <summary>
        /// Gets or sets the DefaultMeasure
        /// </summary>
        public string DefaultMeasure { get; set; }

        /// <summary>
        /// Gets or sets the DisplaySeries
        /// </summary>
        public Syncfusion.Dashboard.Base.Data.DisplayFormat DisplaySeries { get; set; }

        /// <summary>
        /// Gets or sets the Expression
        /// </summary>
        public ExpressionColumn Expression { get; set; }

        /// <summary>
        /// Gets or sets the FieldInfoCollection
        /// </summary>
        public List<FieldInfo> FieldInfoCollection
        {
            get
            {
                return this.fieldInfoCollection;
            }

            // Null is accepted and replaces the empty list the field starts with, so callers
            // cannot count on a non-null list after a set.
            set
            {
                this.fieldInfoCollection = value;
            }
        }

        /// <summary>
        /// Gets or sets the FilterExpression
        /// </summary>
        public string FilterExpression { get; set; }

        /// <summary>
        /// Gets or sets the FilterFieldInfo
        /// </summary>
        public FilterColumnSettings FilterFieldInfo { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsCustomSortApplied
        /// </summary>
        public bool IsCustomSortApplied { get; set; }

        /// <summary>
        /// Gets or sets the FilterValues
        /// </summary>
        public List<string> FilterValues
        {
            get
            {
                return this.filterValues;
            }

            // Same as FieldInfoCollection: null replaces the initial empty list.
            set
            {
                this.filterValues = value;
            }
        }

        /// <summary>
        /// Gets or sets the Format
        /// </summary>
        public Syncfusion.Dashboard.Base.Data.DataValueFormat Format { get; set; }

        /// <summary>
        /// Gets or sets the FormatProperties
        /// </summary>
        public Syncfusion.Dashboard.Base.Data.MeasureFormat FormatProperties { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether HasCondition
        /// </summary>
        public bool HasCondition { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsAggregation
        /// </summary>
        public bool IsAggregation { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsDataTypeChanged
        /// </summary>
        public bool IsDataTypeChanged { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsExpression
        /// </summary>
        public bool IsExpression { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsFilter
        /// </summary>
        public bool IsFilter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsForeignKey
        /// </summary>
        public bool IsForeignKey { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsInclude
        /// </summary>
        public bool IsInclude { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsKpiSchema
        /// </summary>
        public bool IsKpiSchema { get; set; }

        /// <summary>
        /// Gets or sets the KpiInfo
        /// </summary>
        public Syncfusion.Dashboard.Base.Data.KpiInformation KpiInfo { get; set; }

        /// <summary>
        /// Gets or sets the SortFieldInfo
        /// </summary>
        public SortColumnSettings SortFieldInfo { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsMeasureFilter
        /// </summary>
        public bool IsMeasureFilter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsPrimaryKey
        /// </summary>
        public bool IsPrimaryKey { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsRelativeDateFilterApplied
        /// </summary>
        public bool IsRelativeDateFilterApplied { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsSelectAllForAllowFilter
        /// </summary>
        public bool IsSelectAllForAllowFilter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsSelected
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsTop
        /// </summary>
        public bool IsTop { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsTopNDateFormat
        /// </summary>
        public bool IsTopNDateFormat { get; set; }

        /// <summary>
        /// Gets or sets the Key
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets the LevelDepth
        /// </summary>
        public int LevelDepth { get; set; }

        /// <summary>
        /// Gets or sets the MeasureConditions
        /// </summary>
        public NumberFilterOption MeasureConditions { get; set; }

        /// <summary>
        /// Gets or sets the MeasureValue
        /// </summary>
        public string MeasureValue { get; set; }

        /// <summary>
        /// Gets or sets the NullValue
        /// </summary>
        public Syncfusion.Dashboard.Base.Data.NullValueDisplayMode NullValue { get; set; }

        /// <summary>
        /// Gets or sets the NumberofTopRecords
        /// </summary>
        public int NumberofTopRecords
        {
            get
            {
                return this.numberofTopRecords;
            }

            // A nonzero count is also copied to TopCount, and zero leaves TopCount alone. Setting
            // 5 gives TopCount 5, and setting 0 afterwards still leaves TopCount at 5. If TopCount
            // is set later, that later value wins. Only TopCount is written out.
            set
            {
                this.numberofTopRecords = value;
                if (this.numberofTopRecords != 0)
                {
                    this.TopCount = this.numberofTopRecords;
                }
            }
        }

        /// <summary>
        /// Gets or sets the Parent
        /// </summary>
        public FieldInfo Parent { get; set; }

        /// <summary>
        /// Gets or sets the ParentKey
        /// </summary>
        public string ParentKey { get; set; }

        /// <summary>
        /// Gets or sets the PrimaryKeyColumn
        /// </summary>
        public string PrimaryKeyColumn { get; set; }

        /// <summary>
        /// Gets or sets the RelativeDateItems
        /// </summary>
        public List<RelativeDateInfo> RelativeDateItems
        {
            get
            {
                return this.relativeDateItems;
            }

            set
            {
                this.relativeDateItems = value;
            }
        }

        /// <summary>
        /// Gets or sets the SchemaInfos
        /// </summary>
        public List<FieldInfo> SchemaInfos
        {
            get
            {
                return this.schemaInfos;
            }

            // A non-null list is not copied. fieldInfoCollection then points to the same list
            // instance, so an item added through either property shows in both. Null is stored
            // here but leaves FieldInfoCollection as it was.
            set
            {
                this.schemaInfos = value;
                if (this.schemaInfos != null)
                {
                    this.fieldInfoCollection = this.schemaInfos;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether ShowGrandTotal
        /// </summary>
        public bool ShowGrandTotal { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether ShowOtherGroup
        /// </summary>
        public bool ShowOtherGroup { get; set; }

        /// <summary>
        /// Gets or sets the SortDirection
        /// </summary>
        public Syncfusion.Dashboard.Base.Data.SortDirection SortDirection { get; set; }

        /// <summary>
        /// Gets or sets the SortingOrder
        /// </summary>
        public string SortingOrder { get; set; }

        /// <summary>
        /// Gets or sets the SortMeasureName
        /// </summary>
        public string SortMeasureName { get; set; }

        /// <summary>
        /// Gets or sets the SummaryType
        /// </summary>
        public string SummaryType { get; set; }

        /// <summary>
        /// Gets or sets the TableName
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// Gets or sets the TopCount
        /// </summary>
        public int TopCount { get; set; }

        /// <summary>
        /// Gets or sets the TopMeasureName
        /// </summary>
        public string TopMeasureName { get; set; }

        /// <summary>
        /// Gets or sets the TopNSummaryType
        /// </summary>
        public Syncfusion.Dashboard.Base.Data.SummaryType TopNSummaryType { get; set; }

        /// <summary>
        /// Gets or sets the TopNDateFormat
        /// </summary>
        public Syncfusion.Dashboard.Base.Data.DateTimeFormat TopNDateFormat { get; set; }

        /// <summary>
        /// Gets or sets the TreeNodeType
        /// </summary>
        public NodeType TreeNodeType { get; set; }

        /// <summary>
        /// Gets or sets the UniqueColumnName
        /// </summary>
        public string UniqueColumnName { get; set; }

        /// <summary>
        /// Gets the Values
        /// </summary>
        public List<double> Values
        {
            // There is no setter, so the list created with the object is the only instance; values
            // are added to it rather than assigned.
            get { return this.values; }
        }

        /// <summary>
        /// Gets or sets the WeightColumn
        /// </summary>
        public FieldInfo WeightColumn { get; set; }

        /// <summary>
        /// The ShouldSerializeFieldInfoCollection
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        public bool ShouldSerializeFieldInfoCollection()
        {
            // Both null and an empty list are left out of the output. On reading back, the field
            // keeps its initial empty list, so a null collection returns as an empty one.
            return this.FieldInfoCollection != null && this.FieldInfoCollection.Any();
        }

        /// <summary>
        /// The ShouldSerializeNumberofTopRecords
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeNumberofTopRecords()
        {
            // Always false, so NumberofTopRecords is accepted on input but never written. The
            // count is saved through TopCount, which its setter fills.
            return false;
        }

        /// <summary>
        /// The ShouldSerializeSchemaInfos
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeSchemaInfos()
        {
            // Always false, so SchemaInfos is accepted on input but never written. Its items are
            // saved as FieldInfoCollection, the list its setter shares.
            return false;
        }

        /// <summary>
        /// The ToString
        /// </summary>
        /// <returns>The <see cref="string"/></returns>
        public override string ToString()
        {
            // An empty Caption counts as missing. When both are unset, ColumnName is returned as
            // is, which may be null.
            if (!string.IsNullOrEmpty(this.Caption))
            {
                return this.Caption;
            }
            else
            {
                return this.ColumnName;
            }
        }
    }
}

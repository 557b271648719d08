using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common;
using System.Collections.Generic;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos
{
    /// <summary>
    /// Specifies Initial Filter Information collection for filter schema
    /// </summary>
    public partial class InitialFilterInfo
    {
        /// <summary>
        /// specifies the FormData Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Specifies the Measure filter condition
        /// </summary>
        public MeasureCondition MeasureFilterInfo { get; set; }

        /// <summary>
        /// Specifies the dimension filter condition
        /// </summary>
        public  DimensionInitialFilterInfo DimentionFilterInfo { get; set; }

        /// <summary>
        /// Specifies the date filter condition
        /// </summary>
        public DateCondition DateFilterInfo { get; set; }

        /// <summary>
        /// Specifies the RelativeDateFilter
        /// </summary>
        public string RelativeDateFilter { get; set; }

        /// <summary>
        /// Specifies the TopN condition
        /// </summary>
        public bool IsTop { get; set; }

        /// <summary>
        ///  Specifies BeenNull condition
        /// </summary>
        public bool IsNullPresent { get; set; }

        /// <summary>
        ///  Specifies whether the passed schema has empty member
        /// </summary>
        public bool HasEmpty { get; set; }

        /// <summary>
        /// Specifies whether the passed schema has null member
        /// </summary>
        public bool HasNull { get; set; }

        /// <summary>
        /// Specifies the Selected Operator at client side
        /// </summary>
        public OperatorType SelectedOperator;

        /// <summary>
        /// Specifies the Operator string at client side
        /// </summary>
        public string Operator { get; set; }

        /// <summary>
        /// Specifies the selected indexes at client side
        /// </summary>
        public List<int> selectedIndexes = new List<int>();

        /// <summary>
        /// Specifies the selected values at client side
        /// </summary>
        public Values Values = new Values();

        /// <summary>
        ///Specifies the Top N filter information at client side 
        /// </summary>
        public TopNFilteringInfo TopNFilterInfo { get; set; }

        /// <summary>
        /// Specifies the DataSetName
        /// </summary>
        public string TableName { get; set; }
    }
    /// <summary>
    /// Collection of selectedvalues at Initial Filter Information
    /// </summary>
    public partial class Values
    {
        /// <summary>
        /// Specifies SelectedValue-1 of overall filter selection
        /// </summary>
        public string Value1 { get; set; }

        /// <summary>
        /// Specifies SelectedValue-2 of overall filter selection
        /// </summary>
        public string Value2 { get; set; }
    }
}

using System.Collections.Generic;
using System.Web.Script.Serialization;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM
{
    /// <summary>
    /// InitialDateFilter class.
    /// </summary>
	public class InitialDateFilter
    {
        /// <summary>
        /// get and set DateFilterCondition.
        /// </summary>
        public DateFilterCondition DateFilterCondition { get; set; }

        /// <summary>
        /// get and set DateFilterList.
        /// </summary>
        public List<string> DateFilterList { get; set; }

        /// <summary>
        /// get and set DisplayDateFilterList.
        /// </summary>
        public List<string> DisplayDateFilterList { get; set; }

        /// <summary>
        /// get and set DateFilterType.
        /// </summary>
        public InitialDateFilterType DateFilterType { get; set; }

        /// <summary>
        /// get and set DateFormat.
        /// </summary>
        public DateTimeFormat DateFormat { get; set; }
    }

    /// <summary>
    /// InitialDimensionFilter class.
    /// </summary>
    public class InitialDimensionFilter
    {
        /// <summary>
        /// get and set DimesnionFilterCondition.
        /// </summary>
        public DimesnionFilterCondition DimesnionFilterCondition { get; set; }

        /// <summary>
        /// get and set Text.
        /// </summary>
        public List<string> Text { get; set; }
    }

    /// <summary>
    /// InitialMeasureFilter class.
    /// </summary>
    public class InitialMeasureFilter
    {
        /// <summary>
        /// get and set MeasureFilterCondition.
        /// </summary>
        public MeasureFilterCondition MeasureFilterCondition { get; set; }

        /// <summary>
        /// get and set Values.
        /// </summary>
        public List<double> Values { get; set; }
    }

    /// <summary>
    /// SelectedFilterValue class.
    /// </summary>
    public class SelectedFilterValue
    {
        /// <summary>
        /// get and set UniqueColumnName.
        /// </summary>
        public string UniqueColumnName { get; set; }

        /// <summary>
        /// get and set ReportName.
        /// </summary>
        public string ReportName { get; set; }

        /// <summary>
        /// get and set IsStdDateTime.
        /// </summary>
        public bool IsStdDateTime { get; set; }

        /// <summary>
        /// get and set InitialDimensionFilter.
        /// </summary>
        public InitialDimensionFilter InitialDimensionFilter { get; set; }

        /// <summary>
        /// get and set InitialDateFilter.
        /// </summary>
        public InitialDateFilter InitialDateFilter { get; set; }

        /// <summary>
        /// get and set InitialMeasureFilter.
        /// </summary>
        public InitialMeasureFilter InitialMeasureFilter { get; set; }
    }
}

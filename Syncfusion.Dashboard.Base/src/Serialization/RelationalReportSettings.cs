using System.Collections.Generic;
using System.Xml.Serialization;
using Syncfusion.Dashboard.Base.Data.Common;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Represents the RelationalReportSettings class
    /// </summary>
    public class RelationalReportSettings
    {
        /// <summary>
        /// Every list property starts empty, so a new instance can be filled without null checks.
        /// The setters accept null and return it as given. XmlSerializer names elements after the
        /// properties, so renaming one stops existing XML from loading into it.
        /// </summary>
        private List<FieldInfo> calculations = new List<FieldInfo>();
        /// <summary>
        /// Gets or sets the Calculations
        /// </summary>
        public List<FieldInfo> Calculations
        {
            get { return calculations; }
            set { calculations = value; }
        }

        private List<FieldInfo> columnElements = new List<FieldInfo>();
        /// <summary>
        /// Gets or sets the ColumnElements
        /// </summary>
        public List<FieldInfo> ColumnElements
        {
            get { return columnElements; }
            set { columnElements = value; }
        }

        /// <summary>
        /// Get or set the DrilledMeasureName
        /// </summary>
        public string DrilledMeasureName { get; set; }

        /// <summary>
        /// Specifies if it is necessary to enable the tree view kind of filter
        /// for the Filterelements.
        /// </summary>
        /// <remarks>
        /// true if to use tree view filter for the dataSource; otherwise false.
        /// </remarks>
        public bool EnableTreeViewFilter { get; set; }

        /// <summary>
        /// EnableTreeViewFilter above is false unless set.
        /// </summary>
        private List<FieldInfo> filterElements = new List<FieldInfo>();
        /// <summary>
        /// Gets or sets the FilterElements
        /// </summary>
        public List<FieldInfo> FilterElements
        {
            get { return filterElements; }
            set { filterElements = value; }
        }

        private List<FieldInfo> kpiElements = new List<FieldInfo>();
        /// <summary>
        /// Gets or sets the KpiElements
        /// </summary>
        public List<FieldInfo> KpiElements
        {
            get { return kpiElements; }
            set { kpiElements = value; }
        }

        /// <summary>
        /// Added for Custom Cards
        /// </summary>
        private List<CustomElements> customWidgetElements = new List<CustomElements>();
        /// <summary>
        /// Added for Custom Cards to hold Element details.
        /// </summary>
        public List<CustomElements> CustomWidgetElements
        {
            get { return customWidgetElements; }
            set { customWidgetElements = value; }
        }

        /// <summary>
        /// Listeners holds plain strings, and nothing in this class checks them.
        /// </summary>
        private List<string> listeners = new List<string>();
        public List<string> Listeners
        {
            get
            {
                return listeners;
            }

            set
            {
                listeners = value;
            }
        }

        /// <summary>
        /// Get or set the Measure Filters.
        /// </summary>
        private List<RangeSettings> measureFilterForControl = new List<RangeSettings>();
        /// <summary>
        /// Holds RangeSettings, unlike the FieldInfo lists around it.
        /// </summary>
        public List<RangeSettings> MeasureFilterForControl
        {
            get
            {
                return measureFilterForControl;
            }

            set
            {
                measureFilterForControl = value;
            }
        }

        /// <summary>
        /// Gets or sets number of fields in each row
        /// </summary>
        /// <remarks>
        /// int parameter to mention the grid column count.
        /// </remarks>
        public int ReportColumnCount { get; set; }

        /// <summary>
        /// Get or sets the ReportName
        /// </summary>
        [XmlAttribute]
        public string ReportName { get; set; }

        /// <summary>
        /// Get or sets the IsRawData.
        /// </summary>
        [XmlAttribute]
        public bool IsRawData { get; set; }

        /// <summary>
        /// ReportName and IsRawData above carry XmlAttribute, so they are written as attributes of
        /// this element rather than as child elements. ReportColumnCount is 0 until set.
        /// </summary>
        private List<FieldInfo> rowElements = new List<FieldInfo>();
        /// <summary>
        /// Gets or sets the RowElements
        /// </summary>
        public List<FieldInfo> RowElements
        {
            get { return rowElements; }
            set { rowElements = value; }
        }

        /// <summary>
        /// Get or sets the ShowOthersGroup value
        /// </summary>
        public bool ShowOthersGroup { get; set; }

        /// <summary>
        /// Gets or sets sorting order
        /// </summary>
        /// <remarks>
        /// Ascending or Descending
        /// </remarks>
        public string SortingOrder { get; set; }

        /// <summary>
        /// Gets or sets the DatasourceName
        /// </summary>
        public string DatasourceName { get; set; }

        /// <summary>
        /// SortingOrder above is free text, and nothing here limits it to Ascending or Descending.
        /// TopNFilterElements starts empty like the other lists.
        /// </summary>
        private List<FieldInfo> topNFilterElements = new List<FieldInfo>();

        public List<FieldInfo> TopNFilterElements
        {
            get
            {
                return topNFilterElements;
            }

            set
            {
                topNFilterElements = value;
            }
        }
    }


}

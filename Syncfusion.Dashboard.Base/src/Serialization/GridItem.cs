using Syncfusion.Dashboard.Base.Serialization.Widgets.Grid;
using System.Collections.Generic;
namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Grid widget. Properties is null until assigned.
    /// </summary>
    public class GridItem : DashboardItem
    {
        #region public Properties

        /// <summary>
        /// Gets or sets the Grid Properties for the Grid Widget
        /// </summary>
        public GridItemSettings Properties { get; set; }

        #endregion
    }

    /// <summary>
    /// The collections and HeaderSettings start non-null, but their setters accept null, so an
    /// assignment can still leave them null.
    /// </summary>
    public class GridItemSettings
    {
        private string sortType;
        
        /// <summary>
        /// These lists start empty, so items can be added to a new instance without creating the
        /// lists first.
        /// </summary>
        private List<string> conditionalFormatKeys = new List<string>();
        private List<ConditionalFormatSettings> conditionalFormatValues = new List<ConditionalFormatSettings>();
        private List<ColumnDisplayName> displayNames = new List<ColumnDisplayName>();
        private List<SelectedRow> selectedRows = new List<SelectedRow>();
        private HeaderSettings headerSettings = new HeaderSettings();
        private List<ColumnAlignment> columnAlignment = new List<ColumnAlignment>();
        /// <summary>
        /// Constructor of GridItemSettings Class
        /// </summary>
        
        public GridItemSettings()
        {
            // Grid lines default to shown. XmlSerializer runs this constructor before reading, so
            // layouts that omit these elements keep true.
            ShowHorizontalLine = true;
            ShowVerticalLine = true;
        }

        #region public properties

        /// <summary>
        /// Gets or sets whether filtering is allowed
        /// </summary>
        public bool AllowFiltering { get; set; }

        /// <summary>
        /// Gets or sets whether paging is allowed
        /// </summary>
        public bool AllowPaging { get; set; }

        /// <summary>
        /// Gets or sets whether selection is allowed
        /// </summary>
        public bool AllowMultipleSelection { get; set; }

        /// <summary>
        /// Gets or sets whether sorting is allowed
        /// </summary>
        public bool AllowSorting { get; set; }

        /// <summary>
        /// Gets or sets the conditional format keys
        /// </summary>
        public List<string> ConditionalFormatKeys
        {
            get { return conditionalFormatKeys; }
            set { conditionalFormatKeys = value; }
        }

        /// <summary>
        /// Gets or sets the conditional format values
        /// </summary>
        public List<ConditionalFormatSettings> ConditionalFormatValues
        {
            get { return conditionalFormatValues; }
            set { conditionalFormatValues = value; }
        }

        /// <summary>
        /// Gets/sets the value of the display names
        /// </summary>
        public List<ColumnDisplayName> DisplayNames
        {
            get { return displayNames; }
            set { displayNames = value; }
        }

        /// <summary>
        /// Gets or sets whether treeview based filtering is enabled
        /// </summary>
        public bool EnableTreeViewFilter { get; set; }

        /// <summary>
        /// Gets or sets the visual height
        /// </summary>
        public double Height { get; set; }

        /// <summary>
        /// Gets the value of whether to fit to width
        /// </summary>
        public bool IsFitToWidth { get; set; }

        /// <summary>
        /// Gets or sets the value of the measure name
        /// </summary>
        public HeaderAliasPair MeasureName { get; set; }

        /// <summary>
        /// Gets or sets the selected rows
        /// </summary>
        public List<SelectedRow> SelectedRows
        {
            get { return selectedRows; }
            set { selectedRows = value; }
        }

        /// <summary>
        /// Gets or sets the value of whether to show horizontal line
        /// </summary>
        public bool ShowHorizontalLine { get; set; }

        /// <summary>
        /// Gets or sets the value of whether to show vertical line
        /// </summary>
        public bool ShowVerticalLine { get; set; }

        /// <summary>
        /// Gets or sets the value of the sort type
        /// </summary>
        public string SortType
        {
            get
            {
                return sortType;
            }
            set
            {
                sortType = value;
                // The short legacy values "Asc" and "Desc" are expanded to "Ascending" and
                // "Descending". Any other value, including null, is stored unchanged.
                switch (sortType)
                {
                    case "Asc":
                        {
                            sortType = "Ascending";
                            break;
                        }
                    case "Desc":
                        {
                            sortType = "Descending";
                            break;

                        }
                }
            }
        }

        /// <summary>
        /// Gets or sets the settings of the header
        /// </summary>
        public HeaderSettings HeaderSettings
        {
            get { return headerSettings; }
            set { headerSettings = value; }
        }

        /// <summary>
        /// Gets or sets the visual witdh
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// Gets or sets the alignment of the grid column
        /// </summary>
        public List<ColumnAlignment> ColumnAlignments
        {
            get { return columnAlignment; }
            set { columnAlignment = value; }
        }
        #endregion
    }
}

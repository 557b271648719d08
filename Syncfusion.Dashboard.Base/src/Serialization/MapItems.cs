using System.Collections.Generic;
using System.Xml.Serialization;

namespace Syncfusion.Dashboard.Base.Serialization
{
#region BubbleMap
    /// <summary>
    /// Class that defines the properties of BubbleMapItem
    /// </summary>
    public class BubbleMapItem : DashboardItem
    {
        /// <summary>
        /// Gets or sets value indicating that bubble map item is used in package view or not
        /// </summary>
        public bool IsInPackage { get; set; }

        /// <summary>
        /// Gets or sets the values to be serialized.
        /// </summary>
        public BubbleMapItemSettings Properties { get; set; }
    }

    /// <summary>
    /// Class that holds the properties values of BubbleItem
    /// </summary>
    public class BubbleMapItemSettings : MapItemSettings
    {
        /// <summary>
        /// Gets or sets value indicating the color value for bubble
        /// </summary>
        public string BubbleColor { get; set; }
    }
#endregion

#region ChoroplethMap

    /// <summary>
    /// Class that defines the properties of ChoroplethMapItem
    /// </summary>
    public class ChoroplethMapItem : DashboardItem
    {
        /// <summary>
        /// Gets or sets value indicating whether the Choropleth is used in package or not
        /// </summary>
        public bool IsInPackage { get; set; }

        /// <summary>
        /// Gets or sets the properties values of choropleth item to be serialized
        /// </summary>
        public ChoroplethMapItemSettings Properties { get; set; }
    }

    /// <summary>
    /// Class that contains the properties of choropleth map
    /// </summary>
    public class ChoroplethMapItemSettings : MapItemSettings
    {
        /// <summary>
        /// Both range lists start empty rather than null, so code can add to them right after
        /// construction.
        /// </summary>
        private List<string> customRangeColors = new List<string>();
        /// <summary>
        /// XmlSerializer appends loaded items to the list the getter returns, so this starting list
        /// is filled in place on load.
        /// </summary>
        private List<double> customRanges = new List<double>();

        /// <summary>
        /// Gets or sets the color scale values of index field in choropleth
        /// </summary>
        public string ColorScale { get; set; }

        /// <summary>
        /// Gets or sets the custom color range values
        /// </summary>
        public List<string> CustomRangeColors
        {
            get
            {
                return this.customRangeColors;
            }

            set
            {
                this.customRangeColors = value;
            }
        }

        /// <summary>
        /// Gets or sets the custom range values
        /// </summary>
        public List<double> CustomRanges
        {
            get
            {
                return this.customRanges;
            }

            set
            {
                this.customRanges = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicating whether to Enable treeview filtering or not
        /// </summary>
        public bool EnableTreeViewFilter { get; set; }

        /// <summary>
        /// Gets or sets value indicating whether it is palette color
        /// </summary>
        public bool? IsPaletteColor { get; set; }

        /// <summary>
        /// Gets or sets value indicating the maximum color
        /// </summary>
        public string MaxColor { get; set; }

        /// <summary>
        /// Gets or sets value indicating that mid color
        /// </summary>
        public string MidColor { get; set; }

        /// <summary>
        /// Gets or sets value indicating the minimum color
        /// </summary>
        public string MinColor { get; set; }
    }
#endregion    

    /// <summary>
    /// Class that contains the properties of common map
    /// </summary>
    public class MapItemSettings
    {
        /// <summary>
        /// Readonly and get-only: XmlSerializer can still fill this list on load, because it adds
        /// to the list the getter returns instead of replacing it.
        /// </summary>
        private readonly List<SelectedFilterValue> selectedFilterValues = new List<SelectedFilterValue>();
        /// <summary>
        /// Starts empty, but the setter accepts null, so callers cannot assume SelectedValues is
        /// never null.
        /// </summary>
        private List<SelectedRowValue> selectedValues = new List<SelectedRowValue>();

        /// <summary>
        /// Gets or sets boolean value indicating whether to dock the legend or not.
        /// </summary>
        public bool DockOnMap { get; set; }

        /// <summary>
        /// Gets or sets boolean value indicating whether to show the legend bar or not.
        /// </summary>
        public bool EnableLegend { get; set; }

        /// <summary>
        /// Gets or sets the field used as index value
        /// </summary>
        public string Field { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the selected shape is custom shape or not
        /// </summary>
        public bool IsCustomShape { get; set; }

        /// <summary>
        /// Gets or sets value indicating the label position
        /// </summary>
        public string LabelPosition { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating The legend mode.
        /// </summary>
        public string LegendMode { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating The legend position.
        /// </summary>
        public string LegendPosition { get; set; }

        /// <summary>
        /// Gets or sets value indicating the map item path
        /// </summary>
        public string MapItemPath { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the navigator control is visible or not.
        /// </summary>
        public bool NavigatorEnabled { get; set; }

        /// <summary>
        /// Gets or sets value indicating the orientation
        /// </summary>
        public string Orientation { get; set; }

        /// <summary>
        /// Gets the selected filter values
        /// </summary>
        public List<SelectedFilterValue> SelectedFilterValues
        {
            // There is no setter, so the list cannot be swapped out; callers clear it or add to it
            // instead.
            get
            {
                return this.selectedFilterValues;
            }
        }

        /// <summary>
        /// Gets or sets the values selected
        /// </summary>
        public List<SelectedRowValue> SelectedValues
        {
            get
            {
                return this.selectedValues;
            }

            // Stores the given reference as is, null included; no copy is made.
            set
            {
                this.selectedValues = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicating the type of selection
        /// </summary>
        public string SelectionMode { get; set; }

        /// <summary>
        /// Gets or sets value indicating the selected shape type
        /// </summary>
        public string Shape { get; set; }

        /// <summary>
        /// Gets or sets value indicating that the Shape FillColor
        /// </summary>
        public string ShapeFillColor { get; set; }

        /// <summary>
        /// Gets or sets indicating that the Shape FillStroke
        /// </summary>
        public string ShapeFillStroke { get; set; }

        /// <summary>
        /// Gets or sets value indicating the selected shape path
        /// </summary>
        public string ShapePath { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to show the legend or not
        /// </summary>
        public bool ShowLegend { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to show the souce items or not
        /// </summary>
        public bool ShowMapItems { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to show the tool tip or not
        /// </summary>
        public bool ShowToolTip { get; set; }
    }
}

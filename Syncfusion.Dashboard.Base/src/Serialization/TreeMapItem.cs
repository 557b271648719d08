using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Syncfusion.Dashboard.Base.Serialization
{
#region TreeMap
   
    /// <summary>
    /// Class that defines the TreeMapItem
    /// </summary>
    public class TreeMapItem : DashboardItem
    {
        /// <summary>
        /// Gets or sets the properties values of tree map to be serialized
        /// </summary>
        public TreeMapItemSettings Properties { get; set; }
    }

    /// <summary>
    /// Class that holds the properties of tree map item
    /// </summary>
    public class TreeMapItemSettings
    {
        /// <summary>
        /// Starts empty, but the setter accepts null.
        /// </summary>
        private List<TreeMapSelectedRow> selectedValues = new List<TreeMapSelectedRow>();

        /// <summary>
        /// Backing field for EnableDrillDown, which is read from XML and never written;
        /// AllowDrilldown holds the saved value.
        /// </summary>
        private bool enableDrillDown;

        /// <summary>
        /// Gets or sets value indicating whether the drilldown should be enabled or not
        /// </summary>
        public bool AllowDrilldown { get; set; }

        /// <summary>
        /// Gets or sets value indicating whether to enable  drill down or not
        /// </summary>
        public bool EnableDrillDown
        {
            get
            {
                return this.enableDrillDown;
            }

            set
            {
                this.enableDrillDown = value;

                // Only true is copied, so a false EnableDrillDown never turns off an
                // AllowDrilldown that is already true.
                if (this.enableDrillDown)
                {
                    this.AllowDrilldown = this.enableDrillDown;
                }
            }
        }

        /// <summary>
        /// Gets or sets boolean value indicating whether to Enable Treeview filter or not.
        /// </summary>
        public bool EnableTreeViewFilter { get; set; }
        
        /// <summary>
        /// Gets or sets value indicating that the given range is custom
        /// </summary>
        public bool IsCustomRange { get; set; }

        /// <summary>
        /// Gets or sets value indicating the label position
        /// </summary>
        public string LabelPosition { get; set; }

        /// <summary>
        /// Gets or sets value indicating the legend position
        /// </summary>
        public string LegendPosition { get; set; }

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

        /// <summary>
        /// Gets or sets value indicating the saturated color
        /// </summary>
        public string SaturatedColor { get; set; }

        /// <summary>
        /// Gets or sets the values selected
        /// </summary>
        public List<TreeMapSelectedRow> SelectedValues
        {
            get
            {
                return this.selectedValues;
            }

            set
            {
                this.selectedValues = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicating whether to show the legend
        /// </summary>
        public bool ShowLegend { get; set; }

        /// <summary>
        /// Check weather to serialize EnableDrillDown property
        /// </summary>
        /// <returns>True if the property is serialized. Otherwise, false.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeEnableDrillDown()
        {
            // Always false, so EnableDrillDown is never written and files carry AllowDrilldown
            // only.
            return false;
        }
    }

    /// <summary>
    /// Class that defines selected rows in treemap
    /// </summary>
    public class TreeMapSelectedRow
    {
        /// <summary>
        /// Starts empty so a selected row with no values still has a list.
        /// </summary>
        private List<SelectedRowValue> rowValue = new List<SelectedRowValue>();

        /// <summary>
        /// Gets or sets the value selected in treemap
        /// </summary>
        public List<SelectedRowValue> RowValue
        {
            get
            {
                return this.rowValue;
            }

            set
            {
                this.rowValue = value;
            }
        }
    }
#endregion
}

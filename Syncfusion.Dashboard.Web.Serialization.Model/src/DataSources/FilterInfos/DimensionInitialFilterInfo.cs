using System.Collections.Generic;
namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos
{
    /// <summary>
    /// Specifies Dimension Initial Filter Information
    /// </summary>
    public partial class DimensionInitialFilterInfo
    {
        /// <summary>
        /// Specifies the filter condition at dimension membership control
        /// </summary>
        public string Conditions { get; set; }

        /// <summary>
        /// Specifies whether clients filter values contains any boolean values
        /// </summary>
        public bool IsBoolean { get; set; }

        /// <summary>
        /// Specifies whether to clear all selection  
        /// </summary>
        public bool ClearAllSelection { get; set; }

        /// <summary>
        /// Specifies whether deselect all checkbox is selected on client side.
        /// </summary>
        public bool IsDeSelectedAll { get; set; }

        /// <summary>
        /// Starts as an empty list so readers need no null check, though the setter accepts null.
        /// </summary>
        private List<string> selectedBoolValues = new List<string>();
        /// <summary>
        /// Specifies whether SelectedValues contains any boolean values 
        /// </summary>
        public List<string> SelectedBoolValues
        {
            get
            {
                // Returns the live list, so callers that add to it change this object.
                return selectedBoolValues;
            }
            set
            {
                selectedBoolValues = value;
            }
        }

        /// <summary>
        /// Selected index in dimension membership control
        /// </summary>
        public int SelectedIndex { get; set; }

        /// <summary>
        /// Starts as an empty list; deserializing can replace it through the setter, null included.
        /// </summary>
        private List<string> text = new List<string>();
        /// <summary>
        /// Specifies Selected text value at client side  
        /// </summary>
        public List<string> Text
        {
            get
            {
                return text;
            }
            set
            {
                // null is stored as given; readers must then guard against a null Text.
                text = value;
            }
        }

        /// <summary>
        ///  Specifies Inclusive filtering has been applied on the dashboard item.
        /// </summary>
        public bool IsInclude { get; set; }

        /// <summary>
        /// Specifies whether the clients has selected all checkbox in the dimension membership control .So that  all the filter values must be taken into consider.
        /// </summary>
        public bool IsSelectedAll { get; set; }

        /// <summary>
        /// This property specifies the selected value in the dimension membership from ClientSide. 
        /// </summary>
        public string Value { get; set; }
    }
}

using Syncfusion.Dashboard.Base.Serialization;
using System.Collections.Generic;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Represents the checkbox item.
    /// </summary>
    public class CheckBoxItem : DashboardItem
    {
        /// <summary>
        /// Gets or sets the properties.
        /// </summary>
        /// <value>
        /// The properties.
        /// </value>
        public CheckBoxSettings Properties { get; set; }
    }

    /// <summary>
    /// Represents the Checkbox Settings of checkbox Item.
    /// </summary>
    public class CheckBoxSettings
    {
        /// <summary>
        /// Starts empty, so a new CheckBoxSettings always has a list to add to. The setter replaces
        /// the list outright and accepts null.
        /// </summary>
        private List<SelectedRowValue> selectedValues = new List<SelectedRowValue>();

        /// <summary>
        /// Gets or sets the selected values.
        /// </summary>
        /// <value>
        /// The selected values.
        /// </value>
        public List<SelectedRowValue> SelectedValues
        {
            get { return selectedValues; }
            set { selectedValues = value; }
        } 
        
        /// <summary>
        /// Gets or sets a value indicating whether [show as radio button].
        /// </summary>
        /// <value>
        /// <c>true</c> if [show as radio button]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowAsRadioButton { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show select all].
        /// </summary>
        /// <value>
        /// <c>true</c> if [show select all]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowSelectAll { get; set; }
    }
}

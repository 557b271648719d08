using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Syncfusion.Dashboard.Base.Filter;
using Newtonsoft.Json;

namespace Syncfusion.Dashboard.Base.Serialization.Widgets.ComboBox
{
    /// <summary>
    /// Holds the properties of filter combo box.
    /// </summary>
    public class FilterPanelComboBox : FilterItem
    {
        /// <summary>
        /// Property holds the child combobox list.
        /// </summary>
        private List<string> childList = new List<string>();

        /// <summary>
        /// Get set to check whether multiselection is enabled or not.
        /// </summary>
        private bool enableMultiSelection;

        /// <summary>
        /// Gets or sets Child List for Combo Box.
        /// </summary>
        public List<string> ChildList
        {
            get
            {
                return this.childList;
            }

            set
            {
                this.childList = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether, Multiselection is enabled or not.
        /// </summary>
        public bool EnableMultipleSelection { get; set; }

        /// <summary>
        /// Gets or sets the values to show or hide the Multi selection option of the Filter.
        /// </summary>
        public bool EnableMultiSelection
        {
            get
            {
                return this.enableMultiSelection;
            }

            // XmlSerializer calls this setter for the older EnableMultiSelection element and
            // carries the value into EnableMultipleSelection.
            set
            {
                this.enableMultiSelection = value;

                // Only true is copied, so false never clears a multiple selection that was already
                // set.
                if (this.enableMultiSelection)
                {
                    this.EnableMultipleSelection = this.enableMultiSelection;
                }
            }
        }

        /// <summary>
        /// Gets or sets the values selected in combobox items
        /// </summary>
        public List<ItemSelection> SelectedValues { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to show header text or not.
        /// </summary>
        public bool ShowHeader { get; set; }

        /// <summary>
        /// Check weather to serialize EnableMultiSelection property
        /// </summary>
        /// <returns>True if the property is serialized. Otherwise, false.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeEnableMultiSelection()
        {
            // Always false, so EnableMultiSelection is never written; saved files use
            // EnableMultipleSelection only.
            return false;
        }
    }
}

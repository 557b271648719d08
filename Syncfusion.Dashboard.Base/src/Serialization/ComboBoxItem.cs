using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Serialization;
using System.Collections.Generic;

namespace Syncfusion.Dashboard.Base.Serialization
{    
    /// <summary>
    /// Represents the dropdown list item.
    /// </summary>
    public class ComboBoxItem : DashboardItem
    {
        /// <summary>
        /// Starts empty, unlike SelectedValues, which stays null until assigned.
        /// </summary>
        private List<string> childList = new List<string>();

        /// <summary>
        /// Gets or sets the child list.
        /// </summary>
        /// <value>
        /// The child list.
        /// </value>
        public List<string> ChildList
        {
            get { return childList; }
            set { childList = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable multiple selection].
        /// </summary>
        /// <value>
        /// <c>true</c> if [enable multiple selection]; otherwise, <c>false</c>.
        /// </value>
        public bool EnableMultipleSelection { get; set; }

        /// <summary>
        /// Backing field for the legacy EnableMultiSelection name. EnableMultipleSelection is the
        /// value that gets saved.
        /// </summary>
        private bool enableMultiSelection;

        /// <summary>
        /// Gets or sets a value indicating whether [enable multiple selection].
        /// </summary>
        /// <value>
        /// <c>true</c> if [enable multiple selection]; otherwise, <c>false</c>.
        /// </value>
        public bool EnableMultiSelection
        {
            get { return enableMultiSelection; }
            set 
            { 
                enableMultiSelection = value;
                // Only true is passed on, so a legacy false leaves EnableMultipleSelection as it
                // is.
                if (enableMultiSelection) 
                {
                    this.EnableMultipleSelection = enableMultiSelection;
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected values.
        /// </summary>
        /// <value>
        /// The selected values.
        /// </value>
        public List<ItemSelection> SelectedValues { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show header].
        /// </summary>
        /// <value>
        /// <c>true</c> if [show header]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowHeader { get; set; }

        /// <summary>
        /// To check serialize of MultipleSelection
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [should serialize multiple selection]; otherwise, <c>false</c>.
        /// </returns>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public bool ShouldSerializeEnableMultiSelection()
        {
            // Newtonsoft.Json skips properties whose ShouldSerialize method returns false. The
            // legacy name is read but never written.
            return false;
        }
    }
}

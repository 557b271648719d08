using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Class that contains the properties of listbox item
    /// </summary>
    public class ListBoxItemProperties
    {
        /// <summary>
        /// Backing field for EnableMultiSelection, which is read from XML but never saved;
        /// EnableMultipleSelection holds the value that gets written.
        /// </summary>
        private bool enableMultiSelection;

        /// <summary>
        /// Gets or sets the value of Multiselection
        /// </summary>
        public bool EnableMultipleSelection { get; set; }

        /// <summary>
        /// Gets or sets value indicates whether the filter has Multiselection or not
        /// </summary>
        public bool EnableMultiSelection
        {
            get
            {
                return this.enableMultiSelection;
            }

            set
            {
                this.enableMultiSelection = value;

                // Only true is copied, so an old false never clears an EnableMultipleSelection
                // that was already true.
                if (this.enableMultiSelection)
                {
                    this.EnableMultipleSelection = this.enableMultiSelection;
                }
            }
        }

        /// <summary>
        /// Gets or sets the values selected in list box
        /// </summary>
        public List<ItemSelection> SelectedValues { get; set; }

        /// <summary>
        /// Check weather to serialize EnableMultiSelection property
        /// </summary>
        /// <returns>True if the property is serialized. Otherwise, false.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeEnableMultiSelection()
        {
            // Always false, so EnableMultiSelection is never written and files round-trip through
            // EnableMultipleSelection alone.
            return false;
        }
    }
}

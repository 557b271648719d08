using System.Xml.Serialization;

namespace Syncfusion.Dashboard.Base.Serialization.Widgets.ComboBox
{
    /// <summary>
    /// Holds the properties of filter checkbox control.
    /// </summary>
    public class FilterPanelCheckBox : FilterItem
    {
        /// <summary>
        /// Gets or sets the properties of filter CheckBox.
        /// </summary>
        public CheckBoxSettings Properties { get; set; }
    }
}

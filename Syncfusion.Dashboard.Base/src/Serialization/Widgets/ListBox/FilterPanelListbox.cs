using System.Xml.Serialization;
using Syncfusion.Dashboard.Base.Filter;

namespace Syncfusion.Dashboard.Base.Serialization.Widgets.ListBox
{
    /// <summary>
    /// Holds the properties of filter list box.
    /// </summary>
    public class FilterPanelListbox : FilterItem
    {
        /// <summary>
        /// Gets or sets the properties of ListBox
        /// </summary>
        public ListBoxItemProperties Properties { get; set; }
    }
}

using System.Xml.Serialization;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Class that defines the properties of ListBoxItem
    /// </summary>
    public class ListBoxItem : DashboardItem
    {
        /// <summary>
        /// Gets or sets the properties values to be henerated for xml.
        /// </summary>
        public ListBoxItemProperties Properties { get; set; }
    }
}

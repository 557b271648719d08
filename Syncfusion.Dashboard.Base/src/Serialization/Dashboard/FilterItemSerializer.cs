using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Syncfusion.Dashboard.Base.Serialization.Dashboard
{
    /// <summary>
    /// Class that defines the FilterItem
    /// </summary>
    public class FilterItemSerializer : DashboardItem
    {
        /// <summary>
        /// Gets or sets VisibleItemCount.
        /// </summary>
        public int VisibleItemCount { get; set; }
    }
}

using System.Xml.Serialization;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Class that defines the properties of RTEItem
    /// </summary>
    public class RTEItem : DashboardItem
    {
        /// <summary>
        /// Gets or sets the RTE HTML Data
        /// </summary>
        public string Data { get; set; }

        /// <summary>
        /// Gets or sets value indicating the vertical position of RTE content in serialization
        /// </summary>
        public string VerticalPositioning { get; set; }
    }
}

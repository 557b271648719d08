using System.Xml.Serialization;
using Syncfusion.Dashboard.Base.Serialization;
using Newtonsoft.Json;

namespace Syncfusion.Dashboard.Base.Serialization.Widgets.Grid
{
    /// <summary>
    /// Class that holds the header settings of gridcontrol
    /// </summary>
    public class HeaderSettings
    {
        /// <summary>
        /// Gets or sets value indicating forground
        /// </summary>
        public string Foreground { get; set; }

        /// <summary>
        /// Gets or sets background
        /// </summary>
        public string Background { get; set; }
    }
}

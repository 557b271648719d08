using System.Collections.Generic;

namespace Syncfusion.Dashboard.Core.AutoRefreshConfiguration
{
    /// <summary>
    /// Class for AutoRefresh Setting
    /// </summary>
    public class AutoRefreshSetting
    {
        /// <summary>
        /// Gets or sets widgetCollection
        /// </summary>
        public List<AutoRefreshWidget> widgetCollection { get; set; }

        /// <summary>
        /// Gets or sets enableClientCaching
        /// </summary>
        public bool enableClientCaching { get; set; }

        /// <summary>
        /// Gets or sets enableAutoRefresh
        /// </summary>
        public bool enableAutoRefresh { get; set; }

        /// <summary>
        /// Gets or sets isRefreshWidget
        /// </summary>
        public bool isRefreshWidget { get; set; }

        /// <summary>
        /// Gets or sets isRefreshRowCount
        /// </summary>
        public bool isRefreshRowCount { get; set; }

        /// <summary>
        /// Gets or sets interval
        /// </summary>
        public string interval { get; set; }
    }

    /// <summary>
    /// Class for AutoRefresh Widget 
    /// </summary>
    public class AutoRefreshWidget
    {
        /// <summary>
        /// Gets or sets widgetID
        /// </summary>
        public string widgetID { get; set; }

        /// <summary>
        /// Display name of the widget to refresh.
        /// </summary>
        public string widgetName { get; set; }
    }
}

using System.Collections.Generic;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common
{
    /// <summary>
    /// Specifies AutoRefreshSetting in due course of refreshing the widget
    /// </summary>
    public partial class AutoRefreshSetting
    {
        /// <summary>
        /// Represents widget collection 
        /// </summary>
        public List<AutoRefreshWidget> widgetCollection { get; set; }

        /// <summary>
        /// Specifies Whether to enable client caching.
        /// </summary>
        public bool enableClientCaching { get; set; }

        /// <summary>
        /// Specifies Whether to enable AutoRefresh.
        /// </summary>
        public bool enableAutoRefresh { get; set; }

        /// <summary>
        /// Specifies  Whether to refresh widget.
        /// </summary>
        public bool isRefreshWidget { get; set; }

        /// <summary>
        /// Specifies whether to refresh row count 
        /// </summary>
        public bool isRefreshRowCount { get; set; }

        /// <summary>
        /// Specifies the time interval to refresh widget.
        /// </summary>
        public string interval { get; set; }
    }

    /// <summary>
    /// Specifies a widget to be refreshed automatically
    /// </summary>
    public partial class AutoRefreshWidget
    {
        /// <summary>
        /// The camel-case names are kept so the serialized keys match these property names exactly.
        /// </summary>
        public string widgetID { get; set; }
        /// <summary>
        /// Display name of the widget that auto refresh targets.
        /// </summary>
        public string widgetName { get; set; }
    }
}

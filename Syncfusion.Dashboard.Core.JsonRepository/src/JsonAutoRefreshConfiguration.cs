/*
 * Holds auto-refresh settings: an on/off switch, an interval, the widgets involved and three
 * further flags.
 */
namespace Syncfusion.Dashboard.Core.JsonRepository
{
    using Newtonsoft.Json;
    using Syncfusion.Dashboard.Core;
    using Syncfusion.Dashboard.Core.AutoRefreshConfiguration;
    using System.Collections.Generic;

    [JsonObject]
    public sealed class JsonAutoRefreshConfiguration
    {
        /// <summary>
        /// Bare JsonProperty attributes use the C# property names as keys, so with default settings
        /// renaming any property here changes the stored format.
        /// </summary>
        [JsonProperty]
        public bool IsRefresh { get; set; }

        /// <summary>
        /// Interval is a plain string, so its unit and format are not checked here.
        /// </summary>
        [JsonProperty]
        public string Interval { get; set; }

        [JsonProperty]
        public List<AutoRefreshWidget> Widgets { get; set; }

        [JsonProperty]
        public bool ClientCaching { get; set; }

        [JsonProperty]
        public bool RefreshWidget { get; set; }

        [JsonProperty]
        public bool RefreshRowCount { get; set; }
    }
}

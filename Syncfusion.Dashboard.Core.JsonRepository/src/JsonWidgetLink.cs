using System.Collections.ObjectModel;
using Newtonsoft.Json;
using Syncfusion.Dashboard.Core.Widget;

namespace Syncfusion.Dashboard.Core.JsonRepository
{

    /// <summary>
    /// Base class for json representation of <see cref="WidgetLink"/>
    /// </summary>
    [JsonObject]
    public abstract class JsonWidgetLink
    {
    }

    /// <summary>
    /// Represents a json representation of <see cref="WidgetDashboardLink"/>
    /// </summary>
    [JsonObject]
    public class JsonWidgetDashboardLink : JsonWidgetLink
    {
        #region "Public properties"

        /// <summary>
        /// Gets or sets the dashboard target.
        /// </summary>
        /// <value>The dashboard target.</value>
        [JsonProperty("dashboardTarget")]
        public string DashboardTarget { get; set; }

        /// <summary>
        /// Gets or sets the dashboard tab.
        /// </summary>
        /// <value>The dashboard tab.</value>
        [JsonProperty("dashboardTab")]
        public string DashboardTab { get; set; }

        #endregion
    }

    /// <summary>
    /// Represents a json representation of <see cref="WidgetInternalLink"/>
    /// </summary>
    [JsonObject]
    public class JsonWidgetInternalLink : JsonWidgetLink
    {
        #region "Public methods"

        /// <summary>
        /// Gets or sets the tab target.
        /// </summary>
        /// <value>The tab target.</value>
        [JsonProperty("tabTarget")]
        public string TabTarget
        {
            // The subclasses of the abstract JsonWidgetLink share no keys. Only a $type entry
            // tells them apart when they are read through a base-typed property.
            get;
            set;
        }

        #endregion
    }
    /// <summary>
    /// Represents a json representation of <see cref="WidgetUrlLink"/>
    /// </summary>
    [JsonObject]
    public class JsonWidgetUrlLink : JsonWidgetLink
    {
        #region "Public methods"

        /// <summary>
        /// Gets or sets the base URL.
        /// </summary>
        /// <value>The base URL.</value>
        [JsonProperty("baseUrl")]
        public string BaseUrl
        {
            // Stored as given, with no URL validation here.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the mode.
        /// </summary>
        /// <value>The mode.</value>
        [JsonProperty("mode")]
        public UrlLinkMode Mode
        {
            // Saved as the enum's number, so UrlLinkMode member order must stay stable.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the append column name.
        /// </summary>
        /// <value>The append column name.</value>
        [JsonProperty("appendColumnName")]
        public ObservableCollection<string> AppendColumnName
        {
            // Null when the key is absent. Otherwise the collection is filled from the JSON array.
            get;
            set;
        }

        #endregion
    }
}

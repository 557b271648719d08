using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using Syncfusion.Dashboard.Base;

namespace Syncfusion.Dashboard.Base.Serialization.DataSources
{
    /// <summary>
    /// Class that holds the dashboard
    /// </summary>
    public class Dashboards
    {
        /// <summary>
        /// Gets or sets the dashboard name
        /// </summary>
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the dashboard ID
        /// </summary>
        [XmlAttribute]
        public Guid ID { get; set; }

        /// <summary>
        /// Gets or sets boolean value indicating whether to automatically refresh the dashboard in client or not.
        /// </summary>
        public bool AutoRefresh { get; set; }

        /// <summary>
        /// Gets or sets Refresh Type for Dashboard task.
        /// </summary>
        public RefreshType RefreshType { get; set; }

        /// <summary>
        /// Gets or sets boolean value indicating whether to trace the refreshed data or not.
        /// </summary>
        public bool TraceData { get; set; }

        /// <summary>
        /// Gets or sets boolean value indicating whether to cache the data on client or not.
        /// </summary>
        public bool ClientCatching { get; set; }

        /// <summary>
        /// Gets or sets the dashboard item names in widget
        /// </summary>
        public ObservableCollection<string> Widgets { get; set; }

        /// <summary>
        /// Gets or sets the timer settings
        /// </summary>
        public List<Timer> TimerSettings { get; set; }
    }
}

namespace Syncfusion.Dashboard.Base.Serialization
{
    using System.Collections.Generic;

    /// <summary>
    /// Defines the <see cref="AutoRefreshSetting" />: the dashboard's auto refresh
    /// </summary>
    public class AutoRefreshSetting
    {
        /// <summary>
        /// Defines widgets
        /// </summary>
        private List<string> widgets = new List<string>();

        /// <summary>
        /// Gets or sets a value indicating whether AutoRefresh
        /// </summary>
        public bool AutoRefresh { get; set; }

        /// <summary>
        /// Gets or sets the Interval in seconds
        /// </summary>
        public int Interval { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsLiveData
        /// </summary>
        public bool IsLiveData { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether only the Widgets are refreshed
        /// </summary>
        public bool IsWidgetSpecific { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether CheckForRowCount
        /// </summary>
        public bool CheckForRowCount { get; set; }

        /// <summary>
        /// Gets or sets the names of the widgets to refresh; starts empty
        /// </summary>
        public List<string> Widgets
        {
            get
            {
                return this.widgets;
            }

            set
            {
                this.widgets = value;
            }
        }
    }
}

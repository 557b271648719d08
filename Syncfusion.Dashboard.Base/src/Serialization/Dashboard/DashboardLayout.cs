using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Syncfusion.Dashboard.Base.Serialization.DataSources;
using Newtonsoft.Json;
namespace Syncfusion.Dashboard.Base.Serialization.Dashboard
{
    /// <summary>
    /// Collection of settings
    /// </summary>
    public class SettingsCollection : List<Settings>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsCollection"/> class.
        /// </summary>
        public SettingsCollection()
        {
        }
    }

    /// <summary>
    /// This class contains the settings of particular dashboard
    /// </summary>
    public class SettingsWithTitle
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsWithTitle"/> class.
        /// </summary>
        public SettingsWithTitle()
        {
            // All three collections start empty, so a file missing any of these elements still
            // loads with usable collections.
            this.TitleDescriptionCollection = new TitleAndDescriptionCollection();
            this.RefreshSettings = new List<Dashboards>();
            this.SettingCollection = new SettingsCollection();
        }

        /// <summary>
        /// Collection version
        /// </summary>
        [XmlAttribute]
        public string Version { get; set; }

        /// <summary>
        /// Culture info
        /// </summary>
        [XmlAttribute]
        public string Culture { get; set; }

        /// <summary>
        /// Gets or sets the titlecollection
        /// </summary>
        public TitleAndDescriptionCollection TitleDescriptionCollection { get; set; }

        /// <summary>
        /// Gets or sets the settings
        /// </summary>
        public SettingsCollection SettingCollection { get; set; }

        /// <summary>
        /// Gets or sets the refresh settings
        /// </summary>
        public List<Dashboards> RefreshSettings { get; set; } 

        /// <summary>
        /// Gets or sets a value indicating whether this is a web designer dashboard or not.
        /// </summary>
        [XmlAttribute]
        public bool IsWebDesignerDashboard { get; set; }
    }

    /// <summary>
    /// Collection of Title and Description
    /// </summary>
    public class TitleAndDescriptionCollection : List<TitleAndDescription>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TitleAndDescriptionCollection"/> class.
        /// </summary>
        public TitleAndDescriptionCollection()
        {
        }
    }

    /// <summary>
    /// This class contains the data for dashboard title and description
    /// </summary>
    public class TitleAndDescription
    {
        /// <summary>
        /// Gets or sets the dashboard name
        /// </summary>
        public string DashboardName { get; set; }

        /// <summary>
        /// Gets or sets the dashboard title
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the dashboard description
        /// </summary>
        public string Description { get; set; }
    }
}

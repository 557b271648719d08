using System;
using System.Collections.Generic;
using Syncfusion.Dashboard.Base;
using System.Xml.Serialization;

namespace Syncfusion.Dashboard.Base.Serialization.Dashboard
{
    /// <summary>
    /// Class that saves the Dashboard Parameters.
    /// </summary>
    public class DashboardParameterSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardParameterSettings"/> class.
        /// </summary>
        public DashboardParameterSettings()
        {
            // Both lists start empty so a settings file with no parameters or no user filters
            // loads as empty lists rather than null.
            this.DashboardParameters = new List<DashboardParameter>();
           DashboardParameterUserFilters = new List<DashboardParameterUserFilter>();
        }

        /// <summary>
        /// Gets or sets parameter version.
        /// </summary>
        [XmlAttribute]
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets Culture options.
        /// </summary>
        [XmlAttribute]
        public string Culture { get; set; }

        /// <summary>
        /// Gets or sets Dashboard parameters collection.
        /// </summary>
        public List<DashboardParameter> DashboardParameters { get; set; }

        /// <summary>
        /// Gets or sets Dashboard parameters suer filters collection.
        /// </summary>
        public List<DashboardParameterUserFilter> DashboardParameterUserFilters { get; set; }
    }
}

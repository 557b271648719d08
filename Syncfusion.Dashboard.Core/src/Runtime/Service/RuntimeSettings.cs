using System;

namespace Syncfusion.Dashboard.Core.Runtime.Service
{
    /// <summary>
    /// Represents the Runtime Settings of a Dashboard, all the details required in Runtime for Dashboard.
    /// </summary>
    public sealed class RuntimeSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RuntimeSettings"/> class.
        /// </summary>
        public RuntimeSettings()
        {
            // The list starts empty rather than null, but the setter can still replace it with
            // null.
            this.DashboardServiceInstances = new System.Collections.Generic.List<Guid>();
        }

        /// <summary>
        /// Gets or sets the service URL.
        /// </summary>
        /// <value>The service URL.</value>
        public string ServiceURL { get; set; }

        /// <summary>
        /// Gets or sets the dashboard service instances.
        /// </summary>
        /// <value>The dashboard service instances.</value>
        public System.Collections.Generic.List<Guid> DashboardServiceInstances { get; set; }
        
        /// <summary>
        /// Gets or sets the process ID.
        /// </summary>
        /// <value>The process ID.</value>
        public int ProcessId { get; set;  }

    }
}

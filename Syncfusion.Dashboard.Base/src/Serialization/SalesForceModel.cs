namespace Syncfusion.Dashboard.Base.Serialization
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Defines the <see cref="SalesForceModel" />
    /// </summary>
    [Serializable]
    public class SalesForceModel
    {
        /// <summary>
        /// Gets or sets the QueryMode
        /// </summary>
        public QueryMode QueryMode { get; set; }

        /// <summary>
        /// Gets or sets the Object
        /// </summary>
        public SalesForceObjects Object { get; set; }

        /// <summary>
        /// Gets or sets the Fields
        /// </summary>
        public List<SalesForceFields> Fields { get; set; }

        /// <summary>
        /// Gets or sets the SoqlQuery
        /// </summary>
        public string SoqlQuery { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IncrementalRefresh
        /// </summary>
        public bool IncrementalRefresh { get; set; }


        /// <summary>
        /// Gets or sets the RefreshInterval
        /// </summary>
        public RefreshInterval RefreshInterval { get; set; }

    }
}

using System;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Query Mode Type For Data Connections
    /// </summary>
    public enum QueryMode
    {
        /// <summary>
        /// Simple is 0, so an unset query mode reads Simple.
        /// </summary>
        Simple,
        Advanced,
        Reports
    }
}

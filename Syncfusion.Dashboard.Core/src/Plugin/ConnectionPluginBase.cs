using Syncfusion.Dashboard.Core.Connection;

namespace Syncfusion.Dashboard.Core.Plugin
{
    ///<summary>
    /// Base class for user defined connection
    ///</summary>
    public abstract class ConnectionPluginBase : PluginBase, IConnectionPlugin
    {
        /// <summary>
        /// The method which needs to be implemented by the user defined connection
        /// </summary>
        /// <param name="dashboard"></param>
        /// <returns></returns>
        public abstract ConnectionBase BuildNewConnection(DashboardContainer dashboard);

        /// <summary>
        /// Identifies whether connection is for database or web.
        /// True - Indicates the connection is for a data base, False - Indicates the connection is for a web
        /// </summary>
        public abstract bool IsRelational
        {
            // Each connection plugin must state whether it targets a database (true) or a web
            // source (false).
            get;
        }
    }
}

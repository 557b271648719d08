using System;
using System.Reflection;

namespace Syncfusion.Dashboard.Core.Plugin
{
    /// <summary>
    /// Base interface implementation for Widget, Connection, ViewProvider and DataProvider
    /// </summary>
    public abstract class PluginBase : IPlugin
    {
        ///<summary>
        ///  Constructor.
        ///</summary>
        protected PluginBase()
        {
            // set version
            Version = GetType().Assembly.GetName().Version.ToString();
        }

        /// <summary>
        /// UID for the plugin
        /// </summary>
        public abstract Guid UID { get; }

        /// <summary>
        /// Name of the plugin
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Author of the plugin
        /// </summary>
        public abstract string Author { get; }

        /// <summary>
        /// Description for plugin
        /// </summary>
        public abstract string Description { get; }

        /// <summary>
        /// Version of the plugin
        /// </summary>
        public string Version { get; protected set; }

        /// <summary>
        /// Get the category name for the plugin.
        /// </summary>
        public abstract string CategoryName { get; }

        ///<summary>
        /// Get the sort index. By default it will return the 0 to indicate order by name.
        ///</summary>
        public virtual int SortIndex
        {
            get
            {
                // Zero means no explicit position, so plugins fall back to ordering by name.
                // Override this to place a plugin elsewhere.
                return 0;
            }
        }

        /// <summary>
        /// Data provider object for the plugin
        /// </summary>
        public abstract object DataProvider { get; }
    }
}

using System;
using Syncfusion.Dashboard.Core.Plugin;

namespace Syncfusion.Dashboard.Core.JsonRepository
{
    /// <summary>
    /// Provides a common method to get JSON provider from a widget plugin and connection plugin
    /// </summary>
    internal static class JsonProviderResolver
    {
        #region "Public methods"

        /// <summary>
        /// Gets the connection plugin json provider.
        /// </summary>
        /// <param name="pluginUID">The plugin uid.</param>
        /// <returns></returns>
        public static IJsonProvider GetConnectionPluginJsonProvider(Guid pluginUID)
        {
            // Null when no plugin has this UID or its DataProvider does not implement
            // IJsonProvider. The explicit IPlugin cast throws if GetPlugin returns a non-null
            // object of another type.
            return ((IPlugin)CoreConfiguration.Instance.ConnectionFactory.GetPlugin(pluginUID))?.DataProvider as IJsonProvider;
        }

        /// <summary>
        /// Gets the widget plugin json provider.
        /// </summary>
        /// <param name="pluginUID">The plugin uid.</param>
        /// <returns></returns>
        public static IJsonProvider GetWidgetPluginJsonProvider(Guid pluginUID)
        {
            // The same lookup, made against the widget factory.
            return ((IPlugin)CoreConfiguration.Instance.WidgetFactory.GetPlugin(pluginUID))?.DataProvider as IJsonProvider;
        }

        #endregion
    }
}

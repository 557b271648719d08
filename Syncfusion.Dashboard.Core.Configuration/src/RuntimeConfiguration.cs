/*
 * Builds a core configuration from a JSON repository plus two plugin resolvers, one finding
 * connection plugins of type T and one finding widget plugins of type U.
 */
using System.IO;
using Syncfusion.Dashboard.Core.JsonRepository;
using Syncfusion.Dashboard.Core.Plugin;

namespace Syncfusion.Dashboard.Core.Configuration
{
	/// <summary>
	/// <see cref="ICoreConfiguration"/> working with plugins detection.
	/// </summary>
	/// <typeparam name="T">Connection plugin type.</typeparam>
	/// <typeparam name="U">Widget plugin type.</typeparam>
	public sealed class RuntimeConfiguration<T, U> : CoreConfiguration
		where T : class, IConnectionPlugin
		where U : class, IWidgetPlugin
	{
		/// <summary>
		/// A null argument falls back to the "Connections" or "Widgets" subfolder of the configured
		/// plugin folder; a relative result is resolved against the application directory.
		/// </summary>
		public RuntimeConfiguration(string connectionsBasePath = null, string widgetsBasePath = null)
							: base(new JsonCoreRepository(), 
									new PluginResolver<T>(connectionsBasePath ?? Path.Combine(ConfigFileResolver.ConfigInfo.PlugInFolderPath, "Connections")), 
									new PluginResolver<U>(widgetsBasePath ?? Path.Combine(ConfigFileResolver.ConfigInfo.PlugInFolderPath, "Widgets")))
		{
		}
	}
}

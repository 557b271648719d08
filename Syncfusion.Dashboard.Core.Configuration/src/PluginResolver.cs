/*
 * Finds and caches plugin implementations of T that are listed in configuration files. On the
 * first call to GetPlugin or GetPlugins, it searches BasePath and up to three nested folder levels
 * for files with the configured name. It splits each line on the configured separator, and a line
 * whose first field equals T's name gives an assembly name in its second field. That assembly and
 * its referenced assemblies are loaded, and each concrete type assignable to T is created through
 * its parameterless constructor. The instances are deduplicated by UID and kept in a dictionary
 * that later calls reuse.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Syncfusion.Dashboard.Core.Configuration.Properties;
using Syncfusion.Dashboard.Core.Plugin;

namespace Syncfusion.Dashboard.Core.Configuration
{
	/// <summary>
	/// Provides plugin resolving using configuration files.
	/// </summary>
	/// <typeparam name="T">Type of plugins to resolve. <see cref="IPlugin"/></typeparam>
	public sealed class PluginResolver<T> : IPluginResolver<T> where T : class, IPlugin
	{
		#region Private readonly fields
		/// <summary>
		/// Depth 0 is BasePath itself, and recursion stops when currentDepth + 1 reaches 4, so
		/// folders at depths 0 to 3 are searched.
		/// </summary>
		private const byte FoldersDepth = 4;
		private readonly string mainAppDirectory;
		#endregion

		#region Private fields
		/// <summary>
		/// Stays null until the first successful load and is keyed by plugin UID.
		/// </summary>
		private IDictionary<Guid, T> plugins;
		#endregion

		#region Private Classes
		/// <summary>
		/// Lets Distinct keep only the first instance per UID, so the later ToDictionary never
		/// meets a duplicate key.
		/// </summary>
		private sealed class PluginEqualityComparer : IEqualityComparer<T>
		{
			private PluginEqualityComparer()
			{
			}

			#region IEqualityComparer<T> Members
			public bool Equals(T x, T y)
			{
				return x.UID.Equals(y.UID);
			}

			public int GetHashCode(T obj)
			{
				return obj.UID.GetHashCode();
			}
			#endregion

			#region Public fields
			public static readonly IEqualityComparer<T> Instance = new PluginEqualityComparer();
			#endregion
		}
		#endregion

		#region Public properties
		public string BasePath
		{
			get;
		}
		#endregion

		#region Constructors
		public PluginResolver(string basePath)
		{
			// The entry assembly can be null, so the executing assembly's location is used
			// instead.
			var executingPath = Assembly.GetEntryAssembly()?.Location ?? Assembly.GetExecutingAssembly().Location ?? string.Empty;
			mainAppDirectory = Path.GetDirectoryName(executingPath);
			// A relative path such as "Widgets" becomes a Widgets folder under the application
			// directory.
			BasePath = Path.IsPathRooted(basePath) ? basePath : Path.Combine(mainAppDirectory, basePath);
		}
		#endregion

		#region IPluginResolver implementation
		public T GetPlugin(Guid uid)
		{
			AssertPluginsLoaded();
			T plugin;
			// Returns null for an unknown UID rather than throwing.
			return plugins.TryGetValue(uid, out plugin) ? plugin : null;
		}

		public IEnumerable<T> GetPlugins()
		{
			AssertPluginsLoaded();
			var pluginList = plugins.Values?.ToList();
			// A SortIndex of 0 counts as int.MaxValue, so indexes 2, 0 and 1 sort as 1, 2, 0;
			// List.Sort is unstable, so equal indexes keep no fixed order.
			pluginList?.Sort(Compare);
			return pluginList;
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Yields matches in this folder first, then walks subfolders depth-first, lazily.
		/// </summary>
		private static IEnumerable<string> GetFiles(string folder, int currentDepth)
		{
			foreach (var file in Directory.EnumerateFiles(folder, Settings.Default.PluginConfigFileName, SearchOption.TopDirectoryOnly))
			{
				yield return file;
			}

			if (currentDepth + 1 < FoldersDepth)
			{
				foreach (var subfolder in Directory.EnumerateDirectories(folder, "*", SearchOption.TopDirectoryOnly))
				{
					foreach (string file in GetFiles(subfolder, currentDepth + 1))
					{
						yield return file;
					}
				}
			}
		}

		private int Compare(IPlugin plugin1, IPlugin plugin2)
		{
			var index1 = plugin1 == null || plugin1.SortIndex == 0 ? int.MaxValue : plugin1.SortIndex;
			var index2 = plugin2 == null || plugin2.SortIndex == 0 ? int.MaxValue : plugin2.SortIndex;

			return index1.CompareTo(index2);
		}

		private void AssertPluginsLoaded()
		{
			if (plugins == null)
			{
				// Nothing is cached when this throws, so a later call tries the whole load again.
				if (!Directory.Exists(BasePath)) throw new DirectoryNotFoundException();

				// The simple type name is compared, without its namespace.
				var searchedTypeName = typeof(T).Name;
				// Shared across the whole load so referenced assemblies are visited once, which
				// also ends recursion on reference cycles.
				var checkedNames = new List<string>();

				plugins = GetFiles(BasePath, 0)
							.SelectMany(configFile => File.ReadAllLines(configFile)
							.Select(l => l.Split(Settings.Default.PluginConfigFileSeparator)), (configFile, metadataLine) => new { configFile, metadataLine })
							.Where(a => a.metadataLine.ElementAtOrDefault(0) == searchedTypeName) // Make sure the line contains searched type implementation
							.Select(a => new { a, assemblyFile = a.metadataLine.ElementAtOrDefault(1) }) // Get assembly file containing the implementation
							.Where(a => !string.IsNullOrWhiteSpace(a.assemblyFile))
							.Select(a => new { a, assembly = LoadAssemblyFromName(a.assemblyFile, checkedNames) })
							.Where(a => a.assembly != null)
							.SelectMany(a => a.assembly.GetTypes(), (a, pluginType) => new { a, pluginType })
							.Where(a => typeof(T).IsAssignableFrom(a.pluginType) && !a.pluginType.IsAbstract)
							.Select(a => new { a, p = Activator.CreateInstance(a.pluginType) as T })
							.Where(a => a.p != null) // Make sure the plugin builds correctly
							.Select(a => a.p)
							.Distinct(PluginEqualityComparer.Instance)
							.ToDictionary(p => p.UID);
			}
		}

		private Assembly LoadAssemblyFromName(string name, IList<string> checkedNames)
		{

			// An assembly already loaded under this simple name is returned as is, and its
			// references are not walked.
			var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == name);

			if (assembly == null)
			{
				// Maybe assembly is located in the root folder
				string assemblyLocation = Path.Combine(mainAppDirectory, string.Format(CultureInfo.InvariantCulture, "{0}.dll", name));

				if (!File.Exists(assemblyLocation))
				{
					// The first match anywhere below BasePath is used; when there is none, the
					// location is null and the File.Exists check below fails.
					assemblyLocation = Directory.EnumerateFiles(BasePath, string.Format(CultureInfo.InvariantCulture, "{0}.dll", name), SearchOption.AllDirectories)
											.FirstOrDefault();
				}

				if (File.Exists(assemblyLocation))
				{
					// A uniquely named domain is created with BasePath as its base and shadow
					// copying on, then unloaded right after the assembly is loaded from its file
					// path.
					var currentDomain = AppDomain.CurrentDomain.SetupInformation;
					currentDomain.ApplicationBase = BasePath;
					currentDomain.ShadowCopyFiles = "true";

					var isolatedAppDomain = AppDomain.CreateDomain("SyncDashboardWebService" + Guid.NewGuid(), null, currentDomain);

					assembly = Assembly.Load(new AssemblyName { CodeBase = assemblyLocation });
					AppDomain.Unload(isolatedAppDomain);
				}

				if (assembly != null)
				{
					// Each name is recorded before the recursive call; the returned assemblies are
					// not used here.
					foreach (var assemblyName in assembly.GetReferencedAssemblies().Where(a => !checkedNames.Contains(a.Name)))
					{
						checkedNames.Add(assemblyName.Name);
						LoadAssemblyFromName(assemblyName.Name, checkedNames);
					}
				}
			}

			// Null when the assembly is neither loaded nor found on disk; the caller filters these
			// out.
			return assembly;
		}
		#endregion
	}
}

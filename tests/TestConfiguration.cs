using System;
using System.Configuration;
using System.Reflection;

// Several test classes replace the process-wide CoreConfiguration.Instance; they run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Under Mono the first System.Web call of any test (HttpUtility) swaps in the web configuration system, which reads
	/// the test host's own config instead of Tests.dll.config; tests that read settings put the client one back first.
	/// </summary>
	internal static class TestConfiguration
	{
		internal static void Restore()
		{
			var change = typeof(ConfigurationManager).GetMethod("ChangeConfigurationSystem", BindingFlags.Static | BindingFlags.NonPublic);
			if (ConfigurationManager.AppSettings["IntermediateDatabaseType"] == null && change != null)
				change.Invoke(null, new[] { Activator.CreateInstance(typeof(ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem"), true) });
		}
	}
}

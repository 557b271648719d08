/*
 * Finds plugins of type T by GUID or lists them, and out T makes resolvers covariant.
 */
using System;
using System.Collections.Generic;

namespace Syncfusion.Dashboard.Core.Plugin
{
    public interface IPluginResolver<out T> where T : class, IPlugin
    {
        string BasePath { get; }
		T GetPlugin(Guid uid);
        IEnumerable<T> GetPlugins();
    }
}

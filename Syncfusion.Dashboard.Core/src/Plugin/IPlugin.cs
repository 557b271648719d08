/*
 * Common read-only metadata for every plugin: identity, sort order, descriptive text and an
 * untyped data provider.
 */
using System;

namespace Syncfusion.Dashboard.Core.Plugin
{
	public interface IPlugin
	{
		Guid UID { get; }
		int SortIndex { get; }
		string Name { get; }
		string Version { get; }
		string Author { get; }
		string Description { get; }
		string CategoryName { get; }
        Object DataProvider { get; }
	}
}

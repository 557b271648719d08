/*
 * An item tied to its plugin by GUID, with a settable Tag object.
 */
using System;

namespace Syncfusion.Dashboard.Core.Plugin
{
	public interface IPluginItem : IItem
	{
		Guid PluginUID { get; }
		object Tag { get; set; }
	}
}

/*
 * Plugin contract for data connections: reports whether the source is relational and builds a
 * connection for a dashboard.
 */
using Syncfusion.Dashboard.Core.Connection;

namespace Syncfusion.Dashboard.Core.Plugin
{
	public interface IConnectionPlugin : IPlugin
	{
		bool IsRelational { get; }
		ConnectionBase BuildNewConnection(DashboardContainer dashboard);
	}
}

namespace Syncfusion.Dashboard.Service.Base
{
	/// <summary>
	///     Dashboard Designer Server Operations
	/// </summary>
	public partial class DashboardDesignerHelper
	{
	}
}

/*
 * Widget contract that exposes FilterOptions through a read-only property.
 */
namespace Syncfusion.Dashboard.Core.Widget
{
	public interface IFilterOptions
	{
        FilterOptions FilterOptions { get; }
	}
}

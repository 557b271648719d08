/*
 * Widget contract that exposes a settable FormatOptions from the DataSources namespace.
 */
using Syncfusion.Dashboard.Core.DataSources;

namespace Syncfusion.Dashboard.Core.Widget
{
	public interface IFormatOptions
	{
        FormatOptions FormatOptions { get; set; }
	}
}

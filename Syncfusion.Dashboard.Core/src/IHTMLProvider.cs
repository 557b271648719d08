/*
 * Asynchronous producers of markup and data for a widget configuration. Each method returns a
 * string task and takes a CancellationToken, and the data variant also takes a row limit, a start
 * index and an index-based flag.
 */
using Syncfusion.Dashboard.Core.Widget;
using System.Threading;
using System.Threading.Tasks;

namespace Syncfusion.Dashboard.Core
{
    public interface IHTMLProvider
    {
        Task<string> GetControlStringAsync(WidgetConfigurationBase widget, CancellationToken token);

        Task<string> GetHTMLStringAsync(WidgetConfigurationBase widget, CancellationToken token);

        Task<string> GetControlBodyStringAsync(WidgetConfigurationBase widget, CancellationToken token);

        Task<string> GetControlDataAsync(WidgetConfigurationBase widget, int maxRows, int startIndex, bool isIndexBased, CancellationToken token);

    }
}

/*
 * Adds overloads of the IHTMLProvider widget-rendering calls that take no cancellation token; each
 * one awaits the matching provider method with CancellationToken.None, so calls made through these
 * cannot be cancelled.
 */
using System;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;

namespace Syncfusion.Dashboard.Core
{
    [ExcludeFromCodeCoverage]
    public static class Extensions
    {
        public static async Task<string> GetControlStringAsync(this IHTMLProvider provider, Widget.WidgetConfigurationBase widget)
        {
            // Because the provider call is awaited here, a provider exception comes out when the
            // task this method returns is awaited.
            return await provider.GetControlStringAsync(widget, CancellationToken.None);
        }

        public static async Task<string> GetHTMLStringAsync(this IHTMLProvider provider, Widget.WidgetConfigurationBase widget)
        {
            return await provider.GetHTMLStringAsync(widget, CancellationToken.None);
        }

        public static async Task<string> GetControlBodyStringAsync(this IHTMLProvider provider, Widget.WidgetConfigurationBase widget)
        {
            return await provider.GetControlBodyStringAsync(widget, CancellationToken.None);
        }

        /// <summary>
        /// maxRows, startIndex and isIndexBased are passed to the provider unchanged, and the
        /// provider decides how they page the data.
        /// </summary>
        public static async Task<string> GetControlDataAsync(this IHTMLProvider provider, Widget.WidgetConfigurationBase widget, int maxRows, int startIndex, bool isIndexBased)
        {
            return await provider.GetControlDataAsync(widget, maxRows, startIndex, isIndexBased, CancellationToken.None);
        }
    }
}

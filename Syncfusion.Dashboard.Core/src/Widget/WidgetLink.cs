using System.Collections.ObjectModel;
using System.Linq;
using Syncfusion.Dashboard.Core.Exceptions;

namespace Syncfusion.Dashboard.Core.Widget
{
    /// <summary>
    /// Selects the data of a widget from a specific dashboard.
    /// </summary>
    public class WidgetDashboardLink : WidgetLink
    {
        /// <summary>
        /// Gets or sets the target dashboard id
        /// </summary>
        public string DashboardTarget { get; set; }

        /// <summary>
        /// Gets ot sets the target tab
        /// </summary>
        public string DashboardTab { get; set; }

        public override WidgetLink Clone()
        {
           // Only the two link properties are copied. Any state a subclass adds must be added
           // here.
           return new WidgetDashboardLink() { DashboardTab = this.DashboardTab, DashboardTarget = this.DashboardTarget };
        }
    }
    /// <summary>
    /// Selects the data of a widget from a particular tab of the dashboard.
    /// </summary>
    public class WidgetInternalLink : WidgetLink
    {
        /// <summary>
        /// Gets or sets the target tab of the wiget
        /// </summary>
        public string TabTarget { get; set; }

        public override WidgetLink Clone()
        {
            return new WidgetInternalLink() { TabTarget = TabTarget };
        }
    }

    /// <summary>
    /// Selects the data of a widget using url navigation
    /// </summary>
    public class WidgetUrlLink : WidgetLink
    {
        /// <summary>
        /// Gets the file or the web site address.
        /// </summary>
        public string BaseUrl { get; set; }

        /// <summary>
        /// Gets or sets the action url type.
        /// </summary>
        public UrlLinkMode Mode { get; set; }

        /// <summary>
        /// Gets the name of the columns
        /// </summary>
        public ObservableCollection<string> AppendColumnName { get; set; }

        public override WidgetLink Clone()
        {
            // AppendColumnName is a reference to the same collection, not a copy. Changes made
            // through either link show up in both.
            return new WidgetUrlLink() { AppendColumnName = this.AppendColumnName, BaseUrl = BaseUrl, Mode = Mode };
        }
    }
    /// <summary>
    /// Base class for widget and tile actions.
    /// </summary>
    public abstract class WidgetLink
    {
        public abstract WidgetLink Clone();
    }

}

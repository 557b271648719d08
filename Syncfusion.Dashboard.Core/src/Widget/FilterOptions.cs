namespace Syncfusion.Dashboard.Core.Widget
{
    /// <summary>
    /// Represents the detailed options of a given filter widget.
    /// </summary>
    public class FilterOptions
    {
        public FilterOptions(bool showHierarchicalFiltering = false, bool showActAsMaster = false, bool showAllowFilter = false)
        {
            this.ShowHierarchicalFiltering = showHierarchicalFiltering;
            this.ShowActAsMaster = showActAsMaster;
            this.ShowAllowFilter = showAllowFilter;
        }

        /// <summary>
        /// Gets a value indicating if hierarchical filtering can be set on the client side or not.
        /// </summary>
        public bool ShowHierarchicalFiltering { get; private set; }

        /// <summary>
        /// Gets a value indicating if the filter option : "act as master" can be set on the client side or not.
        /// </summary>
        public bool ShowActAsMaster { get; private set; }

        /// <summary>
        /// Gets a value indicating if the filter option : "allow filter" can be set on the client side or not.
        /// </summary>
        public bool ShowAllowFilter { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating if hierarchical filtering is enabled or not.
        /// </summary>
        public bool EnableHierarchicalFiltering { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if the filter actions
        /// Only applies to slicers
        /// </summary>
        public bool IgnoreFilterActions { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if the widget can be other widgets
        /// </summary>
        public bool ActAsMaster { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if the widget can listen to action of other widgets.
        /// Only applies to slicers concerned with filter actions.
        /// </summary>
        public bool AllowFilter { get; set; }


        public FilterOptions Clone()
        {
            // The Show* setters are private, but a private setter is still reachable inside the
            // class, so the object initializer can copy them. Every property must be listed here
            // or the clone gets its default value.
            return new FilterOptions() { ActAsMaster = this.ActAsMaster, AllowFilter = this.AllowFilter, EnableHierarchicalFiltering = this.EnableHierarchicalFiltering, IgnoreFilterActions = this.IgnoreFilterActions, ShowActAsMaster = this.ShowActAsMaster, ShowAllowFilter = this.ShowAllowFilter, ShowHierarchicalFiltering = this.ShowHierarchicalFiltering};
        }
    }
}

using System;
using System.Collections.Generic;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Core.Exceptions;
using Syncfusion.Dashboard.Core.Plugin;
using Syncfusion.Dashboard.Core.Variable;

namespace Syncfusion.Dashboard.Core.Widget
{
    /// <summary>
    /// Holds all the common properties and methods of a widget config. 
    /// </summary>
    public abstract class WidgetConfigurationBase : IPluginItem, IItem
    {
        /// <summary>
        /// Subclasses return a new instance of their own type. CloneProperties then fills it in.
        /// </summary>
        protected abstract WidgetConfigurationBase BuildClone();

        protected WidgetConfigurationBase()
        {
        }

        protected WidgetConfigurationBase(Guid pluginUID, string id, string name, WidgetBounds bounds, bool showHeader, bool canMaximize)
        {
            this.Id = id;
            this.PluginUID = pluginUID;
            this.Bounds = bounds;
            this.Name = name;
            this.ShowHeader = showHeader;
            this.CanMaximize = canMaximize;
        }

        /// <summary>
        /// Gets the unique id of this element
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// User defined name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets the registered plugin id of this widget type.
        /// </summary>
        public Guid PluginUID { get; set; }

        /// <summary>
        /// Gets the bounds of the grid in rows and columns.
        /// </summary>
        public WidgetBounds Bounds { get; set; }

        /// <summary>
        /// Gets the flag that indicates if the widget header must be shown.
        /// </summary>
        public bool ShowHeader { get; set; }

        /// <summary>
        /// Gets the flag that indicates if the widget control can be maximised.
        /// </summary>
        public bool CanMaximize { get; private set; }

        /// <summary>
        /// Gets the out bindings of this widget
        /// </summary>
        public virtual IEnumerable<VariableBinding> OutBindings
        {
            get
            {
                // The default is an empty sequence, never null. Widgets that publish variables
                // override this.
                yield break;
            }
        }

        /// <summary>
        /// Gets or sets an external object that can be associated with the widget
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// Creates a clone of this widget config.
        /// </summary>
        public IItem Clone(bool newId = false)
        {
            // The Id is copied first and only replaced afterwards when newId is true. The new
            // value is a 32-character hex GUID.
            var clone = BuildClone();
            CloneProperties(clone);
            if (newId)
            {
                clone.Id = Guid.NewGuid().ToString("N");
            }

            return clone;
        }

        protected virtual void CloneProperties(WidgetConfigurationBase clone)
        {
            // This guards against a BuildClone override that returns null.
            if (clone == null)
            {
                throw new DashboardParameterNullException("clone");
            }

            clone.Id = this.Id;
            clone.PluginUID = this.PluginUID;
            clone.Name = Name;
            // Bounds must not be null here, or cloning throws. The copy gets its own WidgetBounds,
            // so moving the clone leaves the original in place.
            clone.Bounds = this.Bounds.Clone();
            // CanMaximize has a private setter, so this base method is the only place a clone can
            // receive it.
            clone.CanMaximize = this.CanMaximize;
            clone.ShowHeader = this.ShowHeader;
        }
    }
}

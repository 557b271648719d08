#region

using System;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.Plugin;

#endregion

namespace Syncfusion.Dashboard.Core {
    /// <summary>
    /// Holds the application-wide core settings as a singleton configuration property,
    /// and provides an overridable settings configuration
    /// </summary>
    public abstract class CoreConfiguration {
        #region Constants and Fields

        /// <summary>
        /// This constant defines the physical folder in which the data source objects would be stored on JSON format
        /// </summary>
        public const string ConnectionsFolder = "Connections";

        /// <summary>
        /// This constant defines the physical folder in which the widgets would be stored on JSON format
        /// </summary>
        public const string WidgetsFolder = "Widgets";

        /// <summary>
        /// Process-wide single instance, set once at startup through Instance.
        /// </summary>
        private static CoreConfiguration instance;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes the configuration with its repository and plugin factories
        /// </summary>
        /// <param name="JsonRepository">An underlying ICoreRepository implementation as data provider</param>
        protected CoreConfiguration(ICoreRepository JsonRepository, IPluginResolver<IConnectionPlugin> connectionFactory,
            IPluginResolver<IWidgetPlugin> widgetFactory) {
            // The repository and both factories are fixed at construction; the properties have
            // getters only.
            this.CoreRepository = JsonRepository;
            this.ConnectionFactory = connectionFactory;
            this.WidgetFactory = widgetFactory;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Underlying singleton data source provider
        /// </summary>
        public ICoreRepository CoreRepository { get; }

        /// <summary>
        /// The Facade serving methods at dashboard server level providing a common set of
        /// service method ready to be consumed independently of the underlying service implementations
        /// </summary>
        public Runtime.Server.IDashboardServer ServerFacade { get; protected set; }

        /// <summary>
        /// The Facade providing common service methods implementation at general runtime level.
        /// Independently of the underlying runtime environment.
        /// </summary>
        public Runtime.Service.IDashboardService ServiceFacade { get; protected set; }

        /// <summary>
        /// Contains the Connection factory instance to build a proper connection from
        /// the given plugin UID
        /// </summary>
        public IPluginResolver<IConnectionPlugin> ConnectionFactory { get; }

        /// <summary>
        /// The widget plug-in factory responsible for resolving all plugin compatible with the working mode.
        /// </summary>
        public IPluginResolver<IWidgetPlugin> WidgetFactory { get; }

        #endregion

        #region Public static methods

        /// <summary>
        /// Application-wide configuration. It must be assigned at the entry point before any read;
        /// reading it while unset throws InvalidOperationException. Assigning it again replaces the
        /// instance for all callers.
        /// </summary>
        public static CoreConfiguration Instance {
            get {
                if (instance == null) {
                    throw new InvalidOperationException("Core Configuration settings must be set at the application entry point, and before any call to its get accessor");
                }
                return instance;
            }
            set {
                instance = value;
            }
        }

        /// <summary>
        /// Lets callers check whether the configuration is set without triggering the exception
        /// from Instance.
        /// </summary>
        public static bool IsConfigured => instance != null;

        #endregion

        #region Public methods

        /// <summary>
        /// Returns a new instance of some connection implementaion based on the provided plugin UID
        /// </summary>
        public ConnectionBase BuildNewConnection(DashboardContainer dashboard, Guid pluginUID) {
            // Returns null when no connection plugin is registered for pluginUID.
            return ConnectionFactory.GetPlugin(pluginUID)?.BuildNewConnection(dashboard);
        }

        /// <summary>
        /// Always returns null, whatever the arguments.
        /// </summary>
        public Widget.WidgetConfigurationBase BuildNewWidget(DashboardContainer dashboard, Guid pluginUID) {
            return null;
        }

        #endregion
    }
}

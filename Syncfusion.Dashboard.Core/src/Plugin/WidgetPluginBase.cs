using Syncfusion.Dashboard.Core.Widget;

namespace Syncfusion.Dashboard.Core.Plugin
{
    ///<summary>
    ///  Base class for user defined widget
    ///</summary>
    public abstract class WidgetPluginBase : PluginBase,IWidgetPlugin
    {
        /// <summary>
        /// Provider to handle html callback
        /// </summary>
        public abstract IHTMLProvider HtmlProvider { get; }

        /// <summary>
        /// The method will build the user defined widget and return.
        /// </summary>
        /// <returns></returns>
        public abstract WidgetConfigurationBase BuildNewWidget();

        /// <summary>
        /// The category name where the widget is grouped on toolbox
        /// </summary>
        public override string CategoryName
        {
            get
            {
                // The category is empty by default. Override this to group the widget under a
                // named toolbox category.
                return string.Empty;
            }
        }
    }
}

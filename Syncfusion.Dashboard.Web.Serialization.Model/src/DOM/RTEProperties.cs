using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM
{
    /// <summary>
    /// RTEProperties class.
    /// </summary>
    public class RTEProperties : WidgetProperties
    {
        /// <summary>
        /// get and set Value.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// get and set VerticalAlign.
        /// </summary>
        public string VerticalAlign { get; set; }
    }
}

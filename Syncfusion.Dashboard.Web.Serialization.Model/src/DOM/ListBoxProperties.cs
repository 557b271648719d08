using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM
{
    /// <summary>
    /// ListBoxProperties class.
    /// </summary>
    public class ListBoxProperties : WidgetProperties
    {
        #region Properties

        /// <summary>
        /// get and set EnableMultiSelection.
        /// </summary>
        public bool EnableMultiSelection { get; set; }

        #endregion
    }
}

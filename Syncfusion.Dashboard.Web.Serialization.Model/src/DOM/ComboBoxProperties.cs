using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM
{
    /// <summary>
    /// ComboBoxProperties class.
    /// </summary>
    public class ComboBoxProperties : WidgetProperties
    {
        #region Properties

        /// <summary>
        /// get and set EnableMultiSelection.
        /// </summary>
        public bool EnableMultiSelection { get; set; }

       
        /// <summary>
        /// get and set SelectFirstItemByDefault.
        /// </summary>
        public bool SelectFirstItemByDefault { get; set; }

       
        /// <summary>
        /// get and set DefaultSelectedIndices.
        /// </summary>
        public string DefaultSelectedIndices { get; set; }

        #endregion

    }
}

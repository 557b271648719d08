using System.Collections.Generic;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Label;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM
{
    /// <summary>
    /// LabelProperties class.
    /// </summary>
    public class LabelProperties : WidgetProperties
    {
        #region Properties

        /// <summary>
        /// get and set Name.
        /// </summary>
		public string Name { get; set; }

        /// <summary>
        /// get and set LineCollection.
        /// </summary>
        public List<LineProperties> LineCollection { get; set; }

        /// <summary>
        /// get and set LabelBackgroundColor.
        /// </summary>
        public string LabelBackgroundColor { get; set; }

        #endregion
    }
}

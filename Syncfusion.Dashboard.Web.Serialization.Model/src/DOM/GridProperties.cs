using System.Collections.Generic;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Grid;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM
{
    /// <summary>
    /// DOM GridProperties class.
    /// </summary>
    public class GridProperties : WidgetProperties
    {

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether AllowSorting.
        /// </summary>
        public bool AllowSorting { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether AllowPaging.
        /// </summary>
        public bool AllowPaging { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether FitContent.
        /// </summary>
        public bool FitContent { get; set; }

        /// <summary>
        /// get and set HorizontalGridLine.
        /// </summary>
        public bool HorizontalGridLine { get; set; }

        /// <summary>
        /// get and set VerticalGridLine.
        /// </summary>
        public bool VerticalGridLine { get; set; }

        /// <summary>
        /// get and set AllowFilter.
        /// </summary>
        public bool AllowFilter { get; set; }

        /// <summary>
        /// get and set DisplayNames.
        /// </summary>
        public IList<GridColumnSetting> DisplayNames { get; set; }

        /// <summary>
        /// get and set EnableDataGrouping.
        /// </summary>
        public bool EnableDataGrouping { get; set; }

        /// <summary>
        /// get and set UrlLink.
        /// </summary>
        public UrlLink UrlLink { get; set; }

        /// <summary>
        /// get and set GridTemplate.
        /// </summary>
        public List<GridTemplate> GridTemplate { get; set; }

        /// <summary>
        /// get and set HeaderSettings.
        /// </summary>
        public HeaderSettings HeaderSettings { get; set; }

        /// <summary>
        /// get and set ColumnPositioning.
        /// </summary>
        public List<ColumnPositioning> ColumnPositioning { get; set; }

        #endregion
    }
}

using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.KpiInfo;
using System.Web.Script.Serialization;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.Grid
{
    /// <summary>
    /// GridColumnSetting class.
    /// </summary>
    public class GridColumnSetting
    {
        /// <summary>
        /// get and set DisplayName.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// get and set UniqueColumnName.
        /// </summary>
        public string UniqueColumnName { get; set; }

        /// <summary>
        /// get and set IsEdited.
        /// </summary>
        public bool IsEdited { get; set; }

        /// <summary>
        /// get and set CaptionName.
        /// </summary>
        public string CaptionName { get; set; }
    }
}

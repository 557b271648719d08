using System.Collections.Generic;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.Data
{
    /// <summary>
    /// DashboardProperties class: the dashboard's own properties as the designer edits them.
    /// </summary>
    public class DashboardProperties
    {
        /// <summary>
        /// get and set Name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// get and set Description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// get and set EnableComments.
        /// </summary>
        public bool EnableComments { get; set; }

        /// <summary>
        /// get and set ParameterColumns.
        /// </summary>
        public List<ParameterColumn> ParameterColumns { get; set; }
    }

    /// <summary>
    /// ParameterColumn class: the parameter columns of one data source.
    /// </summary>
    public class ParameterColumn
    {
        /// <summary>
        /// get and set DatasourceId.
        /// </summary>
        public string DatasourceId { get; set; }

        /// <summary>
        /// get and set ColumnList.
        /// </summary>
        public List<ParameterColumnItem> ColumnList { get; set; }
    }

    /// <summary>
    /// ParameterColumnItem class.
    /// </summary>
    public class ParameterColumnItem
    {
        /// <summary>
        /// get and set ColumnName.
        /// </summary>
        public string ColumnName { get; set; }

        /// <summary>
        /// get and set ColumnType.
        /// </summary>
        public FieldType ColumnType { get; set; }

        /// <summary>
        /// get and set MatchText.
        /// </summary>
        public string MatchText { get; set; }

        /// <summary>
        /// get and set DateFormat.
        /// </summary>
        public DateTimeFormat DateFormat { get; set; }

        /// <summary>
        /// get and set SummaryType.
        /// </summary>
        public SummaryType SummaryType { get; set; }
    }
}

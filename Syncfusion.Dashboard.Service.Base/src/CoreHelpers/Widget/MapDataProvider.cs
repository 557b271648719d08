/*
 * Builds the map widget's data. GetWidgetData returns an empty dictionary when there are no column
 * bindings; otherwise it stores GetFilterData's JSON text under the "Data" key. GetFilterData
 * matches the column and row field lists of the first widget entry to data source fields by unique
 * column name. When both lists have at least one match, it removes every row whose first row-field
 * value is "(Blanks)" or "(Null)" and trims the first column-field value in each row. The query
 * table is changed in place before it is serialized.
 */
namespace Syncfusion.Dashboard.Service.Base.CoreHelpers.Widget
{
    using System.Collections.Generic;
    using System.Linq;
    using Core.Connection;
    using Core.DataSources;
    using Syncfusion.Dashboard.CoreHelpers.Widget;
    using Core.JsonRepository;
    using Model;
    using Web.Serialization.Model.DataSources;
    using Web.Serialization.Model.DataSources.Common;
    using Web.Serialization.Model.DOM.Common;
    using Core;
    using DataSource = Syncfusion.Dashboard.Core.DataSources.DataSource;

    /// <summary>
    ///  This class provides the data for map widget
    /// </summary>
    internal class MapDataProvider : IWidgetDataProvider
    {
        /// <summary>
        /// Get the map related data from the respective Query Operation table
        /// </summary>
        /// <param name="queryOperationResult">The Query operation data</param>
        /// <param name="columnBindings">Column bindings</param>
        /// <param name="widgetInfo">widget info</param>
        /// <param name="fields">DataSourceFields</param>
        /// <param name="DashboardObject">Dashboard Object</param>
        /// <param name="requiredDs">Required data Source</param>
        /// <param name="additionalColumn">Additonal column</param>
        /// <returns>map related data.</returns>
        public object GetWidgetData(
                              QueryResultTable queryOperationResult,
                              Dictionary<string, string> columnBindings,
                              List<WidgetInfo> widgetInfo, List<DataSourceField> fields, DataSource requiredDs, DashboardContainer DashboardObject, Dictionary<string, object> additionalColumn = null)
        {
            Dictionary<string, object> widgetData = new Dictionary<string, object>();
            if (columnBindings.Count != 0)
            {
                // Only the data groups of the first widget entry are read.
                widgetData.Add("Data", this.GetFilterData(columnBindings, queryOperationResult, widgetInfo.FirstOrDefault().DataGroupInfo, fields));
            }

            return widgetData;
        }

        private object GetFilterData(Dictionary<string, string> columnBindings, QueryResultTable table, List<FieldContainer> dataGroupInfo, List<DataSourceField> fields)
        {
            // level collects the column-container fields and levels the row-container fields; an
            // entry is null when no data source field has the same unique column name.
            List<DataSourceField> level = new List<DataSourceField>();
            List<DataSourceField> levels = new List<DataSourceField>();
            // The container list is indexed by the enum's numeric value, so its order must follow
            // FieldContainerCategory.
            foreach (FieldInfo column in dataGroupInfo[(int)FieldContainerCategory.Column].FieldInfos)
            {
                level.Add(fields.Where(i => i.UniqueColumnName == column.UniqueColumnName).FirstOrDefault());
            }

            foreach (FieldInfo row in dataGroupInfo[(int)FieldContainerCategory.Row].FieldInfos)
            {
                levels.Add(fields.Where(i => i.UniqueColumnName == row.UniqueColumnName).FirstOrDefault());
            }

            if (columnBindings.Count >= 1 && level.Count > 0 && levels.Count >= 1)
            {
                if (table != null)
                {
                    var rowCount = table.Rows.Count;
                    List<QueryResultRow> blanklevelValues = new List<QueryResultRow>();
                    // Matching rows are only collected inside this index loop and removed after
                    // it, because removing a row during the loop would shift the later rows and
                    // skip one.
                    for (int i = 0; i < rowCount; i++)
                    {
                        // Only the first row field is tested; a row whose value there is
                        // "(Blanks)" or "(Null)" is dropped from the map data.
                        if (table.Rows[i].GetValue(levels[0].UniqueColumnName).ToString() == "(Blanks)" || table.Rows[i].GetValue(levels[0].UniqueColumnName).ToString() == "(Null)")
                        {
                            blanklevelValues.Add(table.Rows[i]);
                        }

                        // The first column field is written back as trimmed text whatever its
                        // original type, so " India " becomes "India".
                        table.Rows[i].SetValue(level[0].UniqueColumnName, table.Rows[i].GetValue(level[0].UniqueColumnName).ToString().Trim());
                    }

                    blanklevelValues.ForEach(i =>
                    {
                        table.Rows.Remove(i);
                    });
                }
            }

            return JsonQueryTableHelper.ToJsonString(table);
        }
    }
}

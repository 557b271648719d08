namespace Syncfusion.Dashboard.Web.Data.Handler.DataProviders
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Linq;
    using Syncfusion.Dashboard.Core.Connection;
    using Syncfusion.Dashboard.Json.Base.Google_Analytics;
    using Syncfusion.Dashboard.Web.Data.Handler.Model;
    using Syncfusion.Dashboard.Web.Serialization.Model.DataSources;

    /// <summary>
    /// Reads the first rows of the tables a data source selects from its extract source (file or web), for the designer's preview.
    /// </summary>
    public class PreviewDataProvider
    {
        /// <summary>
        /// The number of rows previewed per table.
        /// </summary>
        private const int PreviewRowCount = 100;

        private readonly DataSource dataSource;

        private readonly ConnectionStringBuilder connection;

        private readonly Collection<GaColumn> gaColumns;

        /// <summary>
        /// Initializes a new instance of the PreviewDataProvider class.
        /// </summary>
        /// <param name="dataSource">The data source; its SelectedTableSchema picks the tables and columns (all when empty)</param>
        /// <param name="connection">The source to read</param>
        /// <param name="gaColumns">Google Analytics columns kept as text</param>
        public PreviewDataProvider(DataSource dataSource, ConnectionStringBuilder connection, Collection<GaColumn> gaColumns)
        {
            this.dataSource = dataSource;
            this.connection = connection;
            this.gaColumns = gaColumns;
        }

        /// <summary>
        /// Reads the preview rows.
        /// </summary>
        /// <returns>PreviewDataList holds the rows per table and PreviewSchemaListInfo their columns; Result is false with ErrorMessage when the source cannot be read</returns>
        public PopulateSchemaOperationResult GetPreviewData()
        {
            PopulateSchemaOperationResult result = new PopulateSchemaOperationResult { PreviewDataList = new Dictionary<string, List<Dictionary<string, object>>>(), PreviewSchemaListInfo = new List<TableSchemaInfo>() };
            try
            {
                List<TableSchemaInfo> selection = this.dataSource?.SelectedTableSchema ?? new List<TableSchemaInfo>();
                foreach (DataTable table in new SourceReader(this.connection, this.gaColumns).ReadTables())
                {
                    TableSchemaInfo selected = selection.FirstOrDefault(i => i.ColumnName == table.TableName);
                    if (selection.Count > 0 && selected == null)
                    {
                        continue;
                    }

                    List<DataColumn> columns = table.Columns.Cast<DataColumn>().Where(c => selected == null || selected.ColumnSchemaInfoCollection.Count == 0 || selected.ColumnSchemaInfoCollection.Any(i => i.ColumnName == c.ColumnName)).ToList();
                    TableSchemaInfo schema = new TableSchemaInfo { ColumnName = table.TableName, SchemaType = "Table", HasChild = true };
                    schema.ColumnSchemaInfoCollection.AddRange(columns.Select(c => new TableSchemaInfo { ColumnName = c.ColumnName, DataType = c.DataType.Name, ParentSchemaName = table.TableName, SchemaType = "Column", ValueType = c.DataType.Name }));
                    result.PreviewSchemaListInfo.Add(schema);
                    result.PreviewDataList[table.TableName] = table.Rows.Cast<DataRow>().Take(PreviewRowCount).Select(row => columns.ToDictionary(c => c.ColumnName, c => row[c] == DBNull.Value ? null : row[c])).ToList();
                }

                result.HasPreviewData = result.PreviewDataList.Values.Any(i => i.Count > 0);
                result.Result = true;
            }
            catch (Exception e)
            {
                result.ErrorMessage = e.Message;
            }

            return result;
        }
    }
}

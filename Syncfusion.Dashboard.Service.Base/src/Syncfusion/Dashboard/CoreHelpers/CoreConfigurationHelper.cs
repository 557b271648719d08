/*
 * Turns dashboard data sources, schema metadata and query results into the objects and JSON
 * strings a designer front end reads. One instance wraps a dashboard container and a
 * JavaScriptSerializer whose length limit is raised to Int32.MaxValue. Most public methods either
 * build anonymous tree-view node objects or nested schema maps and serialize them with that shared
 * serializer, or run a data source query and package its rows with column descriptions. Widget
 * requests are routed by control type to a data provider built for that call. Measure formatting
 * flows from GetData or GetFormattedData through ApplyMeasureFormatting into GetFormattedText,
 * which asks GetStringFormat for the .NET numeric format string, while EscapeSelector turns table
 * and column names into the node ids used throughout.
 */
using Syncfusion.Dashboard.CoreHelpers.Widget;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Web.Data.Handler;
using Syncfusion.Dashboard.Web.Data.Handler.Model;
using DashboardServerHelpers = Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers;
using Syncfusion.Dashboard.Web.Serialization.Data;
using Syncfusion.Dashboard.Web.Serialization.Helpers;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common;
using Syncfusion.Dashboard.Web.Serialization.Utility;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;

namespace Syncfusion.Dashboard.CoreHelpers
{
    /// <summary>
    /// Holds no state besides the dashboard and serializer set in the constructor, so one instance
    /// can answer repeated requests for the same dashboard; only the widget provider lookup is
    /// static.
    /// </summary>
    public class CoreConfigurationHelper
    {
        #region private variables

        /// <summary>
        /// Serializer helper
        /// </summary>
        private JavaScriptSerializer _serializer;
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the dashboard object.
        /// </summary>
        /// <value>
        /// The dashboard object.
        /// </value>
        private Core.DashboardContainer DashboardObject { get; set; }

        #endregion

        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CoreConfigurationHelper" /> class.
        /// </summary>
        /// <param name="dashboard">The current dashboard.</param>
        public CoreConfigurationHelper(Core.DashboardContainer dashboard)
        {
            // Used by DataFetchHelper in GetDataTable and handed to the widget provider in
            // GetWidgetData, so it must be the dashboard the requested fields belong to.
            this.DashboardObject = dashboard;
            // Without the raised limit, Serialize throws once its output passes the serializer's
            // default maximum length, which large schema trees or preview tables can reach.
            this._serializer = new JavaScriptSerializer() { MaxJsonLength = Int32.MaxValue };
        }

        #endregion

        /// <summary>
        /// Method to get all configured connection plugins
        /// </summary>
        /// <returns> Returns list of connection plug-ins</returns>
        public IEnumerable<Core.Plugin.IConnectionPlugin> GetConnectionPlugins()
        {
            // Reads the plug-ins registered on the process-wide CoreConfiguration singleton. Cast
            // is lazy, so a registered plug-in of another type only throws when enumeration
            // reaches it, not when this method returns.
            return CoreConfiguration.Instance.ConnectionFactory.GetPlugins().Cast<Core.Plugin.IConnectionPlugin>();
        }

        /// <summary>
        /// Method to get the connection plugin
        /// </summary>
        /// <param name="plugInID"> Plug-in Id </param>
        /// <returns>Returns connection plug-in </returns>
        public Core.Plugin.IConnectionPlugin GetConnectionPlugin(Guid plugInID)
        {
            // Looks the id up in the same factory that GetConnectionPlugins enumerates.
            return CoreConfiguration.Instance.ConnectionFactory.GetPlugin(plugInID);
        }

        /// <summary>
        /// Gets the preview grid data.
        /// </summary>
        /// <param name="dataSet">The data set.</param>
        /// <param name="isCodeView">if set to <c>true</c> [is code view].</param>
        /// <param name="dsField">The ds field.</param>
        /// <returns></returns>
        public object GetPreviewGridData(Core.DataSources.DataSource dataSet, bool isCodeView = false, List<Core.DataSources.DataSourceField> dsField = null, string errorMessage = null)
        {
            List<TableCol> columns = new List<TableCol>();
            List<TableCol> spColumns = new List<TableCol>();
            // Blocks on the async fetch and asks for at most 100 rows. The requested fields are
            // the visible source fields, plus dsField when given, plus the expressions; Union
            // drops fields that compare equal, so a field that is both visible and in dsField is
            // requested once.
            OperationResult<QueryResult> queryOperationResult = dataSet?.GetDataTableAsync(dsField == null
                ? dataSet?.GetVisibleSourceFields().Union(dataSet.Expressions)
                : dataSet?.GetVisibleSourceFields().Union(dsField).Union(dataSet.Expressions), 100).Result;
            // In code view a failed query returns only the error, preferring the caller's message
            // over the exception text. Outside code view a failure falls through, so the client
            // still receives the column list with an empty or partial table.
            if (queryOperationResult.HasError && isCodeView)
            {
                return new
                {
                    error = true,
                    isCodeView = isCodeView,
                    errorMessage = !string.IsNullOrEmpty(errorMessage) ? errorMessage : queryOperationResult.Exception?.Message
                };
            }

            // A missing result becomes an empty table so SerializeRow always has a table to
            // serialize.
            QueryResultTable resultTable = queryOperationResult?.Result?.Data ?? new QueryResultTable();

            columns = new List<TableCol>();
            spColumns = new List<TableCol>();
            // A RecordSetOutOfRange error is cleared, so its message never reaches errorMessage;
            // every other exception is kept for the response.
            queryOperationResult.Exception = queryOperationResult.Exception?.ErrorCode == Core.Exceptions.DashboardErrorCode.RecordSetOutOfRange ? null : queryOperationResult.Exception;
            // Adds one column descriptor per field of every table, in table order, including
            // fields marked invisible; IsVisible carries that flag to the client instead of
            // filtering here.
            dataSet?.Tables.ForEach(tableInfo =>
            {
                tableInfo.Fields.ForEach(fieldInfo => columns.Add(new TableCol
                {
                    DataType = fieldInfo?.DesiredType.ToString(),
                    DefaultDataType = fieldInfo?.Type?.Type.ToString(),
                    Name = fieldInfo?.Name,
                    ID = fieldInfo?.Id,
                    TableId = tableInfo?.Id,
                    TableName = tableInfo?.Name,
                    IsVisible = fieldInfo.IsVisible
                }));
            });

            // When the first table is a programmability table, the table columns are also sent as
            // spColumns. The copy is taken before expression columns are appended below, so
            // spColumns holds table fields only.
            if (dataSet?.Tables?.FirstOrDefault() is Core.DataSources.DataSourceProgrammabilityTable)
            {
                columns.ForEach(i => spColumns.Add(i));
            }

            // Expressions come after all table fields. Their TableName is the expression's own
            // name, and IsAggregatedExpression is read from the custom expression behind the
            // source query field, so each expression must have one.
            dataSet?.Expressions.ForEach(expression => columns.Add(new TableCol
            {
                DataType = expression?.Type?.Type.ToString(),
                Name = expression.Name,
                ID = expression.Id,
                TableId = expression?.TableIdentifier,
                TableName = expression?.Name,
                IsExpression = true,
                IsAggregatedExpression = expression.SourceQueryField.CustomExpression.IsAggregation
            }));

            // Item1 is the row JSON, Item2 the column JSON and Item3 the programmability column
            // JSON.
            var serializeData = SerializeRow(resultTable, columns, spColumns);
            // error is true when the query failed or the caller supplied a message, and the
            // caller's message wins over the exception text; a cleared out-of-range error
            // therefore reports no message.
            return new
            {
                dataItems = serializeData.Item1,
                columns = serializeData.Item2,
                spColumns = serializeData.Item3,
                error = queryOperationResult.HasError || !string.IsNullOrEmpty(errorMessage),
                errorMessage = !string.IsNullOrEmpty(errorMessage) ? errorMessage : queryOperationResult.Exception?.Message
            };
        }

        /// <summary>
        /// Gets the data table.
        /// </summary>
        /// <param name="requiredFileds">The required fileds.</param>
        /// <param name="dataSet">The data set.</param>
        /// <returns>OperationResult&lt;QueryResult&gt;.</returns>
        public OperationResult<QueryResult> GetDataTable(List<FieldInfo> requiredFileds,
            Core.DataSources.DataSource dataSet, int maxRecords = int.MaxValue)
        {
            // Converts the widget-level FieldInfo list into the data source's own fields through
            // DataFetchHelper, using this helper's dashboard, then defers to the overload below.
            var dataFetchHelper = new DataFetchHelper(DashboardObject);
            var dsField = dataFetchHelper.PortFieldInfo(requiredFileds, dataSet);
            return GetDataTable(dsField, dataSet, maxRecords);
        }

        /// <summary>
        /// Gets the data table.
        /// </summary>
        /// <param name="fields">The fields.</param>
        /// <param name="dataSet">The data set.</param>
        /// <param name="maxRecords"></param>
        /// <returns>OperationResult&lt;QueryResult&gt;.</returns>
        public OperationResult<QueryResult> GetDataTable(List<Core.DataSources.DataSourceField> fields, Core.DataSources.DataSource dataSet,
            int maxRecords = int.MaxValue)
        {
            // Waits synchronously on the async query; a null dataSet yields null instead of a
            // result. maxRecords defaults to Int32.MaxValue, which is no practical row cap.
            return dataSet?.GetDataTableAsync(fields, maxRecords).Result;
        }

        /// <summary>
        /// Gets the tree view schema for Files.
        /// </summary>
        /// <param name="tableNames">The table name.</param>
        /// <param name="schemaName">The schema name.</param>
        /// <param name="viewType">The view type.</param>
        /// <returns>TreeViewModel data.</returns>
        public object GetTreeViewSchemaForFiles(List<string> tableNames, string schemaName, string viewType)
        {
            // Returns a JSON array string of file tree nodes, one per table name, built by
            // GetTableList.
            return this._serializer.Serialize(this.GetTableList(tableNames, schemaName, viewType));
        }

        /// <summary>
        /// Gets the tree view schema for File Types.
        /// </summary>
        /// <param name="schemaTable"> File Schema</param>
        /// <returns>TreeView Model data.</returns>
        public object GetTreeViewSchemaForFilesType(List<TableSchemaInfo> schemaTable)
        {
            // Returns JSON of a table-name to column map in key order, built by GetTableListFile.
            return this._serializer.Serialize(this.GetTableListFile(schemaTable));
        }

        /// <summary>
        /// Gets the tree view schema.
        /// </summary>
        /// <param name="dataSet">The data set.</param>
        /// <returns>ServerExplorerNode data.</returns>
        public object GetTreeViewSchema(List<SchemaCategory> dataSet, bool isExtract = false)
        {
            // Returns JSON of the nested schema map built by GetSchemaList.
            return this._serializer.Serialize(this.GetSchemaList(dataSet, isExtract));
        }

        /// <summary>
        /// Gets the tree view schema list.
        /// </summary>
        /// <param name="dataSet">The data set.</param>
        /// <returns>TreeViewModel data.</returns>
        public object GetTreeViewSchemaList(List<SchemaCategory> dataSet)
        {
            // Same schema map as GetTreeViewSchema but returned as the DataBase object rather than
            // JSON, and always built with isExtract false.
            return this.GetSchemaList(dataSet);
        }

        /// <summary>
        /// Gets the server explorer data source.
        /// </summary>
        /// <param name="schemas">The schemas.</param>
        /// <returns>ListSharedTableData data.</returns>
        public object GetTreeViewSchemaForSharedTables(List<SchemaTable> schemas, List<DashboardServerHelpers.Model.SharedDatasource> sharedDatasources, List<LookupTableModel> lookupTables)
        {
            // JavaScriptSerializer writes each KeyValuePair as an object with Key and Value
            // members, so the client sees a list of datasource summaries, each paired with its
            // tables.
            return this._serializer.Serialize(this.GetSharedTableList(schemas, sharedDatasources, lookupTables));
        }

        /// <summary>
        /// Serializes the row.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="columns">The columns.</param>
        /// <param name="spColumns">Programmability columns</param>
        /// <returns>Table as JSON</returns>
        private Tuple<string, string, string> SerializeRow(QueryResultTable data, List<TableCol> columns, List<TableCol> spColumns = null)
        {
            // Column descriptors are serialized with the shared serializer.
            string columnsText = _serializer.Serialize(columns);
            // A null spColumns gives an empty string rather than an empty JSON array;
            // GetPreviewGridData always passes a list, so it receives at least an empty array.
            string spColumnText = spColumns == null ? string.Empty : _serializer.Serialize(spColumns);
            JavaScriptSerializer serializer = new JavaScriptSerializer() { MaxJsonLength = Int32.MaxValue };
            List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
            Dictionary<string, object> ret = null;

            serializer.RegisterConverters(new JavaScriptConverter[] { new DateTimeJavaScriptConverter() });

            foreach (var row in data.Rows)
            {
                ret = new Dictionary<string, object>();
                foreach (QueryResultColumn c in data.Columns)
                {
                    ret.Add(c.ColumnName, row[c]);
                }

                rows.Add(ret);
            }

            serializer.MaxJsonLength = Int32.MaxValue;
            // The row text is produced by JsonQueryTableHelper straight from the table, so column
            // names and value formats follow that helper.
            return new Tuple<string, string, string>(Syncfusion.Dashboard.Core.JsonRepository.JsonQueryTableHelper.ToJsonString(data), columnsText, spColumnText);
        }

        /// <summary>
        /// Gets the table list.
        /// </summary>
        /// <param name="tableNames">List of table names</param>
        /// <param name="schemaName">schema object</param>
        /// <param name="viewType">view type</param>
        /// <returns>returns table list</returns>
        private object GetTableList(List<string> tableNames, string schemaName, string viewType)
        {
            List<object> treeViewModels = new List<object>();
            // tableNames must not be null; an empty list yields an empty array.
            if (tableNames.Count > 0)
            {
                foreach (var tableName in tableNames)
                {
                    // The node id is "container_" plus the escaped name, so "Sales Data" gives
                    // "container_Sales__space__Data". parent and text keep the raw name, and value
                    // carries the schema, view type and root the client sends back to expand the
                    // node.
                    treeViewModels.Add(new
                        {
                        id = string.Format("{0}_{1}", "container", EscapeSelector(tableName)),
                        parent = tableName,
                        text = tableName,
                        hasChildren = true,
                        value = new { schemaName = schemaName, viewType = viewType, rootName = tableName },
                        htmlAttributes = new { @class = "ej-table-drag" },
                        spriteCssClass = "e-designer-query-treeview e-designer-content-icon e-reportdesigner-dataset-schema"
                        });
                }
            }

            return treeViewModels;
        }

        /// <summary>
        /// String replace
        /// </summary>
        /// <param name="name">string</param>
        /// <returns>replaced string</returns>
        private string EscapeSelector(string name)
        {
            // Maps each listed punctuation character and the space to a word token wrapped in
            // double underscores; characters not listed, such as '-', '/' or '@', are kept as they
            // are.
            Dictionary<string, string> escapeString = new Dictionary<string, string>
            {
            { "#", "__hash__" },
            { "&", "__amp__" },
            { "<", "__lt__" },
            { ">", "__gt__" },
            { @"\", "__34__" },
            {"\"", "__39__" },
            { "(", "__oparen__" },
            { ")", "__cparen__" },
            { "{", "__obraces__" },
            { "}", "__cbraces__" },
            { "[", "__obrackets__" },
            { "]", "__cbrackets__" },
            { "*", "__star__" },
            { "$", "__dollar__" },
            { "%", "__percen__" },
            { "+", "__plus__" },
            { ",", "__comma__" },
            { ".", "__dot__" },
            { " ", "__space__" },
            { ":", "__col__" },
            { ";", "__semmi__" },
            { "=", "__equal__" },
            { "?", "__quest__" },
            { "~", "__delta__" },
            { "^", "__power__" }
            };
            // Replaces every occurrence of each key in turn. No token contains any key character,
            // so a later pass never rewrites an earlier token: "a.b c" becomes
            // "a__dot__b__space__c". name must not be null. The map is rebuilt on each call.
            escapeString.Keys.ToList().ForEach(key =>
            {
                name = name.Replace(key, escapeString[key]);
            });
            return name;
        }

        /// <summary>
        /// Get Sub tables
        /// </summary>
        /// <param name="dataSet">SchemaInfo object</param>
        /// <returns>returns table object</returns>
        private SortedDictionary<string, Table> GetTableListFile(List<TableSchemaInfo> dataSet)
        {
            // Entries are kept in key order, so tables come out sorted by name; a null list gives
            // an empty map.
            SortedDictionary<string, Table> dicTable = new SortedDictionary<string, Table>();
            if (dataSet != null)
            {
                foreach (TableSchemaInfo table in dataSet)
                {
                    Table tableItem = new Table();
                    // Columns are themselves TableSchemaInfo items inside
                    // ColumnSchemaInfoCollection; the table's own name is read from its ColumnName
                    // property.
                    foreach (TableSchemaInfo column in table.ColumnSchemaInfoCollection)
                    {
                        tableItem.Add(column.ColumnName, new Column { Name = column.ColumnName, DataType = column.DataType.ToString() });
                    }

                    // Two tables with the same name make SortedDictionary.Add throw
                    // ArgumentException.
                    dicTable.Add(table.ColumnName, tableItem);
                }
            }

            return dicTable;
        }

        /// <summary>
        /// Get shared table list
        /// </summary>
        /// <param name="tables">Schema of table</param>
        /// <param name="sharedDatasources">shared datasource</param>
        /// <param name="lookupTables">lookup table</param>
        /// <returns>Returns share table list</returns>
        private List<KeyValuePair<object, List<object>>> GetSharedTableList(List<SchemaTable> tables, List<DashboardServerHelpers.Model.SharedDatasource> sharedDatasources, List<LookupTableModel> lookupTables)
        {
            List<KeyValuePair<object, List<object>>> tableList = new List<KeyValuePair<object, List<object>>>();
            // Datasources are listed by name, and sharedDatasources must not be null. Only a
            // datasource with a lookup entry whose DataSourceId equals its Id appears at all, so a
            // null lookupTables list gives an empty result.
            foreach (var datasource in sharedDatasources.OrderBy(i => i.Name).ToList())
            {
                var list = new List<object>();
                // When several lookup entries match one datasource, only the first is used.
                var lookUpTable = lookupTables != null ? lookupTables.FirstOrDefault(i => i.DataSourceId == datasource.Id) : null;
                if (lookUpTable != null)
                {
                    // Tables whose Schema equals the lookup's SchemaName are taken in Id order. A
                    // lookup that matches no table still produces its datasource entry, paired
                    // with an empty list.
                    tables?.Where(i => i.Schema == lookUpTable?.SchemaName).OrderBy(j => j.Id)?.ToList().ForEach(
                        item =>
                        {
                            var table = new Table();
                            item.Fields.ForEach(field =>
                            {
                                // Column keys join the field's table and id, so table "Orders" and
                                // field "Amount" give "Orders_Amount", while the column Name is
                                // just the id; each field must have a Type.
                                table.Add(string.Format("{0}_{1}", field.Table, field.Id), new Column { Name = field.Id, DataType = field.Type.Type.ToString() });
                            });

                            // Node id joins schema and table id, e.g. "dbo_Orders"; lookUpId ties
                            // the node back to its datasource.
                            list.Add(
                            new
                            {
                                id = string.Format("{0}_{1}", item.Schema, item.Id),
                                schema = item.Schema,
                                tableName = item.Id,
                                rootName = item.Id,
                                tableDetails = table,
                                lookUpId = datasource.Id
                            });
                        });
                    // The key is a summary of the datasource and the value the table nodes
                    // gathered above.
                    tableList.Add(
                    new KeyValuePair<object, List<object>>(
                        new
                        {
                            id = datasource.Id,
                            name = datasource.Name,
                            createdUserName = datasource.CreatedUserName,
                            updatedDate = datasource.UpdatedDate
                        },
                        list));
                }
            }
            return tableList;
        }

        /// <summary>
        /// Gets schema list
        /// </summary>
        /// <param name="dataSet">SchemaInfo object</param>
        /// <returns>Returns schema</returns>
        private DataBase GetSchemaList(List<SchemaCategory> dataSet, bool isExtract = false)
        {
            // Maps schema names to Schema objects in key order; each category id is added as a key
            // too, after its tables are processed.
            DataBase dataBase = new DataBase();
            dataBase.Schemas = new SortedDictionary<string, Schema>();
            Schema sc = null;
            // A null category list gives a DataBase with an empty schema map.
            if (dataSet != null)
            {
                foreach (SchemaCategory category in dataSet)
                {
                    // Matching lower-cases the id with the current culture, so "Tables" and
                    // "TABLES" both take the tables branch, while an id such as "Functions" falls
                    // to the default branch.
                    string schemaTypes = category.Id.ToLower();

                    switch (schemaTypes)
                    {
                        case "stored procedures":
                            // Only SchemaProgrammabilityTable entries are used; any other table
                            // type in this category is skipped.
                            foreach (SchemaTable table in category.Tables)
                            {
                                SchemaProgrammabilityTable procTable = table as SchemaProgrammabilityTable;
                                if (procTable != null)
                                {
                                    // The first procedure of a schema creates its Schema entry;
                                    // later ones reuse it. In both cases a placeholder Procedure
                                    // is registered first and replaced once the parameters are
                                    // read.
                                    if (!dataBase.Schemas.Any(i => i.Key == table.Schema))
                                    {
                                        sc = new Schema();
                                        sc.Procedures.Add(procTable.ProgrammabilityId, new Procedure());
                                        dataBase.Schemas.Add(table.Schema, sc);
                                    }
                                    else
                                    {
                                        // FirstOrDefault on a SortedDictionary returns a
                                        // KeyValuePair, and the null-conditional access makes it
                                        // nullable, hence the GetValueOrDefault and .Value.Value
                                        // unwrapping to reach the Schema.
                                        var existingSchema = dataBase?.Schemas?.FirstOrDefault(i => i.Key == table.Schema);
                                        existingSchema.GetValueOrDefault().Value?.Procedures.Add(procTable.ProgrammabilityId, new Procedure());

                                        sc = existingSchema.Value.Value;
                                    }

                                    var procedure = new Procedure();
                                    // Every parameter is recorded as an input keyed by its id,
                                    // typed with its type's name.
                                    foreach (SchemaProgrammabilityParameter param in procTable.Parameters)
                                    {
                                        var procParam = new ProcParameter() { Name = param.Id, IsInput = true, DataType = param.Type.Type.ToString(), };
                                        procedure.Add(param.Id, procParam);
                                    }

                                    // Replaces the placeholder so the procedure entry holds its
                                    // parameters.
                                    sc.Procedures[procTable.ProgrammabilityId] = procedure;
                                }
                            }

                            break;
                        case "tables":
                            foreach (SchemaTable table in category.Tables)
                            {
                                // Same create-or-reuse pattern as for procedures, keyed by the
                                // table's schema name.
                                if (!dataBase.Schemas.Any(i => i.Key == table.Schema))
                                {
                                    sc = new Schema();
                                    sc.Tables.Add(table.Id, new Table());
                                    dataBase.Schemas.Add(table.Schema, sc);
                                }
                                else
                                {
                                    // Reuses the existing schema so tables from several categories
                                    // or rows collect under one schema key.
                                    var table1 = dataBase?.Schemas?.FirstOrDefault(i => i.Key == table.Schema);
                                    table1.GetValueOrDefault().Value?.Tables.Add(table.Id, new Table());

                                    sc = table1.Value.Value;
                                }

                                // Columns are keyed by field id and typed with the field type's
                                // name, so every field here must have a Type.
                                var dt = new Table();
                                foreach (SchemaField fieldInfo in table.Fields)
                                {
                                    var col = new Column { Name = fieldInfo.Id, DataType = fieldInfo.Type.Type.ToString() };
                                    dt.Add(fieldInfo.Id, col);
                                }

                                // Replaces the empty placeholder table registered above.
                                sc.Tables[table.Id] = dt;
                            }

                            break;
                        case "views":
                            foreach (SchemaTable table in category.Tables)
                            {
                                // Views follow the tables pattern but are stored in Viewes as View
                                // objects.
                                if (!dataBase.Schemas.Any(i => i.Key == table.Schema))
                                {
                                    sc = new Schema();
                                    sc.Viewes.Add(table.Id, new View());
                                    dataBase.Schemas.Add(table.Schema, sc);
                                }
                                else
                                {
                                    var viewtable = dataBase?.Schemas?.FirstOrDefault(i => i.Key == table.Schema);
                                    viewtable.GetValueOrDefault().Value?.Viewes.Add(table.Id, new View());

                                    sc = viewtable.Value.Value;
                                }

                                // View columns are built exactly like table columns.
                                var dt = new View();
                                foreach (SchemaField fieldInfo in table.Fields)
                                {
                                    var col = new Column { Name = fieldInfo.Id, DataType = fieldInfo.Type.Type.ToString() };
                                    dt.Add(fieldInfo.Id, col);
                                }

                                // Replaces the placeholder view registered above.
                                sc.Viewes[table.Id] = dt;
                            }

                            break;
                        default:
                            // Unknown categories give one new Schema that holds all their tables,
                            // stored under the category id below.
                            sc = new Schema();
                            foreach (SchemaTable table in category.Tables)
                            {
                                // Tables of an unknown category go straight into the fresh schema,
                                // not under their own schema names.
                                sc.Tables.Add(table.Id, new Table());

                                var dt = new Table();
                                foreach (SchemaField fieldInfo in table.Fields)
                                {
                                    // A field without a Type is labelled "String" here.
                                    var col = new Column { Name = fieldInfo.Id, DataType = fieldInfo?.Type != null ? fieldInfo.Type?.Type.ToString() : "String" };
                                    dt.Add(fieldInfo.Id, col);
                                }

                                sc.Tables[table.Id] = dt;
                            }

                            break;
                    }

                    // The category is also added as a schema key, so a category id equal to a
                    // schema name throws. A known category with no tables adds the last schema
                    // built, or null.
                    dataBase.Schemas.Add(category.Id, sc);
                }
            }

            return dataBase;
        }

        /// <summary>
        /// return the widget data to pass it to script
        /// </summary>
        /// <param name="queryOperationResult">QueryResultTable</param>
        /// <param name="ColumnBindings">Widget column mappings</param>
        /// <param name="widgetInfo">WidgetInfo object</param>
        /// <param name="fields">List DataSourceFields</param>
        /// <param name="requiredDS">DataSource object</param>
        /// <returns>Widget data</returns>
        public object GetWidgetData(QueryResultTable queryOperationResult, Dictionary<string, string> ColumnBindings,
            List<WidgetInfo> widgetInfo, List<DataSourceField> fields, Core.DataSources.DataSource requiredDS, List<FieldInfo> fieldInfo, Core.DashboardContainer dashboardObject, FieldInfo sparkLineColumn = null)
        {
            Dictionary<string, object> filtersWidget = new Dictionary<string, object>();
            // Card handling is decided by the first WidgetInfo. Without a spark line column, the
            // FieldInfo list itself is the result and no provider runs.
            if (widgetInfo[0].ControlType == "Card")
            {
                if (sparkLineColumn == null)
                {
                    return fieldInfo;
                }
                else
                {
                    // With a spark line, the fields and the spark line column travel to the card
                    // provider inside filtersWidget; for every other control type filtersWidget
                    // stays empty.
                    filtersWidget.Add("fieldInfo", fieldInfo);
                    filtersWidget.Add("sparkLineColumn", sparkLineColumn);
                }
            }
            // The provider is chosen from the first WidgetInfo's control type and built with this
            // helper's dashboard.
            IWidgetDataProvider widgetDataBuilderObject = GetWidgetDataObject(widgetInfo.FirstOrDefault().ControlType, DashboardObject);
            if (widgetDataBuilderObject == null)
            {
                // Control types without a provider get an empty dictionary rather than null.
                return new Dictionary<string, object>();
            }

            return widgetDataBuilderObject.GetWidgetData(queryOperationResult, ColumnBindings, widgetInfo, fields, requiredDS, DashboardObject, filtersWidget);
        }

        /// <summary>
        /// Gets the widget data builder object.
        /// </summary>
        /// <param name="widgetType">Widget type</param>
        /// <param name="dashboardObject">The dashboard object.</param>
        /// <returns> Returns widget data</returns>
        private static IWidgetDataProvider GetWidgetDataObject(string widgetType, Core.DashboardContainer dashboardObject)
        {
            // Exact, case-sensitive match on the control type name. A new provider is built per
            // call; BubbleMap, ChoroplethMap and TreeMap share MapDataProvider, and Chart,
            // RadialGauge and Card providers receive the dashboard. Any other name returns null.
            switch (widgetType)
            {
                case "RangeSlider":
                    return new Syncfusion.Dashboard.Service.Base.CoreHelpers.Widget.RangeSliderDataBuilder();
                case "Chart":
                    return new Syncfusion.Dashboard.Service.Base.CoreHelpers.Widget.ChartDataBuilder(dashboardObject);
                case "DatePicker":
                    return new Syncfusion.Dashboard.Service.Base.CoreHelpers.Widget.DatePickerDataBuilder();
                case "RadialGauge":
                    return new Syncfusion.Dashboard.Service.Base.CoreHelpers.Widget.GaugeDataBuilder(dashboardObject);
                case "BubbleMap":
                case "ChoroplethMap":
                case "TreeMap":
                    return new Syncfusion.Dashboard.Service.Base.CoreHelpers.Widget.MapDataProvider();
                case "Card":
                    return new Syncfusion.Dashboard.Service.Base.CoreHelpers.Widget.CardDataBuilder(dashboardObject);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Get the lazy loading schema results
        /// </summary>
        /// <param name="parent">parent Id of schema</param>
        /// <param name="values">schema results</param>
        /// <param name="isForTreeview">isForTreeview</param>
        /// <returns>Schema results</returns>
        public object GetLazySchemaResults(string parent, IEnumerable<TreeViewInfo> values, bool isForTreeview = false)
        {
            Dictionary<string, List<TreeViewInfo>> dataset = new Dictionary<string, List<TreeViewInfo>>();
            // Without the tree flag the JSON is one object keyed by parent whose value is the
            // list, or null when values is null.
            dataset.Add(parent, values != null ? values.ToList() : null);

            // With the tree flag, the result is instead a list of schema folder nodes, empty when
            // values is null.
            if (isForTreeview)
            {
                List<object> data = new List<object>();
                if (values != null)
                {
                    values.ToList().ForEach(value =>
                    {
                        // Each schema becomes an expandable folder node; "dbo" gives id
                        // "container_schema_dbo". viewType "Schema" with an empty rootName matches
                        // what GetTreeViewDataSource tests to list a schema's categories.
                        data.Add(new
                        {
                            id = string.Format("{0}{1}", "container_schema_", EscapeSelector(value.Name)),
                            parent = value.Name,
                            text = value.Name,
                            hasChildren = true,
                            value = new { schemaName = value.Name, viewType = "Schema", rootName = String.Empty },
                            spriteCssClass = "e-designer-query-treeview e-designer-content-icon e-reportdesigner-dataset-folder",
                        });
                    });
                }

                return this._serializer.Serialize(data);
            }
            return this._serializer.Serialize(dataset);
        }

        /// <summary>
        /// Gets the table tree view data sorce.
        /// </summary>
        /// <param name="rootName">Name of the root.</param>
        /// <param name="isVisible">isVisible</param>
        /// <param name="aliasName">Name of the alias.</param>
        /// <param name="parentId">The parent id.</param>
        /// <param name="values">The values.</param>
        /// <param name="expandedColumnList">The expanded column list.</param>
        /// <returns>returns tree view datasource</returns>
        public List<object> GetTableTreeViewDataSorce(string rootName, bool isVisible, string aliasName, string parentId, IEnumerable<TreeViewInfo> values, List<DataSourceField> expandedColumnList)
        {
            var data = new List<object>();

            // An empty parentId lists the root table's columns; otherwise the values are children
            // of a nested column and get alias-qualified names.
            if (string.IsNullOrEmpty(parentId))
            {
                if (values != null)
                {
                    values.ToList().ForEach(val =>
                    {
                        object href = null;
                        // A hyperlink column is one whose ParentFieldId equals this column's name;
                        // when one exists, the node's value describes the link instead of the
                        // column.
                        DataSourceField hyperLink = expandedColumnList?.FirstOrDefault(i => i.ParentFieldId == val.Name);
                        if (hyperLink != null)
                        {
                            // The link object keeps this column as the display field and adds the
                            // expanded field's name and desired type.
                            href = new { appearsAs = val.Name, rootName = rootName, displayField = val.Name, href = val.Url, visibleType = hyperLink.DesiredType.ToString(), visibleField = hyperLink.Name };
                        }

                        // The whole "container_root_column" string is escaped, so root "Orders"
                        // and column "Ship Date" give "container_Orders_Ship__space__Date".
                        // childSet is true when an expanded column has this name as
                        // UniqueColumnName and null when expandedColumnList is null. Without a
                        // link, value is the plain column description unless that expanded column
                        // has a Name, in which case value is null.
                        data.Add(new
                            {
                            id = EscapeSelector(string.Format("container_{0}_{1}", rootName, val.Name)),
                            parent = val.Name,
                            hasChildren = !string.IsNullOrEmpty(val.Url),
                            childSet = expandedColumnList?.Any(i => i.UniqueColumnName == val.Name),
                            cssClasses = string.Format("{0} {1}", this.getColStyle(val.DataType), "e-designer-query-treeview"),
                            value = href == null
                            ? expandedColumnList?.FirstOrDefault(i => i.UniqueColumnName == val.Name)?.Name == null ? new { colName = val.Name, rootName = rootName, columnName = val.Name, url = val.Url, DataType = val.DataType } : null
                            : href,
                            showCheckbox = isVisible ? "e-reportdesigner-dataset-column-select" : "e-reportdesigner-dataset-column-deselect"
                            });
                    });
                }
            }
            else
            {
                if (values != null)
                {
                    values.ToList().ForEach(val =>
                    {
                        // Entries named "Name" or "Ref" are left out of nested listings.
                        if (val.Name != "Name" && val.Name != "Ref")
                        {
                            // parent is the escaped parentId, matching ids built the same way.
                            // columnName and the childSet test use the alias-qualified name, so
                            // alias "c" and column "City" give "c.City". isVisible only chooses
                            // the select or deselect class for each node.
                            data.Add(new
                                {
                                id = EscapeSelector(string.Format("{0}_{1}", parentId, val.Name)),
                                parent = EscapeSelector(parentId),
                                text = val.Name,
                                hasChildren = !string.IsNullOrEmpty(val.Url),
                                childSet = expandedColumnList?.Any(i => i.UniqueColumnName == string.Format("{0}.{1}", aliasName, val.Name)),
                                cssClasses = string.Format("{0} {1}", this.getColStyle(val.DataType), "e-designer-query-treeview"),

                                value = new
                                {
                                    appearsAs = val.Name,
                                    columnName = string.Format("{0}.{1}", aliasName, val.Name),
                                    rootName = rootName,
                                    aliasName = aliasName,
                                    href = val.Url,
                                    dataType = val.DataType
                                },
                                showCheckbox = isVisible ? "e-reportdesigner-dataset-column-select" : "e-reportdesigner-dataset-column-deselect"
                                });
                        }
                    });
                }
            }

            return data;
        }

        /// <summary>
        /// Get the tree view datasource
        /// </summary>
        /// <param name="rootName">root names</param>
        /// <param name="isColumn">is node column</param>
        /// <param name="viewType">view type </param>
        /// <param name="schemaName">schema name</param>
        /// <param name="values">tree view schema</param>
        /// <returns>returns tree view result</returns>
        public object GetTreeViewDataSource(string rootName, string isColumn, string viewType, string schemaName, IEnumerable<TreeViewInfo> values)
        {
            var data = new List<object>();
            // isColumn is compared to the exact text "True", which is what bool.ToString produces;
            // "true" or any other text falls to the other branches.
            if (isColumn == "True")
            {
                if (values != null)
                {
                    values.ToList().ForEach(value =>
                    {
                        // Column leaves: id is the escaped "root_column", parent the escaped root,
                        // and the icon class comes from the data type through getColStyle, so each
                        // value needs a DataType.
                        data.Add(new
                            {
                            id = EscapeSelector(string.Format("{0}_{1}", rootName, value.Name)),
                            parent = EscapeSelector(rootName),
                            text = value.Name,
                            value = value.Name,
                            hasChildren = false,
                            spriteCssClass = string.Format("{0} {1}", this.getColStyle(value.DataType), "e-designer-query-treeview"),
                            });
                    });
                }
            }
            else if (viewType == "Schema")
            {
                // At schema level each value is a category folder; its name is sent back as
                // viewType, with rootName left empty.
                if (values != null)
                {
                    values.ToList().ForEach(value =>
                    {
                        data.Add(
                            new
                            {
                            id = EscapeSelector(string.Format("{0}_{1}", rootName, value.Name)),
                            parent = EscapeSelector(rootName),
                            text = value.Name,
                            name = value.Name,
                            hasChildren = true,
                            value = new { schemaName = schemaName, viewType = value.Name, rootName = string.Empty },
                            spriteCssClass = "e-designer-query-treeview e-designer-content-icon e-reportdesigner-dataset-schema-column",
                            });
                    });
                }
            }
            else
            {
                // Otherwise the values are tables or views: draggable nodes whose value names the
                // table as rootName and keeps the incoming viewType.
                if (values != null)
                {
                    values.ToList().ForEach(value =>
                    {
                        data.Add(
                            new
                            {
                            id = EscapeSelector(string.Format("{0}_{1}", rootName, value.Name)),
                            parent = EscapeSelector(rootName),
                            text = value.Name,
                            name = value.Name,
                            hasChildren = true,
                            value = new { schemaName = schemaName, viewType = viewType, rootName = value.Name },
                            htmlAttributes = new { @class = "ej-table-drag" },
                            spriteCssClass = "e-designer-query-treeview e-designer-content-icon e-reportdesigner-dataset-schema"
                            });
                    });
                }
            }

            // Every branch returns a JSON array string, empty when values is null.
            return this._serializer.Serialize(data);
        }

        /// <summary>
        /// Get the specific tree view column
        /// </summary>
        /// <param name="value">schema column</param>
        /// <returns>returns schema column</returns>
        private string getColStyle(string value)
        {
            // Any type not listed falls back to the misc icon.
            string style = "e-reportdesigner-dataset-misc";

            // Matching is on the lower-cased name, so "NVARCHAR" and "nvarchar" agree; value must
            // not be null.
            switch (value.ToLower())
            {
                case "datetime":
                case "smalldatetime":
                case "date":
                    style = "e-reportdesigner-dataset-datetime";
                    break;
                case "tinyint":
                case "smallint":
                case "int":
                case "bigint":
                case "smallmoney":
                case "money":
                case "numeric":
                case "integer":
                case "real":
                case "float":
                    style = "e-reportdesigner-dataset-number";
                    break;
                case "bit":
                case "boolean":
                    style = "e-reportdesigner-dataset-boolean";
                    break;
                case "varchar":
                case "nvarchar":
                case "nchar":
                case "char":
                    style = "e-reportdesigner-dataset-char";
                    break;
                case "text":
                case "ntext":
                case "string":
                    style = "e-reportdesigner-dataset-string";
                    break;
            }

            // Every result carries the shared content-icon class, e.g. "int" gives
            // "e-designer-content-icon e-reportdesigner-dataset-number".
            return "e-designer-content-icon " + style;
        }

        /// <summary>
        /// Get the widget datasource
        /// </summary>
        /// <param name="queryResultTable">Query Result Table</param>
        /// <param name="fieldInfo">Field Info object</param>
        /// <param name="controlType">Widget type</param>
        /// <returns>returns widget datasource </returns>
        public object GetData(QueryResultTable queryResultTable, List<FieldInfo> fieldInfo, string controlType)
        {
            // Formatting applies only when some field has a MeasureFormatting and the control is
            // not Chart, RadialGauge, Card, Grid, ComboBox, ListBox or HeatMap; those controls,
            // and any table with no formats, get raw table JSON.
            if (fieldInfo.Any(i => i.MeasureFormatting != null) && controlType != "Chart" &&
                controlType != "RadialGauge" && controlType != "Card" && controlType != "Grid" && controlType != "ComboBox" && controlType != "ListBox" && controlType != "HeatMap")
            {
                // Map controls get raw JSON here even when formats exist; their formatted table
                // and range are produced by GetFormattedData.
                if (controlType == "ChoroplethMap" ||
                    controlType == "BubbleMap" || controlType == "TreeMap")
                {
                    return Syncfusion.Dashboard.Core.JsonRepository.JsonQueryTableHelper.ToJsonString(queryResultTable);
                }

                Dictionary<string, object> outputValue = new Dictionary<string, object>();
                // For the remaining control types, ApplyMeasureFormatting writes formatted strings
                // into the rows and returns the table JSON under "data".
                outputValue = ApplyMeasureFormatting(queryResultTable, fieldInfo, controlType);
                return outputValue["data"];
            }
            else
            {
                return Syncfusion.Dashboard.Core.JsonRepository.JsonQueryTableHelper.ToJsonString(queryResultTable);
            }
        }

        /// <summary>
        /// Get formatted data
        /// </summary>
        /// <param name="queryResultTable">Query Result Table data</param>
        /// <param name="fieldInfo">Field Info object</param> 
        /// <param name="controlType">Widget type</param>
        /// <returns>Returns widget data</returns>
        public object GetFormattedData(QueryResultTable queryResultTable, List<FieldInfo> fieldInfo, string controlType)
        {
            Dictionary<string, object> outputValue = new Dictionary<string, object>();
            Dictionary<string, object> output = new Dictionary<string, object>();
            // && binds tighter than ||, so BubbleMap and TreeMap always take this branch while
            // ChoroplethMap also needs at least one MeasureFormatting.
            if (fieldInfo.Any(i => i.MeasureFormatting != null) && controlType == "ChoroplethMap" ||
               controlType == "BubbleMap" || controlType == "TreeMap")
            {
                Dictionary<string, object> value = new Dictionary<string, object>();
                value = ApplyMeasureFormatting(queryResultTable, fieldInfo, controlType);

                // ApplyMeasureFormatting adds these three keys for the three map types, and only
                // those types reach this branch, so the lookups succeed.
                outputValue.Add("formatdata", value["formatdata"]);
                outputValue.Add("formatminvalue", value["formatminvalue"]);
                outputValue.Add("formatmaxvalue", value["formatmaxvalue"]);
            }
            else
            {
                // Every other case returns the same three keys with null values.
                outputValue.Add("formatdata", null);
                outputValue.Add("formatminvalue", null);
                outputValue.Add("formatmaxvalue", null);
            }

            return outputValue;
        }

        /// <summary>
        /// Apply measure format.
        /// </summary>
        /// <param name="QueryResultTable">Query Result Table data</param>
        /// <param name="_fieldInfo">Field Info object</param>
        /// <param name="controlType">Widget type</param>
        /// <returns>Returns measure formatting</returns>
        public Dictionary<string, object> ApplyMeasureFormatting(QueryResultTable QueryResultTable, List<FieldInfo> _fieldInfo, string controlType)
        {
            object ReturnObj = new object();
            Dictionary<string, object> returnDictObj = new Dictionary<string, object>();
            // A clone is used so columns that carry a format can be retyped to String before the
            // rows are copied in.
            QueryResultTable dtCloned = QueryResultTable.Clone(QueryResultTable);
            Dictionary<string, MeasureFormatting> measureFormats = new Dictionary<string, MeasureFormatting>();
            List<decimal> dataValues = new List<decimal>();
            MeasureFormatting mFormats = new MeasureFormatting();

            // Pairs column i with _fieldInfo[i], so fieldInfo must be in column order with at
            // least as many entries; a repeated column name makes measureFormats.Add throw.
            for (int i = 0; i < dtCloned.Columns.Count; i++)
            {
                measureFormats.Add(dtCloned.Columns[i].ColumnName.ToString(), _fieldInfo[i].MeasureFormatting);
                if (measureFormats[dtCloned.Columns[i].ColumnName.ToString()] != null)
                {
                    dtCloned.Columns[i].DataType = Core.SimplifiedDataType.String;
                }
            }

            // The source rows are added to the clone after the column types are changed.
            QueryResultTable.Rows.ToList().ForEach(i => dtCloned.AddRow(i));

            foreach (QueryResultRow rowCount in dtCloned.Rows)
            {
                foreach (QueryResultColumn colCount in dtCloned.Columns)
                {
                    // Columns without a format are left untouched.
                    mFormats = measureFormats[colCount.ColumnName];
                    string strValue = null;
                    if (mFormats != null)
                    {
                        decimal tempValue = 0;

                        // Values are read from, and later written to, the QueryResultRow stored at
                        // index 0 of each cloned row.
                        object r = (rowCount.GetValue(0) as QueryResultRow).GetValue(colCount.ColumnName.ToString());

                        if (!(r is DBNull) && r != null)
                        {

                            // Text that does not parse as a decimal in the current culture leaves
                            // tempValue at 0, which is then formatted and collected like a real
                            // zero.
                            decimal.TryParse(r.ToString(), out tempValue);

                            // For TreeMap only the last field that has a summary type and Day date
                            // format feeds the range list; for other controls every formatted
                            // value does. A TreeMap with formatted Sales and Profit columns, where
                            // Profit is that field, gathers only Profit values.
                            if (controlType == "TreeMap" && _fieldInfo?.LastOrDefault(i => i.SummaryTypeEnum != SummaryType.NONE && i.DateTimeFormat == DateTimeFormat.Day).UniqueColumnName == colCount.ColumnName || controlType != "TreeMap")
                            {
                                dataValues.Add(tempValue);
                            }

                            // The cell is replaced by its formatted text, e.g. 1500 with an Auto
                            // unit becomes "1.50K" under an en-US culture.
                            strValue = this.GetFormattedText(tempValue, mFormats);
                            (rowCount.GetValue(0) as QueryResultRow).SetValue(colCount.ColumnName.ToString(), strValue.ToString());
                        }
                        else
                        {
                            // Null or DBNull cells become the number 0, unformatted, and enter the
                            // range, except in TreeMap columns other than the chosen field, which
                            // keep their original value.
                            if (controlType == "TreeMap" && _fieldInfo?.LastOrDefault(i => i.SummaryTypeEnum != SummaryType.NONE && i.DateTimeFormat == DateTimeFormat.Day).UniqueColumnName == colCount.ColumnName || controlType != "TreeMap")
                            {
                                (rowCount.GetValue(0) as QueryResultRow).SetValue(colCount.ColumnName.ToString(), tempValue);
                                dataValues.Add(tempValue);
                            }
                            else
                            {
                                (rowCount.GetValue(0) as QueryResultRow).SetValue(colCount.ColumnName.ToString(), r);
                            }
                        }
                    }
                }
            }

            // Map controls also receive the formatted smallest and largest collected values.
            if (controlType == "ChoroplethMap" ||
                controlType == "BubbleMap" || controlType == "TreeMap")
            {
                decimal minValue = 0;
                decimal maxValue = 0;
                string minValueFormatted = null;
                string maxValueFormatted = null;
                // If no value was collected, both range strings stay null.
                if (dataValues.Count != 0)
                {
                    // The range spans every collected value across all columns, e.g. 1500 and
                    // 2500000 with an Auto format give "1.50K" and "2.50M".
                    minValue = Convert.ToDecimal(dataValues.Min());
                    maxValue = Convert.ToDecimal(dataValues.Max());
                    if (measureFormats.Any(i => i.Value != null))
                    {
                        // For maps other than TreeMap the range is formatted with the first
                        // non-null column format found.
                        var mFormat = controlType == "TreeMap" ? measureFormats[_fieldInfo?.LastOrDefault(i => i.SummaryTypeEnum != SummaryType.NONE && i.DateTimeFormat == DateTimeFormat.Day).UniqueColumnName] : measureFormats.Values.FirstOrDefault(i => i != null);
                        if (mFormat != null)
                        {
                            minValueFormatted = GetFormattedText(minValue, mFormat);
                            maxValueFormatted = GetFormattedText(maxValue, mFormat);
                        }
                    }
                }


                // The table passed in, not the clone, is serialized.
                ReturnObj = Syncfusion.Dashboard.Core.JsonRepository.JsonQueryTableHelper.ToJsonString(QueryResultTable);
                returnDictObj.Add("formatdata", ReturnObj);
                returnDictObj.Add("formatminvalue", minValueFormatted);
                returnDictObj.Add("formatmaxvalue", maxValueFormatted);
            }
            else
            {
                // Other controls get the table JSON under "data" only, with no range keys.
                ReturnObj = Syncfusion.Dashboard.Core.JsonRepository.JsonQueryTableHelper.ToJsonString(QueryResultTable);
                returnDictObj.Add("data", ReturnObj);
            }

            return returnDictObj;
        }

        /// <summary>
        /// Gets formatted text
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="measureFormats">Measure formatting</param>
        /// <returns>Formatted Text</returns>
        public string GetFormattedText(decimal value, MeasureFormatting measureFormats)
        {
            // Without formatting the plain decimal text is returned, with no prefix, suffix or
            // unit.
            if (measureFormats == null)
            {
                return value.ToString();
            }

            decimal formattedVal = value;
            string appendVal = "";
            // divValue is one, so the None and Percentage paths keep the value's magnitude; the P
            // specifier itself multiplies by 100.
            var divValue = decimal.One;
            decimal thousands = Convert.ToDecimal(Math.Pow(10, 3));
            decimal millions = Convert.ToDecimal(Math.Pow(10, 6));
            decimal billions = Convert.ToDecimal(Math.Pow(10, 9));

            // Percentages skip unit scaling entirely.
            if (measureFormats.FormatType != MeasureFormatting.DataValueFormat.Percentage)
            {
                switch (measureFormats.Unit)
                {
                    // Auto picks the largest unit the magnitude reaches, treating negatives the
                    // same way: 999 stays as is, 1000 gives 1 with "K", -2500000 gives -2.5 with
                    // "M". Auto values are not rounded here; GetStringFormat sets two decimals.
                    case MeasureFormatting.NumberFormat.Auto:
                        if ((value >= thousands && value < millions) || (value <= -thousands && value > -millions))
                        {
                            formattedVal = value / thousands;
                            appendVal = "K";
                        }
                        else if ((value >= millions && value < billions) || (value <= -millions && value > -billions))
                        {
                            formattedVal = value / millions;
                            appendVal = "M";
                        }
                        else if (value >= billions || value <= -billions)
                        {
                            formattedVal = value / billions;
                            appendVal = "B";
                        }

                        break;
                    case MeasureFormatting.NumberFormat.None:
                        formattedVal = (value / divValue);
                        break;
                    case MeasureFormatting.NumberFormat.K:
                        // Fixed units round to DecimalPoints before formatting. This K unit
                        // appends lowercase "k", whereas Auto appends "K".
                        formattedVal = Math.Round((value / thousands), measureFormats.DecimalPoints);
                        appendVal = "k";
                        break;
                    case MeasureFormatting.NumberFormat.M:
                        formattedVal = Math.Round((value / millions), measureFormats.DecimalPoints);
                        appendVal = "M";
                        break;
                    case MeasureFormatting.NumberFormat.B:
                        formattedVal = Math.Round((value / billions), measureFormats.DecimalPoints);
                        appendVal = "B";
                        break;
                }
            }
            else
            {
                // Keeps two more decimals than shown because the P specifier shifts two digits:
                // 0.12345 with one decimal point rounds to 0.123 and displays as 12.3 with a
                // percent sign.
                formattedVal = Math.Round((value / divValue), measureFormats.DecimalPoints + 2);
            }

            // GetStringFormat sets DecimalPoints to 2 on measureFormats when the unit is Auto,
            // which affects the separator rule below and any later call with the same object.
            string stringFormat = GetStringFormat(formattedVal, measureFormats);
            // The culture comes from measureFormats.Culture; a name CreateSpecificCulture does not
            // recognise makes it throw.
            string StrVal = formattedVal.ToString(stringFormat, CultureInfo.CreateSpecificCulture(measureFormats.Culture));
            if (measureFormats.FormatType != MeasureFormatting.DataValueFormat.Percentage)
            {
                string currentDecimalVal = measureFormats.DecimalSeparator.CurrentValue;
                string aliasDecimalVal = measureFormats.DecimalSeparator.AliasValue;
                string currentGroupVal = measureFormats.GroupSeparator.CurrentValue;
                string aliasGroupVal = measureFormats.GroupSeparator.AliasValue;
                // Separators are swapped only when both culture values are set and at least one
                // alias differs from them.
                bool isChanged = currentDecimalVal != aliasDecimalVal || currentGroupVal != aliasGroupVal;
                if (currentDecimalVal != null && currentGroupVal != null && isChanged == true)
                {
                    // Example: en-US "1,234.50" with alias "," for decimals and "." for groups
                    // splits at ".", rewrites the integer part to "1.234" and rejoins as
                    // "1.234,50". Every character of the decimal string acts as a split point.
                    string[] valSplit = StrVal.Split(currentDecimalVal.ToCharArray());
                    valSplit[0] = valSplit[0].Replace(currentGroupVal, aliasGroupVal);
                    // With no decimal part, the alias decimal separator is still appended when
                    // DecimalPoints is not zero.
                    StrVal = valSplit.Length > 1 ? valSplit[0] + aliasDecimalVal + valSplit[1] : measureFormats.DecimalPoints != 0 ? valSplit[0] + aliasDecimalVal : valSplit[0];
                }
            }
            // Prefix and suffix wrap the number and unit letter, e.g. prefix "$" gives "$1.23M".
            return measureFormats?.Prefix + StrVal + appendVal + measureFormats?.Suffix;
        }

        /// <summary>
        /// Gets formatted text
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="measureFormats">Measure formatting</param>
        /// <returns>Formatted Text</returns>
        public List<object> GetFormattedValue(decimal value, MeasureFormatting measureFormats)
        {
            List<object> formattedList = new List<object>();
            // Returns a one-element list holding the raw value when there is no format; otherwise
            // three elements: display text, scaled number and unit letter.
            if (measureFormats == null)
            {
                formattedList.Add(value);
                return formattedList;
            }

            decimal formattedVal = value;
            string appendVal = "";
            var divValue = decimal.One;
            decimal thousands = Convert.ToDecimal(Math.Pow(10, 3));
            decimal millions = Convert.ToDecimal(Math.Pow(10, 6));
            decimal billions = Convert.ToDecimal(Math.Pow(10, 9));

            if (measureFormats.FormatType != MeasureFormatting.DataValueFormat.Percentage)
            {
                switch (measureFormats.Unit)
                {
                    // Same scaling as GetFormattedText.
                    case MeasureFormatting.NumberFormat.Auto:
                        if ((value >= thousands && value < millions) || (value <= -thousands && value > -millions))
                        {
                            formattedVal = value / thousands;
                            appendVal = "K";

                        }
                        else if ((value >= millions && value < billions) || (value <= -millions && value > -billions))
                        {
                            formattedVal = value / millions;
                            appendVal = "M";
                        }
                        else if ((value >= billions) || (value <= -billions))
                        {
                            formattedVal = value / billions;
                            appendVal = "B";
                        }
                        break;
                    case MeasureFormatting.NumberFormat.None:
                        formattedVal = value / divValue;
                        break;
                    case MeasureFormatting.NumberFormat.K:
                        formattedVal = Math.Round((value / thousands), measureFormats.DecimalPoints);
                        // Here the fixed K unit appends uppercase "K", matching Auto.
                        appendVal = "K";
                        break;
                    case MeasureFormatting.NumberFormat.M:
                        formattedVal = Math.Round((value / millions), measureFormats.DecimalPoints);
                        appendVal = "M";
                        break;
                    case MeasureFormatting.NumberFormat.B:
                        formattedVal = Math.Round((value / billions), measureFormats.DecimalPoints);
                        appendVal = "B";
                        break;
                }
            }
            else
            {
                formattedVal = Math.Round((value / divValue), measureFormats.DecimalPoints + 2);
            }

            string stringFormat = GetStringFormat(formattedVal, measureFormats);
            // Prefix and suffix are joined before the separator swap here, so the swap also sees
            // their text.
            string StrVal = measureFormats?.Prefix + formattedVal.ToString(stringFormat, CultureInfo.CreateSpecificCulture(measureFormats.Culture)) + appendVal + measureFormats?.Suffix;
            string currentDecimalVal = measureFormats.DecimalSeparator.CurrentValue;
            string aliasDecimalVal = measureFormats.DecimalSeparator.AliasValue;
            string currentGroupVal = measureFormats.GroupSeparator.CurrentValue;
            string aliasGroupVal = measureFormats.GroupSeparator.AliasValue;
            // Unlike GetFormattedText, this swap also runs for percentages.
            bool isChanged = currentDecimalVal != aliasDecimalVal || currentGroupVal != aliasGroupVal;
            if (currentDecimalVal != null && currentGroupVal != null && isChanged == true)
            {
                string[] valSplit = StrVal.Split(currentDecimalVal.ToCharArray());
                valSplit[0] = valSplit[0].Replace(currentGroupVal, aliasGroupVal);
                StrVal = valSplit.Length > 1 ? valSplit[0] + aliasDecimalVal + valSplit[1] : measureFormats.DecimalPoints != 0 ? valSplit[0] + aliasDecimalVal : valSplit[0];
            }

            // The second element is the scaled, rounded number before culture formatting, e.g. 2.5
            // for 2500000 with an M unit.
            formattedList.Add(StrVal);
            formattedList.Add(formattedVal);
            formattedList.Add(appendVal);

            return formattedList;
        }

        /// <summary>
        /// Get String format 
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="properties">properties</param>
        /// <returns>returns String</returns>
        private string GetStringFormat(decimal value, MeasureFormatting properties)
        {
            StringBuilder stringExtensions = new StringBuilder();
            if (properties != null)
            {
                // Auto always sets two decimals, and this writes back to the caller's
                // MeasureFormatting object.
                if (properties.Unit == MeasureFormatting.NumberFormat.Auto)
                {
                    properties.DecimalPoints = 2;
                }

                // Currency, Number and Percentage map to the C, N and P standard specifiers with
                // DecimalPoints as precision, so Number with 3 gives "N3"; any other type gives an
                // empty format, which decimal.ToString treats as general formatting.
                switch (properties.FormatType)
                {
                    case MeasureFormatting.DataValueFormat.Currency:
                        stringExtensions.Append("C");
                        stringExtensions.Append(properties.DecimalPoints);
                        break;
                    case MeasureFormatting.DataValueFormat.Number:
                        stringExtensions.Append("N");
                        stringExtensions.Append(properties.DecimalPoints);
                        break;
                    case MeasureFormatting.DataValueFormat.Percentage:
                        stringExtensions.Append("P");
                        stringExtensions.Append(properties.DecimalPoints);
                        break;
                    default:
                        stringExtensions.Append(string.Empty);
                        break;
                }
            }

            StringBuilder format = stringExtensions;
            // For Auto, whole-number values drop their decimals: 2000 scaled to 2 turns "N2" into
            // "N0", so GetFormattedText shows "2K", while 1.5 keeps "N2" and shows "1.50K".
            // Percentages keep their precision.
            if (properties.Unit == MeasureFormatting.NumberFormat.Auto && properties.DecimalPoints != 0)
            {
                if (value == decimal.Zero || value == (decimal)System.Convert.ToInt64(value) || (value % properties.DecimalPoints == decimal.Zero))
                {
                    if (properties.FormatType != MeasureFormatting.DataValueFormat.Percentage)
                    {
                        format = stringExtensions.Replace(properties.DecimalPoints.ToString(), "0");
                    }
                }
            }

            return format.ToString();
        }
    }
}

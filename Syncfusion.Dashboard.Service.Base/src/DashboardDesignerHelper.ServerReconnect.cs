/*
 * Reconnects a saved dashboard data source to its server and reports whether its saved tables and
 * fields still match the server. A new connection is built from the posted data source and the
 * server schema is read from it. The saved tables are then checked against the server, by matching
 * procedures in extract mode or by table existence otherwise, and each matched table's live fields
 * are compared with the saved ones. For code view, only the first table's custom query is
 * validated. The result is an anonymous object whose valid, schemasAndTables and isNewFields
 * members are strings.
 */
using Newtonsoft.Json;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.CoreHelpers;
using Syncfusion.Dashboard.Web.Data.Handler;
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Dashboard.Base.Serialization;
using DataSource = Syncfusion.Dashboard.Core.DataSources.DataSource;

namespace Syncfusion.Dashboard.Service.Base
{
    public partial class DashboardDesignerHelper
    {
        /// <summary>
        /// isCodeView is compared with the exact strings "False" and "True". jsonResult must hold
        /// "schemas" and "extractionDetails" in extract mode, and "visibleColumns" for the Jalritia
        /// provider.
        /// </summary>
        private object ServerTypeReconnect(Dictionary<string, object> jsonResult, Syncfusion.Dashboard.Web.Serialization.Model.DataSources.DataSource datasource, string dsID, string isCodeView, CoreConfigurationHelper coreHelper)
        {
            object response = new object();
            var dataProvider = new DataProvider(datasource);
            // The plugin is chosen from the data source's provider, and the connection is built
            // against the current DashboardObject.
            var pluginConnection = coreHelper.GetConnectionPlugin(GetConnectionId(datasource.Provider)).BuildNewConnection(DashboardObject);
            pluginConnection.Name = datasource.Name;
            // Porting applies the data provider's stored connection extension to the plugin
            // connection. The result is the connection used for every schema and table query
            // below.
            var connection = new ConnectionPorter(pluginConnection).PortConnection(dataProvider.GetConnectionExtension());
            var dashboardObject = DashboardObject as DashboardContainer;
            // This validation and the schema reads below block on .Result, so the whole method
            // runs synchronously on the calling thread.
            var validateConnection = pluginConnection.IsConnectionValidAsync();
            // Schemas stay null unless validation returned true. Extract mode reads the schema
            // with isExtractMode set, and other modes pass no details. Each element is a category
            // such as "Stored Procedures" or "Views", whose Tables are searched by Id and Schema
            // below.
            var schemas = validateConnection?.Result != null && validateConnection.Result == true ? (datasource.Mode?.ToLower() == "extract" ? connection?.GetSchemaAsync(null, new SchemaDetails { isExtractMode = true }).Result?.Categories : connection?.GetSchemaAsync(null, null)?.Result?.Categories) : null;
            // The dashboard's data source with the same id supplies the saved tables and fields
            // that are checked against the server.
            var predataSource = dashboardObject?.DataSources?.FirstOrDefault(i => i.Id.Equals(dsID));
            // The first saved table gives the starting category used in schema lookups:
            // procedures, views, or tables otherwise; each lookup below resets it per table.
            var Sptype = predataSource?.Tables?.FirstOrDefault() is DataSourceProgrammabilityTable ? "Stored Procedures" : (predataSource?.Tables?.FirstOrDefault() is DataSourceViewTable ? "Views" : "Tables");
            var tables = predataSource?.Tables?.Select(table => table.Name)?.ToList();
            // Only a source with saved tables is checked.
            if (tables.Count > 0 && isCodeView == "False")
            {
                // Extract mode with no schema, which means the connection was invalid or returned
                // nothing, cannot be checked and is reported invalid at once.
                if (datasource.Mode?.ToLower() == "extract" && schemas == null)
                {
                    response = new { valid = "False" };
                }
                else if (datasource.Mode?.ToLower() == "extract")
                {
                    // The posted schema tree is ported into nested TableSchemaInfo entries. A
                    // child entry named "Procedures" holds one entry per procedure, each with its
                    // ParentSchemaName.
                    var responseObject = jsonResult["schemas"];
                    var tableSchemas = PortTableSchema(JsonConvert.DeserializeObject<List<SelectedTableSchema>>(responseObject.ToString()));
                    // The clone, emptied of its tables, becomes a scratch source that receives
                    // only the procedures rebuilt from the server.
                    var sampletable = predataSource?.Clone(false) as DataSource;
                    sampletable.RemoveAllTable();
                    var schemasAndTables = new Dictionary<string, List<string>>();
                    // IsTableExist maps each schema name to the saved tables found under it. This
                    // map is sent back to the client in the valid response.
                    schemasAndTables = (connection as ConnectionBase).IsTableExist(tables);
                    var tableSchemaInfo = new List<TableSchemaInfo>();
                    foreach (var schemaInfo in tableSchemas)
                    {
                        foreach (var table in schemaInfo.ColumnSchemaInfoCollection)
                        {
                            if (table.ColumnName == "Procedures")
                            {
                                foreach (var table1 in table.ColumnSchemaInfoCollection)
                                {
                                    // Saved procedure tables are named as the procedure, then "_",
                                    // then the schema, so procedure GetOrders under schema dbo
                                    // matches "GetOrders_dbo". The schema name is copied down so
                                    // the lookup below can filter by it.
                                    if (tables.Contains(table1.ColumnName + "_" + table.ParentSchemaName))
                                    {
                                        table1.SchemaName = table.ParentSchemaName;
                                        tableSchemaInfo.Add(table1);
                                    }
                                }
                            }
                        }
                    }
                    // Procedures are rebuilt only if at least one saved procedure matched;
                    // otherwise the scratch source stays empty.
                    if (tableSchemaInfo.Count > 0)
                    {
                        var exctractTable = JsonConvert.DeserializeObject<ExtractionModeDetails>(jsonResult["extractionDetails"].ToString());
                        var dataSourceId = sampletable.Id;
                        // The connection is registered with the dashboard while the procedure
                        // tables are added and built, and is removed by id afterwards.
                        DashboardObject.Connections.Add(connection as ConnectionBase);
                        var schema = schemas.FirstOrDefault(i => i.Id == "Stored Procedures");
                        foreach (var spTable in tableSchemaInfo)
                        {
                            SchemaTable schemaTable = null;
                            // The procedure is looked up by programmability id and schema.
                            schemaTable = schema.Tables.FirstOrDefault(i => (i as SchemaProgrammabilityTable).ProgrammabilityId.Equals(spTable.ColumnName) && i.Schema.Equals(spTable.SchemaName));
                            sampletable.AddTable(schemaTable, dataSourceId);
                        }
                        // Parameter values come from the posted extraction details, matched by
                        // table name with type "Procedures" and then by parameter id. A null flag
                        // sets IsNull; otherwise the posted value is assigned.
                        foreach (DataSourceTable table in sampletable.Tables)
                        {
                            if (table is DataSourceProgrammabilityTable)
                            {
                                var otherdata = exctractTable.SelectedTables.FirstOrDefault(i => i.tableName == table.Name && i.type == "Procedures");
                                foreach (DataSourceProgrammabilityParameter para in (table as DataSourceProgrammabilityTable)?.Parameters)
                                {

                                    var inputData = otherdata.parameters.FirstOrDefault(i => i.columnName == para.Id);
                                    if (inputData.isNull)
                                    {
                                        para.IsNull = inputData.isNull;
                                    }
                                    else
                                    {
                                        para.Value.Value = inputData.paramter;
                                    }
                                }
                                // Source fields are built with the parameters applied, and an
                                // error result is rethrown to the caller.
                                var op = (table as DataSourceProgrammabilityTable)?.BuildSourceFieldsAsync();
                                if (op.Result?.HasError == true)
                                {
                                    throw op.Result.Exception;
                                }
                                (table as DataSourceProgrammabilityTable)?.BuildTemporaryTableAsync();
                            }
                        }
                        DashboardObject.Connections.Remove(connection.Id);
                    }
                    // The result is invalid only when some saved table is missing from the posted
                    // procedures and some saved table is also missing from the scratch source. For
                    // example, with saved tables A_dbo and B_dbo, where only A is posted and
                    // neither is rebuilt, both tests fail and valid is "False".
                    if (!tables.All(tablename => tableSchemas.Any(schema => schema.ColumnSchemaInfoCollection.Any(table => table.ColumnSchemaInfoCollection.Any(name => tablename.Equals(name.ColumnName + "_" + table.ParentSchemaName))))) && !tables.All(tablename => sampletable.Tables.Any(table => tablename.Equals(table.Name))))
                    {
                        response = new { valid = "False" };
                    }
                    else
                    {
                        var newSchema = new List<Syncfusion.Dashboard.Core.Connection.SchemaTable>();
                        bool isNewField = false;
                        // The "Procedures" group is dropped from each posted entry after the check
                        // above. The loop breaks right after each removal, so the collection is
                        // never enumerated after it changes.
                        foreach (var schemaInfo in tableSchemas)
                        {
                            foreach (var table in schemaInfo.ColumnSchemaInfoCollection)
                            {
                                if (table.ColumnName == "Procedures")
                                {
                                    schemaInfo.ColumnSchemaInfoCollection.Remove(table);
                                    break;
                                }
                            }
                        }
                        // Stored procedure ids lose their first character, and this shortened Id
                        // is what the match below joins with the schema.
                        foreach (var schema in schemas.Where(i => i.Id.Equals("Stored Procedures")))
                        {
                            schema.Tables.ForEach(p => p.Id = p.Id.Substring(1));
                        }
                        // For each saved name, every category adds its first table whose Id and
                        // Schema, joined by "_", equal that name, or null if none does. The nulls
                        // are filtered out next.
                        foreach (var item in tables)
                        {
                            schemas.ForEach(catagory => newSchema.Add(catagory.Tables.FirstOrDefault(p => item.Equals(p.Id + "_" + p.Schema))));
                        }
                        newSchema = newSchema.Where(i => i != null)?.ToList();
                        foreach (var table in predataSource?.Tables)
                        {
                            var newTable = newSchema.FirstOrDefault(i => i.Id + "_" + i.Schema == table.Name);
                            if (newTable != null)
                            {
                                var schemaDetails = new SchemaDetails { schemaName = newTable.Schema, tableName = newTable.Id };
                                // The matched server table's category, not the saved table's,
                                // chooses the schema lookup whose fields are appended to the
                                // table.
                                Sptype = (newTable.Category.Id.Equals("Stored Procedures")) ? "Stored Procedures" : (newTable.Category.Id.Equals("Views") ? "Views" : "Tables");
                                var schema = connection?.GetSchemaAsync(Sptype, schemaDetails);
                                newTable.Fields.AddRange(schema.Result.Categories.FirstOrDefault().Tables.FirstOrDefault().Fields);
                            }
                            // isNewFields becomes true, and the scan stops, at the first saved
                            // table that has a field whose source id is absent from the server
                            // fields. The rebuilt procedure tables are then tested the same way,
                            // matching on field name.
                            if (newTable != null && table.Fields.Where(i => !newTable.Fields.Any(j => j.Id == i.SourceQueryField.Id)).ToList().Count > 0)
                            {
                                isNewField = true;
                                break;
                            }
                            var newSPTable = sampletable?.Tables?.FirstOrDefault(i => i.Name == table.Name);
                            if (newSPTable != null && table.Fields.Where(i => !newSPTable.Fields.Any(j => j.Name == i.SourceQueryField.Id)).ToList().Count > 0)
                            {
                                isNewField = true;
                                break;
                            }
                        }
                        response = new { valid = "True", schemasAndTables = _serializer.Serialize(schemasAndTables), isNewFields = isNewField.ToString() };
                    }
                }
                else
                {
                // On this non-extract path, a saved table counts only if its name appears under
                // some schema returned by IsTableExist. An empty map fails at once.
                var schemasAndTables = new Dictionary<string, List<string>>();
                schemasAndTables = (connection as ConnectionBase).IsTableExist(tables);
                if (schemasAndTables.Count == 0 || !tables.All(oldTableName => schemasAndTables.Any(newSchema => newSchema.Value.Any(newTableName => newTableName.Equals(oldTableName)))))
                {
                    response = new { valid = "False" };
                }
                else
                {
                    var newSchema = new List<Syncfusion.Dashboard.Core.Connection.SchemaTable>();
                    bool isNewField = false;
                    // Only the first "Stored Procedures" category is removed, and the loop breaks
                    // at once, so only tables and views are matched below.
                    foreach (var catagory in schemas)
                    {
                        if (catagory.Id == "Stored Procedures")
                        {
                            schemas.Remove(catagory); break;
                        }
                    }
                    // Every existing table name is looked up in every category under its schema
                    // key. Lookups that miss add null, which is removed next.
                    foreach (var schema in schemasAndTables)
                    {
                        schemas.ForEach(catagory => schema.Value.ForEach(table => newSchema.Add(catagory.Tables.FirstOrDefault(p => p.Id.Equals(table) && p.Schema.Equals(schema.Key)))));
                    }
                    newSchema = newSchema.Where(i => i != null)?.ToList();
                    foreach (var table in predataSource?.Tables)
                    {
                        // The match here uses Id alone, without the schema, so the first table
                        // with that name is taken.
                        var newTable = newSchema.FirstOrDefault(i => i.Id == table.Name);
                        // For the Jalritia provider, the posted visibleColumns are read and saved
                        // field names are compared with the Ids of newTable's fields. No schema
                        // lookup is made.
                        if (datasource.Provider.Equals("Jalritia"))
                        {
                            var visibleColumns = JsonConvert.DeserializeObject<List<JalritiaColumns>>(jsonResult["visibleColumns"].ToString());
                            foreach (var field in visibleColumns)
                            {
                                var schemaField = new Syncfusion.Dashboard.Core.Connection.SchemaField(newTable);
                                schemaField.Id = field.Column;
                            }
                            if (table.Fields.Where(i => !newTable.Fields.Any(j => j.Id == i.Name)).ToList().Count > 0)
                            {
                                isNewField = true;
                                break;
                            }
                        }
                        else
                        {
                            // For other providers, the saved table's own kind picks the category
                            // for fetching live fields. isNewFields is then flagged on the first
                            // saved field whose source id is missing.
                            var schemaDetails = new SchemaDetails { schemaName = newTable.Schema, tableName = newTable.Id };
                            Sptype = table is DataSourceProgrammabilityTable ? "Stored Procedures" : (table is DataSourceViewTable ? "Views" : "Tables");
                            var schema = connection?.GetSchemaAsync(Sptype, schemaDetails);
                            newTable.Fields.AddRange(schema.Result.Categories.FirstOrDefault().Tables.FirstOrDefault().Fields);
                            if (table.Fields.Where(i => !newTable.Fields.Any(j => j.Id == i.SourceQueryField.Id)).ToList().Count > 0)
                            {
                                isNewField = true;
                                break;
                            }
                        }
                    }
                    response = new { valid = "True", schemasAndTables = _serializer.Serialize(schemasAndTables), isNewFields = isNewField.ToString() };
                }
            }
            }
            else if (tables.Count > 0 && isCodeView == "True")
            {
                // In code view, only the first table is checked, as a custom query table. The
                // connection validates its query, and the nullable result becomes the valid
                // string.
                var ds = DashboardObject?.DataSources?.Get(dsID);
                bool? isvalid = connection?.IsValidQuery(((ds?.Tables as List<DataSourceTable>)?.FirstOrDefault() as DataSourceCustomQueryTable)?.CustomQuery);
                response = new { valid = isvalid.ToString() };
            }
            else
            {
                // With no saved tables, or with isCodeView neither "False" nor "True", valid is
                // empty.
                response = new { valid = "" };
            }
            return response;
        }
    }
}

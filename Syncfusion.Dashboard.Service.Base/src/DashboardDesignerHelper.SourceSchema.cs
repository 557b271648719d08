/*
 * Builds the schema and tree-view data that a dashboard designer shows for a data-source
 * connection, and fills OAuth settings on a connection's extension. GetChildList and
 * GetTreeViewTableData each resolve a data source and its connection from the request's
 * "dataSetId", fetch a lazy schema through GetSchemaAsync and pass the results to the core
 * configuration helper. GetTreeViewTableData can also splice expanded child fields into the stored
 * data source and then auto-save. GetJsonSourceSchema and PortTableSchema build nested
 * TableSchemaInfo trees, and GetTableSchamas flattens such a tree into tree nodes linked by id and
 * parent. Smaller helpers map plugin ids, spot stored-procedure calls and split such a call into
 * procedure name, schema and parameters.
 */
namespace Syncfusion.Dashboard.Service.Base
{
    #region Namespaces
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using System.Threading;
    using Newtonsoft.Json;
    using Syncfusion.Dashboard.Core;
    using Syncfusion.Dashboard.Core.Connection;
    using Syncfusion.Dashboard.Core.DataSources;
    using Syncfusion.Dashboard.Web.Data.Handler;
    using Syncfusion.Dashboard.Web.Serialization.Data;
    using Syncfusion.Dashboard.Web.Serialization.Helpers;
    using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Data;
#endregion
    /// <summary>
    /// Represents DashboardDesignerHelper class.
    /// </summary>
    public partial class DashboardDesignerHelper
    {
        #region Methods
        
        /// <summary>
        /// Fills the extension with credentials, service identity and limits for the connection
        /// whose Id equals dataSetId, then hands it to that connection through PortConnection;
        /// First throws InvalidOperationException when no connection matches.
        /// </summary>
        private void UpdateJalritiaExtension(Dictionary<string, object> jsonResult, JalritiaExtension jalritiaExtension, string connectionString, string dataSetId)
        {
            var selectedConnection = this.DashboardObject.Connections.First(i => i.Id == dataSetId);

            // The optional "datasource" entry is turned back into text and deserialized; when
            // present, its values take precedence over the connection's identity parameters below.
            var dataSource =
               jsonResult.ContainsKey("datasource") ? JsonConvert.DeserializeObject<Syncfusion.Dashboard.Web.Serialization.Model.DataSources.DataSource>(jsonResult["datasource"].ToString()) : null;
            var parameters = selectedConnection.GetIdentityParameters();

            // The OAuth connection is used only when both the data source and its OAuthConnection
            // exist; otherwise the identity parameters are indexed directly, which throws
            // KeyNotFoundException if "ServiceName" or "ServiceId" is missing.
            string serviceName = dataSource != null && dataSource.OAuthConnection != null ? dataSource.OAuthConnection.Service : parameters["ServiceName"];
            string serviceId = dataSource != null && dataSource.OAuthConnection != null ? dataSource.OAuthConnection.ServiceId : parameters["ServiceId"];

            // "-1" stands in for the user id when there is no signed-in user.
            var userCredential = GetOAuthUserDataForProvider(serviceName, this.UserData?.UserId ?? "-1", serviceName, serviceId, connectionString);
            jalritiaExtension.OauthUserCredential = userCredential;
            jalritiaExtension.Service = serviceName;
            jalritiaExtension.ServiceId = serviceId;
            jalritiaExtension.UserId = this.UserData?.UserId ?? "-1";
            // The stored connection string comes from GetConnectionString; the connectionString
            // argument is used only for the credential lookup above.
            jalritiaExtension.ConnectionString = this.GetConnectionString();
            // Precedence is data source value, then the parsed parameter, then 300; for example,
            // with no data source and CommandTimeout "60" the result is 60. int.Parse throws
            // FormatException on non-numeric text, and a present data source wins even when its
            // value is 0.
            jalritiaExtension.CommandTimeout = dataSource != null ? dataSource.CommandTimeout : parameters.ContainsKey("CommandTimeout") ? int.Parse(parameters["CommandTimeout"]) : 300;
            // Same precedence as the timeout, falling back to 1000 rows when neither source
            // supplies MaxRows.
            jalritiaExtension.MaxRows = dataSource != null ? dataSource.Rows : parameters.ContainsKey("MaxRows") ? int.Parse(parameters["MaxRows"]) : 1000;
            jalritiaExtension.WebUrl = dataSource != null && dataSource.WebUrl != null ? dataSource.WebUrl : parameters["Url"];
            // PortConnection runs last so that the connection receives the fully populated
            // extension.
            this.DashboardObject.Connections.First(i => i.Id == dataSetId).PortConnection(jalritiaExtension);
        }

        /// <summary>
        /// Returns "tableData", "treeData" and "tableName" for one schema node; the keys dataSetId,
        /// schemaName, tableName and viewType must all be present, or a KeyNotFoundException is
        /// thrown.
        /// </summary>
        private Dictionary<string, object> GetChildList(Dictionary<string, object> jsonValue, Syncfusion.Dashboard.CoreHelpers.CoreConfigurationHelper coreHelper)
        {
        string dataSetId = string.Empty;
        string viewType = string.Empty;
        string schemaName = string.Empty;
        string tableName = string.Empty;
        string tableId = string.Empty;
        string rootName = string.Empty;
        string isColumn = string.Empty;
            var result = new Dictionary<string, object>();
            dataSetId = jsonValue["dataSetId"].ToString();
            schemaName = jsonValue["schemaName"].ToString();
            tableName = jsonValue["tableName"].ToString();
            tableId = jsonValue.ContainsKey("tableId") ? jsonValue["tableId"].ToString() : string.Empty;
            viewType = jsonValue["viewType"].ToString();
            // rootName and isColumn are read only as a pair; if either is missing, both stay empty
            // and treeData becomes an empty string.
            if (jsonValue.ContainsKey("rootName") && jsonValue.ContainsKey("isColumn"))
            {
                rootName = jsonValue["rootName"].ToString();
                isColumn = jsonValue["isColumn"].ToString();
            }
            var requiredDS = this.DashboardObject.DataSources.Get(dataSetId);
            // The connection is matched by the resolved data source's Id; the null-conditional
            // operators give null when either the data source or the connection is not found.
            var requiredConnection = this.DashboardObject?.Connections?.FirstOrDefault(i => i.Id.Equals(requiredDS?.Id));
            var schema = new SchemaDetails() { schemaName = schemaName, tableName = tableName };
            // Reading .Result later blocks until the schema task finishes; if no connection was
            // found, schemaCollection is null and .Result throws NullReferenceException.
            var schemaCollection = requiredConnection?.GetSchemaAsync(viewType, schema, true);
            // The lookup key is tableName, or schemaName when tableName is empty; for example,
            // schema "dbo" with table "" looks up "dbo".
            var tableData = coreHelper.GetLazySchemaResults(string.IsNullOrEmpty(tableName) ? schemaName : tableName, schemaCollection.Result?.GetLazyResults(), false);
            result.Add("tableData", tableData);
            // The "tableName" entry actually carries tableId, which is empty when the request has
            // none.
            result.Add("tableName", tableId);
            var treeData = !string.IsNullOrEmpty(rootName) ? coreHelper.GetTreeViewDataSource(rootName, isColumn, viewType, schemaName, schemaCollection.Result?.GetLazyResults()) : string.Empty;
            result.Add("treeData", treeData);
            return result;
        }

        /// <summary>
        /// Produces the same table and tree data as GetChildList, plus "dynamicAliasName" for
        /// renamed fields, and adds tree nodes for expanded columns. When "hasChildExpand" is
        /// "True", it also inserts child fields into the stored table and auto-saves for clientID.
        /// </summary>
        private Dictionary<string, object> GetTreeViewTableData(Dictionary<string, object> jsonValue, Syncfusion.Dashboard.CoreHelpers.CoreConfigurationHelper coreHelper, string clientID = null)
        {
            var schemaName = string.Empty;
            string tableName = string.Empty;
            List<DataSourceField> requiredDSFields = null;
            var result = new Dictionary<string, object>();
            var dsID = jsonValue["dataSetId"].ToString();
            schemaName = jsonValue["schemaName"].ToString();
            tableName = jsonValue["tableName"].ToString();
            var viewType = jsonValue["viewType"].ToString();
            var rootName = jsonValue.ContainsKey("rootName") ? jsonValue["rootName"].ToString() : null;
            // aliasName is null rather than empty when no schema name is given, and it is passed
            // on to the tree builder.
            var aliasName = string.IsNullOrEmpty(schemaName) ? null : schemaName;
            var tableId = jsonValue.ContainsKey("tableId") ? jsonValue["tableId"].ToString() : string.Empty;
            var requiredDS = this.DashboardObject.DataSources.Get(dsID);           
            var requiredConnection = this.DashboardObject?.Connections?.FirstOrDefault(i => i.Id.Equals(requiredDS?.Id));
            var schema = new SchemaDetails() { schemaName = schemaName, tableName = tableName };
            var schemaCollection = requiredConnection?.GetSchemaAsync(viewType, schema, true);
            var dataSource = DashboardObject.DataSources.FirstOrDefault(data => data.Id == dsID);
            var dynamicAliasName = new List<object>();
            // Only stored tables whose Name equals the requested tableName are compared. A field
            // with a ParentFieldId is matched to its parent's schema column rather than to its own
            // name.
            dataSource.Tables.ForEach(table =>
            {
                if (table.Name == schema.tableName)
                {
                    table.Fields.ForEach(field =>
                    {
                        var colName = string.IsNullOrEmpty(field.ParentFieldId) ? field.Name : field.ParentFieldId;
                        var columnName = schemaCollection.Result.LazyResults.FirstOrDefault(col => col.Name == colName);
                        // A name mismatch means the field was renamed. The pair is recorded, and
                        // the schema column takes the field's desired type in lower case, so later
                        // lazy results reflect it. For example, column "cust_nm" shown as
                        // "Customer" yields {columnname: "cust_nm", aliasName: "Customer"}.
                        if (columnName.Name != field.Name)
                        {
                            var tempColumn = new Dictionary<string, object>();
                            tempColumn.Add("columnname", columnName.Name);
                            tempColumn.Add("aliasName", field.Name);
                            dynamicAliasName.Add(tempColumn);
                            columnName.DataType = field.DesiredType.ToString().ToLower();
                        }
                    });
                }
            });
            var tableData = coreHelper.GetLazySchemaResults(string.IsNullOrEmpty(tableName) ? schemaName : tableName, schemaCollection.Result?.GetLazyResults(), false);
            // The optional "expandedList" JSON array of FieldInfo is converted into data-source
            // fields through DataFetchHelper.PortFieldInfo; without it, no fields are passed to
            // the tree builder.
            var expandedList = jsonValue.ContainsKey("expandedList") ? JsonConvert.DeserializeObject<List<Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common.FieldInfo>>(jsonValue["expandedList"].ToString()).ToList() : null;
            requiredDSFields = expandedList != null ? new DataFetchHelper(DashboardObject).PortFieldInfo(expandedList, requiredDS) : null;
            // isVisibleColumn must be present and is compared to the exact string "True", so
            // "true" counts as false.
            var fieldData = coreHelper.GetTableTreeViewDataSorce(tableName, jsonValue["isVisibleColumn"].ToString() == "True", aliasName, rootName, schemaCollection.Result?.GetLazyResults(), requiredDSFields);
            if (expandedList?.Count > 0)
            {
                // For each expanded field, the node whose nodeProperty.columnAliasName equals the
                // field's UniqueColumnName is found by reflection. The node's url names the child
                // table, whose schema is fetched and appended as nodes under that node's id.
                requiredDSFields.ForEach(column =>
                {
                    var parentColumn = fieldData.FirstOrDefault(tempColumn =>
                    tempColumn.GetType().GetProperty("nodeProperty").GetValue(tempColumn).GetType().GetProperty("columnAliasName").GetValue(tempColumn.GetType().GetProperty("nodeProperty").GetValue(tempColumn)).ToString() == column.UniqueColumnName);
                    var tempProperty = parentColumn.GetType().GetProperty("nodeProperty").GetValue(parentColumn);
                    var tableID = tempProperty.GetType().GetProperty("url").GetValue(tempProperty).ToString();
                    var nodeName = tempProperty.GetType().GetProperty("columnAliasName").GetValue(tempProperty).ToString();
                    var parentId = parentColumn.GetType().GetProperty("id").GetValue(parentColumn).ToString();
                    var expandedSchema = new SchemaDetails() { schemaName = schemaName, tableName = tableID };
                    var exSchemaCollection = requiredConnection?.GetSchemaAsync(viewType, expandedSchema, true);
                    var tableTreeData = coreHelper.GetTableTreeViewDataSorce(tableID, false, nodeName, parentId, exSchemaCollection.Result?.GetLazyResults(), requiredDSFields);
                    // Appending to fieldData inside this loop is allowed because the loop runs
                    // over requiredDSFields. Later fields can therefore match nodes that earlier
                    // iterations added.
                    fieldData.AddRange(tableTreeData);
                });
            }
            // treeData is serialized here, before the child-expansion block, so the field changes
            // made below do not appear in this response's tree.
            var treeData = this._serializer.Serialize(fieldData);
            if (jsonValue.ContainsKey("hasChildExpand") && jsonValue["hasChildExpand"].ToString() == "True")
            {
                // Fetches the schema again with false as the last argument and uses the first
                // category's first table as the source of the child fields.
                var expandSchemaCollection = requiredConnection?.GetSchemaAsync(viewType, schema, false);
                var columnId = jsonValue.ContainsKey("columnId") ? jsonValue["columnId"].ToString() : null;
                var rootColumnName = jsonValue.ContainsKey("selectedColumnName") ? jsonValue["selectedColumnName"].ToString() : null;
                var rootField = expandSchemaCollection?.Result.Categories.FirstOrDefault();
                // Fields whose Id is "name" or "ref" (case-insensitive) are dropped before the
                // table is copied, because the root column itself takes one of those ids below.
                rootField.Tables.FirstOrDefault().Fields.RemoveAll(i => i.Id.ToLower() == "name" || i.Id.ToLower() == "ref");
                // A throwaway data source on a new container converts the schema table into fields
                // under tableId, so that they can be copied into the real table.
                var expandDataSource = new Syncfusion.Dashboard.Core.DataSources.DataSource(DashboardContainer.New());
                expandDataSource.AddTable(rootField.Tables.FirstOrDefault(), tableId, false, null, null);
                // The new fields borrow the TableIdentifier of the first field of the stored table
                // with Id tableId, so they belong to that table.
                var tableIdentifier = requiredDS.Tables.FirstOrDefault(i => i.Id == tableId).Fields.FirstOrDefault().TableIdentifier;
                // Each child field is hidden and parented to the selected column, with alias
                // "<aliasName>.<field>"; for example, aliasName "Orders" and field "Price" give
                // "Orders.Price".
                expandDataSource.Tables.FirstOrDefault().Fields.ForEach(field =>
                {
                    field.TableIdentifier = tableIdentifier;
                    field.IsVisible = false;
                    field.SourceQueryField.Alias = string.Format("{0}.{1}", aliasName, field.Name);
                    field.ParentFieldId = rootColumnName;
                });
                // The root column is located by columnId when given, otherwise by name, and the
                // child fields are inserted right after it. If nothing matches, FindIndex returns
                // -1, the fields go in at position 0, and the alias update below is skipped.
                var requiredTableIndex = requiredDS.Tables.FirstOrDefault(i => i.Id == tableId).Fields.FindIndex(i => !string.IsNullOrEmpty(columnId) ? i.Id == columnId : i.Name == rootColumnName);
                requiredDS.Tables.FirstOrDefault(i => i.Id == tableId).Fields.InsertRange(requiredTableIndex + 1, expandDataSource.Tables.FirstOrDefault().Fields);
                var index = requiredDS.Tables.FirstOrDefault(i => i.Id == tableId).Fields.FirstOrDefault(i => !string.IsNullOrEmpty(columnId) ? i.Id == columnId : i.Name == rootColumnName);
                if (requiredTableIndex != -1)
                {
                    // A root column whose source id is neither "Ref" nor "Name" is rewritten into
                    // a "Ref" field aliased "<root>.Ref"; otherwise its alias becomes
                    // "<root>.<Id>", for example "Customer.Name".
                    if (index.SourceQueryField.Id != "Ref" && index.SourceQueryField.Id != "Name")
                    {
                        index.SourceQueryField.Alias = string.Format("{0}.Ref", rootColumnName);
                        index.ParentFieldId = rootColumnName;
                        index.SourceQueryField.Id = "Ref";
                    }
                    else
                    {
                        index.SourceQueryField.Alias = string.Format("{0}.{1}", rootColumnName, index.SourceQueryField.Id);
                    }
                }

                // Persists the modified data source for clientID; this happens only on the
                // child-expansion path.
                this.AutoSaveReport(clientID, false);
            }
            result.Add("tableData", tableData);
            result.Add("tableName", tableId);
            result.Add("treeData", treeData);
            result.Add("dynamicAliasName", dynamicAliasName);
            return result;
        }

        /// <summary>
        /// Gets the schema collection of a JSON source as a list of table schema info.
        /// </summary>
        /// <param name="schemaCollection">schemaCollection</param>
        /// <param name="parentName">parentName</param>
        /// <returns>list of table schema info</returns>
        private List<TableSchemaInfo> GetJsonSourceSchema(DataBase schemaCollection, string parentName)
        {
            // Each schema becomes one node with up to three group children, "Tables", "Views" and
            // "Procedures". Each group is attached only when it has entries, so a schema with
            // tables alone gets a single child. Each leaf keeps its key as ColumnName, the group
            // name as ParentSchemaName and Type, and the schema key as SchemaName.
            var schemas = new List<TableSchemaInfo>();
            foreach (var schemaItem in schemaCollection.Schemas.Keys)
            {
                var schema = schemaCollection.Schemas[schemaItem];
                // ParentSchemaName is empty when parentName is null or empty, which marks a
                // top-level schema node.
                var tempSchema = new TableSchemaInfo
                {
                    ColumnName = schemaItem,
                    ParentSchemaName = string.IsNullOrEmpty(parentName) ? string.Empty : parentName
                };
                var table = new TableSchemaInfo() { ColumnName = "Tables", ParentSchemaName = schemaItem };
                foreach (var tablesItem in schema.Tables)
                {
                    var columnNode = new TableSchemaInfo();
                    columnNode.ColumnName = tablesItem.Key;
                    columnNode.ParentSchemaName = "Tables";
                    columnNode.SchemaName = schemaItem;
                    columnNode.Type = "Tables";
                    table.ColumnSchemaInfoCollection.Add(columnNode);
                }

                if (schema.Tables.Count > 0)
                {
                    tempSchema.ColumnSchemaInfoCollection.Add(table);
                }

                var view = new TableSchemaInfo() { ColumnName = "Views", ParentSchemaName = schemaItem };
                foreach (var viewItem in schema.Viewes)
                {
                    var columnNode = new TableSchemaInfo();
                    columnNode.ColumnName = viewItem.Key;
                    columnNode.ParentSchemaName = "Views";
                    columnNode.SchemaName = schemaItem;
                    columnNode.Type = "Views";
                    view.ColumnSchemaInfoCollection.Add(columnNode);
                }

                if (schema.Viewes.Count > 0)
                {
                    tempSchema.ColumnSchemaInfoCollection.Add(view);
                }

                var procedure = new TableSchemaInfo() { ColumnName = "Procedures", ParentSchemaName = schemaItem };
                foreach (var procedureItem in schema.Procedures)
                {
                    var columnNode = new TableSchemaInfo();
                    columnNode.ColumnName = procedureItem.Key;
                    columnNode.ParentSchemaName = "Procedures";
                    columnNode.SchemaName = schemaItem;
                    columnNode.Type = "Procedures";
                    procedure.ColumnSchemaInfoCollection.Add(columnNode);
                }

                if (schema.Procedures.Count > 0)
                {
                    tempSchema.ColumnSchemaInfoCollection.Add(procedure);
                }

                schemas.Add(tempSchema);
            }

            return schemas;
        }

        /// <summary>
        /// Get table schema info
        /// </summary>
        /// <param name="list">list of column collection</param>
        /// <param name="parentId">parent id for the node</param>
        /// <returns>schema collection</returns>
        private List<object> GetTableSchamas(List<TableSchemaInfo> list, string parentId)
        {
            // Flattens the tree depth-first, placing each node before its descendants, so every
            // parent precedes its children in the list. An empty list returns null, which is why
            // children are appended only when the collection is non-empty.
            if (list.Count > 0)
            {
                var schemas = new List<object>();
                list.ForEach(item =>
                {
                    // The id is the sanitized parentId and column name joined by "_", lower-cased,
                    // with leading underscores trimmed. For example, parent "" and "My Schema"
                    // give "myschema", and then "Tables" under it gives "myschema_tables".
                    // parentId must not be null, since Regex.Replace requires a string.
                    var id = string.Format("{0}_{1}", Regex.Replace(parentId, "[^0-9a-zA-Z_]+", string.Empty), Regex.Replace(item.ColumnName, "[^0-9a-zA-Z_]+", string.Empty)).ToLowerInvariant().TrimStart('_');
                    // Child text shows the parent's generated id in brackets, for example "Tables
                    // (myschema)", because the recursion passes id as parentId.
                    var text = string.IsNullOrEmpty(parentId) ? item.ColumnName : item.ColumnName + " (" + parentId + ")";
                    // Anonymous schema nodes start expanded and get the hidden CSS class, so their
                    // children appear without a visible wrapper node.
                    schemas.Add(new
                    {
                        id = id,
                        name = item.ColumnName,
                        text = text,
                        database = text,
                        parent = Regex.Replace(parentId, "[^0-9a-zA-Z_]+", string.Empty).ToLowerInvariant(),
                        dataType = item.DataType,
                        finiteArraySchemaType = item.FiniteArraySchemaType,
                        hasChild = item.HasChild,
                        innerArrayCount = item.InnerArrayCount,
                        isAnonymousSchema = item.IsAnonymousSchema,
                        parentSchemaName = item.ParentSchemaName,
                        schemaType = item.SchemaType,
                        valueType = item.ValueType,
                        schemaName = item.SchemaName,
                        type = item.Type,
                        expanded = item.IsAnonymousSchema,
                        visibilityClass = item.IsAnonymousSchema == true ? new { visible = "e-designer-schema-tree-node-hidden", ellipsisText = text } : new { visible = "e-designer-schema-tree-node-visible", ellipsisText = text },
                        ellipsisWithTooltip = "ellipsisWithTooltip"
                    });
                    var children = GetTableSchamas(item.ColumnSchemaInfoCollection, id);
                    if (item.ColumnSchemaInfoCollection.Count > 0)
                    {
                        schemas.AddRange(children);
                    }
                });
                return schemas;
            }

            return null;
        }

        /// <summary>
        /// This method returns the connection type from plugin id for identifying the connection dialog
        /// </summary>
        /// <param name="pluginUID">plugin id</param>
        /// <returns>plugin type</returns>
        private string GetConnectionTypeFromPluginId(Guid pluginUID)
        {
            // Guid.ToString() yields the lower-case hyphenated form, so the case labels must be
            // written that way. Any unlisted id returns null.
            switch (pluginUID.ToString())
            {
                case "dc8b01ad-9970-4dab-a066-499ec13a6e21":
                  return "SQL";               
                case "dc8b01ad-9970-4dab-a066-499ec13a6e22":
                    return "PostgreSQL";
                default:
                  return null;
            }
        }

        private bool isStoreProcedureQuery(string sqlQuery)
        {
            // The match is case-sensitive and anchored at the start: "EXEC dbo.Proc" matches, but
            // "exec dbo.Proc" and a query with leading spaces do not.
            var regex = new Regex("^EXEC*\\s");
            return regex.Match(sqlQuery).Success;
        }

        /// <summary>
        /// Port table schema
        /// </summary>
        /// <param name="schemas">list of schema collection</param>
        /// <returns>list of table schema collection</returns>
        internal List<TableSchemaInfo> PortTableSchema(List<SelectedTableSchema> schemas)
        {
            // Copies the selected schema tree recursively. A null input gives an empty list, so
            // every ported node has a non-null child collection that GetTableSchamas can count.
            var tableSchemas = new List<TableSchemaInfo>();
            if (schemas != null)
            {
                schemas.ForEach(item =>
                {
                    tableSchemas.Add(
                        new TableSchemaInfo
                        {
                            ColumnName = item.Name,
                            DataType = item.DataType,
                            FiniteArraySchemaType = item.FiniteArraySchemaType,
                            InnerArrayCount = item.InnerArrayCount,
                            IsAnonymousSchema = item.IsAnonymousSchema,
                            ParentSchemaName = item.ParentSchemaName,
                            SchemaType = item.SchemaType,
                            ValueType = item.ValueType,
                            HasChild = item.HasChild,
                            ColumnSchemaInfoCollection = PortTableSchema(item.Items)
                        });
                });
            }

            return tableSchemas;
        }

        private List<Parameter> getStoreProcedureParameters(string query, out string tableName, out string schemaName)
        {
            query.Trim();
            string pattern = @"(?i)^EXEC";
            Match match = Regex.Match(query, pattern);
            string procedureName = string.Empty;
            Dictionary<string, string> keyPair = new Dictionary<string, string>();
            // Without a case-insensitive EXEC prefix, no parameters are parsed and the procedure
            // name stays empty, so the outputs are schema "dbo" and name "".
            if (match.Success)
            {
                var procNameParams = query.Split(new char[] { '@' }).ToList();
                if (procNameParams.Count > 0)
                {
                    procedureName = Regex.Replace(procNameParams[0], pattern, "").Trim();
                }

                procNameParams.RemoveAt(0);
                foreach (var item in procNameParams)
                {
                    var values = item.Trim().Split('=');
                    if (values.Length > 1)
                    {
                        // The trailing comma is trimmed from each value, and a repeated parameter
                        // name makes Dictionary.Add throw ArgumentException.
                        keyPair.Add(values[0], values[1].Trim(new char[] { ',' }));
                    }
                }
            }

            // A dotted name is split into schema and name with square brackets trimmed; an
            // undotted name defaults the schema to "dbo".
            schemaName = procedureName.Split('.').ToList().Count > 1 ? procedureName.Split('.')[0].Trim("[]".ToCharArray()) : "dbo";
            tableName = procedureName.Split('.').ToList().Count > 1 ? procedureName.Split('.')[1].Trim("[]".ToCharArray()) : procedureName.Split('.')[0].Trim("[]".ToCharArray());
            var parameters = new List<Parameter>();
            foreach (var item in keyPair)
            {
                Parameter tempParameter;
                tempParameter = new Parameter
                {
                    Name = string.Format("@{0}", item.Key),
                    Value = item.Value?.Replace("N'", "").Trim(new char[] { '\'' }).Trim()
                };
                parameters.Add(tempParameter);
            }

            return parameters;
        }
        #endregion

        /// <summary>
        /// Get the connection string of portable PostgreSQL database (connectionStrings "PortablePostgreSQLDatabase").
        /// </summary>
        public static string GetConnectionStringOfPortablePostgreSQLDatabase(Thread threadObj = null)
        {
            var portableDatabaseFilePath = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath), @"..\..\..\", "Database"));
            if (threadObj != null)
            {
                threadObj.Abort();
            }

            // Returns an empty string when no "PortablePostgreSQLDatabase" entry exists in the
            // configuration's connection strings.
            return System.Configuration.ConfigurationManager.ConnectionStrings["PortablePostgreSQLDatabase"]?.ConnectionString ?? string.Empty;
        }
    }
}

/*
 * Converts the designer's data source model into the connection object used for extraction,
 * choosing one parameter group by provider type. It also prunes a data source's tables and main
 * filters down to what the user kept, builds a preview column and row grid for a cloned data item,
 * and reports the used row count of the intermediate database. PortToSourceConnection relies on
 * the small Port* helpers for nested lists and objects. RemoveTableInfo removes tables first and
 * then calls ClearInitialFilter and BuildJoinInfoCore, so both see only the remaining tables.
 * GetRowCount and GetUsedRowCount both go through GetConnectionStringBuilderForIntermediateDb with
 * the IntermediateDatabaseType app setting. GetRowCount first decrypts the request and compares
 * its keys with the machineKey configuration section.
 */
using Newtonsoft.Json;
using Npgsql;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.DataSources;
using DataSource = Syncfusion.Dashboard.Core.DataSources.DataSource;
using Syncfusion.Dashboard.Core.JsonRepository;
using Syncfusion.Dashboard.Json.Base.Google_Analytics;
using Syncfusion.Dashboard.Service.Base.CoreHelpers;
using Syncfusion.Dashboard.Service.Base.Models;
using Syncfusion.Dashboard.Web.Data.Handler;
using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model;
using Syncfusion.Dashboard.Web.Data.Handler.Model;
using Syncfusion.Dashboard.Web.OAuth;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Configuration;
using System.Web.Script.Serialization;
using System.Xml.Linq;
using Syncfusion.Dashboard.CloudConnector.Base.SalesForce;
using Syncfusion.Dashboard.Core.DashboardCoreHelpers;
using Syncfusion.Dashboard.Core.SQLExtraction.QueryExtraction;
using ProviderType = Syncfusion.Dashboard.Base.Serialization.ProviderType;
using MethodType = Syncfusion.Dashboard.Base.Serialization.MethodType;
using DataFormat = Syncfusion.Dashboard.Base.Serialization.DataFormat;
using RefreshInterval = Syncfusion.Dashboard.Base.Serialization.RefreshInterval;
using SeparatorType = Syncfusion.Dashboard.Base.Serialization.SeparatorType;
using WebRequestBodyType = Syncfusion.Dashboard.Base.Serialization.WebRequestBodyType;

namespace Syncfusion.Dashboard.Service.Base
{
    public partial class DashboardDesignerHelper
    {
        /// <summary>
        /// Convert Data Source Data to the Source Connection desired for implementation.
        /// </summary>
        /// <param name="ds">Dashboard Model Data</param>
        private SourceConnection PortToSourceConnection(Web.Serialization.Model.DataSources.DataSource ds)
        {
            // The provider string is parsed case-insensitively, so "file" and "File" both give
            // ProviderType.File. A name that matches no member makes Enum.Parse throw, and the
            // method then returns nothing.
            var sc = new SourceConnection()
            {
                ProviderType = (ProviderType)System.Enum.Parse(typeof(ProviderType), ds.Provider, true)
            };
            // Only one parameter group is filled: File, a SQL provider accepted by
            // IsSupportedSqlDataType, MongoDB, SalesForce, or web as the fallback. The other
            // groups keep their defaults.
            if (sc.ProviderType == ProviderType.File)
            {
                // File type and separator are turned into strings and parsed into the
                // serialization enums, so the two enums are matched by member name, not by numeric
                // value.
                sc.File = new Filetypes()
                {
                    FileName = ds.FileName,
                    OriginalFileName = ds.OriginalFileName,
                    FileType = (Syncfusion.Dashboard.Base.Serialization.FileType)System.Enum.Parse(typeof(Syncfusion.Dashboard.Base.Serialization.FileType), ds.FileType.ToString(), true),
                    SeparatorType = (SeparatorType)System.Enum.Parse(typeof(SeparatorType), ds.SeparatorType.ToString(), true),
                    IsCSVFirstRowHeader = ds.IsCSVFirstRowHeader
                };
            }
            else if (IsSupportedSqlDataType(sc))
            {
                // For SQL extraction, only the connection string, extraction mode details and
                // database are taken from ExtractionParams. Server, port and credential fields of
                // ds are not read in this branch.
                sc.ConnectionParameters = new ConnectionPrametersForExtraction()
                {
                    ConnectionString = ds?.ExtractionParams.ConnectionString,
                    ExtractionModeDetails = ds?.ExtractionParams.ExtractionModeDetails,
                    Database = ds?.ExtractionParams.Database
                };
            }
            else if (sc.ProviderType == ProviderType.MongoDB)
            {
                // int.Parse throws on an empty or non-numeric port and on null, so a MongoDB
                // source needs a numeric port string. IsScramAuthEnabled takes the value of
                // IsIntegrated.
                sc.MongoDBConnectionParameters = new MongoDBConnectParameters()
                {
                    ServerName = ds.ServerName,
                    Port = int.Parse(ds.Port),
                    AuthenticationDatabase = ds.AuthenticationDatabase,
                    Database = ds.Database,
                    IsScramAuthEnabled = ds.IsIntegrated,
                    Password = ds.Password,
                    Username = ds.Username,
                    RefreshInterval = (RefreshInterval)Enum.Parse(typeof(RefreshInterval), ds.RefreshInterval.ToString(), true),
                    SelectedTableSchema = ds.SelectedTableSchema
                };
            }
            else if (sc.ProviderType == ProviderType.SalesForce)
            {
                // The query mode is mapped by its numeric value: 1 gives Advanced, 0 gives Simple,
                // and any other value, such as 2, gives Reports. Fields and Object are converted
                // only when present and otherwise stay null.
                sc.SalesForceConnectParameters = new SalesForceConnectParameters()
                {
                    SalesForceConnection = new SalesForceModel()
                    {
                        SoqlQuery = ds.SalesForceConnection.SoqlQuery,
                        QueryMode = ds.SalesForceConnection.QueryMode == (Web.Serialization.Model.DataSources.QueryMode)1 ? QueryMode.Advanced : ds.SalesForceConnection.QueryMode == (Web.Serialization.Model.DataSources.QueryMode)0 ? QueryMode.Simple : QueryMode.Reports,
                        Fields = ds.SalesForceConnection.Fields == null ? null : PortSourceConnectionSalesForceFields(ds.SalesForceConnection.Fields),
                        Object = ds.SalesForceConnection.Object == null ? null : PortSourceConnectionSalesForceObjects(ds.SalesForceConnection.Object),
                        RefreshInterval = (RefreshInterval)Enum.Parse(typeof(RefreshInterval), ds.SalesForceConnection.RefreshInterval.ToString(), true),
                        IncrementalRefresh = ds.SalesForceConnection.IncrementalRefresh
                    }
                };
                // In Reports mode (value 2) a GET web connection is attached as well. It points at
                // the source's WebUrl and is tagged with the SalesforceReports provider name.
                if (ds.SalesForceConnection.QueryMode == (Web.Serialization.Model.DataSources.QueryMode)2)
                {
                    sc.SalesForceConnectParameters.WebConnectionParameters = new WebConnectParameters()
                    {
                        Url = ds.SalesForceConnection.WebUrl,
                        MethodType = MethodType.Get,
                        ProviderType = SalesForceProviderType.SalesforceReports.ToString()
                    };
                }
                // OAuth details are copied only when the source has them, and the provider is
                // re-parsed by name into OAuthProviderType.
                if (ds.OAuthConnection != null)
                    sc.SalesForceConnectParameters.OAuthConnection = new OAuthConnectionData()
                    {
                        Provider = (OAuthProviderType)Enum.Parse(typeof(OAuthProviderType), ds.OAuthConnection.Provider.ToString(), true),
                        Service = ds.OAuthConnection.Service,
                        ServiceId = ds.OAuthConnection.ServiceId
                    };
            }
            else
            {
                // Every provider that is not file, supported SQL, MongoDB or SalesForce lands
                // here, so all web-style sources share this shape. Each enum is copied by name
                // through ToString and Enum.Parse, and Parameters and Headers are converted by
                // PortDOMKeyValuePairToXML, which passes null through.
                sc.WebConnectParameters = new WebConnectParameters()
                {
                    Url = ds.WebUrl,
                    MethodType = (MethodType)Enum.Parse(typeof(MethodType), ds.MethodType.ToString(), true),
                    AuthenticationType = (AuthenticationType)Enum.Parse(typeof(AuthenticationType), ds.SecurityType.ToString(), true),
                    UserName = ds.Username,
                    Password = ds.Password,
                    Parameters = PortDOMKeyValuePairToXML(ds.Parameters),
                    Headers = PortDOMKeyValuePairToXML(ds.Headers),
                    DataFormat = (DataFormat)Enum.Parse(typeof(DataFormat), ds.DataFormat.ToString(), true),
                    SelectedTableSchema = ds.SelectedTableSchema,
                    Pages = ds.Pages,
                    BodyType = (WebRequestBodyType)Enum.Parse(typeof(WebRequestBodyType), ds.BodyType.ToString(), true),
                    RawData = ds.RawData,
                    RefreshInterval = (RefreshInterval)Enum.Parse(typeof(RefreshInterval), ds.RefreshInterval.ToString(), true),
                    ProviderType = ds.ProviderType,
                    IsJQL = ds.IsJQL,
                    JQLQuery = ds.JQLQuery,
                    Rows = ds.Rows,
                    DomainURL = ds.DomainURL,
                    IsCustomField = ds.IsCustomField,
                    CustomField = ds.CustomField
                };
                // Same OAuth copy as in the SalesForce branch, attached to the web parameters
                // instead.
                if (ds.OAuthConnection != null)
                    sc.WebConnectParameters.OAuthConnection = new OAuthConnectionData()
                    {
                        Provider = (OAuthProviderType)Enum.Parse(typeof(OAuthProviderType), ds.OAuthConnection.Provider.ToString(), true),
                        Service = ds.OAuthConnection.Service,
                        ServiceId = ds.OAuthConnection.ServiceId
                    };
            }
            return sc;
        }

        /// <summary>
        /// Converts dictionary of key value pairs into xml data serialize-able object (list of key-value pair)
        /// </summary>
        /// <param name="pairs"></param>
        /// <returns></returns>
        private List<Syncfusion.Dashboard.Base.Serialization.KeyValuePair<string, string>> PortDOMKeyValuePairToXML(List<System.Collections.Generic.KeyValuePair<string, string>> pairs)
        {
            // Null input gives null, not an empty list, so a source with no parameters or headers
            // keeps null in the connection.
            if (pairs == null)
            {
                return null;
            }
            else
            {
                // Entries are appended in their original order, and duplicate keys are kept as
                // separate pairs.
                var valuePairs = new List<Syncfusion.Dashboard.Base.Serialization.KeyValuePair<string, string>>();
                pairs.ForEach(p =>
                {
                    valuePairs.Add(new Syncfusion.Dashboard.Base.Serialization.KeyValuePair<string, string>(p.Key, p.Value));
                });
                return valuePairs;
            }
        }

        /// <summary>
        /// Converts Sales Force objects from Data Source to Source Connection sales force objects
        /// </summary>
        /// <param name="sObject"></param>
        /// <returns></returns>
        private SalesForceObjects PortSourceConnectionSalesForceObjects(Web.Serialization.Model.DataSources.SalesForceObjects sObject)
        {
            // PortToSourceConnection calls this only when the source object is non-null. Only
            // Label and ObjectName are carried over.
            return new SalesForceObjects()
            {
                Label = sObject.Label,
                ObjectName = sObject.ObjectName
            };
        }

        /// <summary>
        /// Converts sales force fields from data sources to source connection sales force fields
        /// </summary>
        /// <param name="fields"></param>
        /// <returns></returns>
        private List<SalesForceFields> PortSourceConnectionSalesForceFields(List<Web.Serialization.Model.DataSources.SalesForceFields> fields)
        {
            // Builds a new list in the same order, carrying over only FieldName and Label of each
            // field. The caller passes only non-null lists.
            var sourceFields = new List<SalesForceFields>();
            fields.ForEach(item =>
            {
                SalesForceFields sfItem = new SalesForceFields()
                {
                    FieldName = item.FieldName,
                    Label = item.Label
                };
                sourceFields.Add(sfItem);
            });

            return sourceFields;
        }

        /// <summary>
        /// Checks if the sources web connection file exists or not
        /// </summary>
        /// <param name="clientId">client id </param>
        /// <returns></returns>
        private bool CheckifSourceWebconnectionsFileExist(string clientId, string userId, AzureBlobResponse azureBlobResponse)
        {
            // ChangeExtension turns "sourcewebconnections" into "sourcewebconnections.json". The
            // file is read for the client and the current UserData user id, and empty or
            // whitespace-only content counts as not existing.
            var filePath = System.IO.Path.ChangeExtension("sourcewebconnections", "json");
            var data = FilePathHelper.ReadTextFile(filePath, clientId, UserData?.UserId, azureBlobResponse);
            return !string.IsNullOrWhiteSpace(data);
        }

        /// <summary>
        /// To keep only the selected tables of the given schema
        /// </summary>
        /// <param name="schemaCollection"></param>
        /// <param name="selectedTableInfo"></param>
        /// <param name="schemaName"></param>
        /// <returns></returns>
        private List<SchemaCategory> RemoveUnwantedTables(List<SchemaCategory> schemaCollection, List<string> selectedTableInfo, string schemaName)
        {
            // For each selected id, every table in every category is checked, and a table is kept
            // when its Schema equals schemaName and its Id equals the id, compared
            // case-sensitively. The Contains check stops duplicates, so the selection
            // ["A","B","A"] yields tables A and B once each, in selection order.
            List<SchemaTable> Tables = new List<SchemaTable>();
            selectedTableInfo.ForEach(i =>
            {
                schemaCollection.ForEach(schema =>
                {
                    schema.Tables.ForEach(table =>
                    {
                        if ((table.Schema.Equals(schemaName)) && table.Id.Equals(i))
                        {
                            if (!Tables.Contains(table))
                                Tables.Add(table);
                        }
                       
                    });
                });
            });
            // All matches go into one new category with Id "Tables", tied to the connection id of
            // the first input category. With an empty schemaCollection that id is null. The result
            // is always a one-element list, even when nothing matched.
            SchemaCategory schemaCategory = new SchemaCategory(new ConnectionSchema(schemaCollection.FirstOrDefault()?.Schema.ConnectionId));
            schemaCategory.Id = "Tables";
            schemaCategory.Tables.AddRange(Tables);
           
            var returnSchemaCategory = new List<SchemaCategory>() { schemaCategory };
            return returnSchemaCategory;
        }

        /// <summary>
        /// To get the join type
        /// </summary>
        /// <param name="joinInfo"></param>
        /// <returns></returns>
        private JoinType GetJoinType(JoinTableInfo joinInfo)
        {
            // InnerJoin is the default, so "Inner", any unrecognized text and null all give an
            // inner join. Only the exact, case-sensitive "Left Outer Join" gives LeftOuterJoin.
            JoinType type = JoinType.InnerJoin;
            switch (joinInfo.JoinType)
            {
                case "Inner":
                    type = JoinType.InnerJoin;
                    break;
                case "Left Outer Join":
                    type = JoinType.LeftOuterJoin;
                    break;
                default:
                    break;
            }
            return type;
        }

        /// <summary>
        /// To get the data Source field
        /// </summary>
        /// <param name="type"></param>
        /// <param name="dataSet"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        private DataSourceField GetDataSourceField(string type, DataSource dataSet, string id)
        {
            // Looks through all source fields from GetAllSourceFields(false) and returns the first
            // whose Id matches, or null when none does.
            return dataSet.GetAllSourceFields(false).FirstOrDefault(d => d.Id.Equals(id));
        }

        /// <summary>
        /// To remove the table info from dataservice.
        /// </summary>
        /// <param name="dataTable"></param>
        /// <param name="dataSet"></param>
        /// <param name="selectedItemInfo"></param>
        /// <param name="joinInfo"></param>
        public void RemoveTableInfo(DataSourceTable dataTable, DataSource dataSet, SortedList<string, string> selectedItemInfo, List<JoinTableInfo> joinInfo)
        {
            // Holds the ids of the tables to keep. Every table not listed here is removed further
            // down.
            var selectedTables = new List<string>();
            //Removing the expression for programmability tabless
            if (dataTable is DataSourceProgrammabilityTable)
            {
                // For a programmability table, every expression is cleared and selectedItemInfo is
                // not read. selectedTables therefore stays empty, and the removal loop below drops
                // every table of the data set.
                dataSet.Expressions.Clear();
            }
            else
            {
                // Keys are table names matched exactly against dataSet.Tables, and names that are
                // not found are skipped.
                foreach (System.Collections.Generic.KeyValuePair<string, string> item in selectedItemInfo)
                {
                    DataSourceTable table = dataSet.Tables?.FirstOrDefault(i => i.Name.Equals(item.Key));
                    if (table != null)
                    {
                        // Only the exact string "True" marks a table as kept; "true" or any other
                        // value counts as unselected.
                        if (item.Value == "True")
                        {
                            selectedTables.Add(table.Id);
                        }
                        else
                        {
                            // For an unselected table, expressions are removed. With more than one
                            // table, only expressions whose Id matches a main filter are removed;
                            // with a single table, all of them are. ToList takes a snapshot so
                            // that RemoveExpression does not change the sequence while it is being
                            // enumerated.
                            foreach (var field in dataSet.Tables.Count > 1 ? dataSet.Expressions.Where(s => dataSet.MainFilters.Exists(r => r.Id == s.Id)).ToList() : dataSet.Expressions.ToList())
                                dataSet.RemoveExpression(field.FullId);
                        }
                    }
                }
            }
            // The table list is copied because RemoveTable changes dataSet.Tables during the loop.
            dataSet.Tables.ToList().ForEach(i =>
            {
                if (!selectedTables.Contains(i.Id))
                    dataSet.RemoveTable(i.TableIdentifier);
            });
            // Filter pruning reads dataSet.Tables, so it has to run after the removals above.
            // Joins are rebuilt from joinInfo last.
            ClearInitialFilter(dataSet);
            BuildJoinInfoCore(joinInfo, dataSet);
        }


        /// <summary>
        /// To clear the Initial Filter
        /// </summary>
        /// <param name="dataSet"></param>
        public void ClearInitialFilter(DataSource dataSet, DataSourceField requiredTable = null, List<ColumnFormat> filterObject = null)
        {
            // With null or empty MainFilters nothing is done.
            if (dataSet.MainFilters != null && dataSet.MainFilters.Any())
            {
                // Targeted mode applies only when both requiredTable and filterObject are given,
                // and only the first entry of filterObject is used. By operator precedence, a
                // filter with that Id is always removed. A filter whose elements reference that
                // column id is removed only when it or one of its elements belongs to
                // requiredTable's TableIdentifier.
                if (requiredTable != null && filterObject != null)
                {
                    dataSet.MainFilters.RemoveAll(i => i.Id == filterObject.FirstOrDefault().Id || ((Core.Connection.AndOrRoot<Core.Connection.FilterInfo>)i.SourceQueryField.Filter).Elements.Any(s => s.Element.ColumnInfo?.Id == filterObject.FirstOrDefault().Id) && (i.TableIdentifier == requiredTable.TableIdentifier || ((Core.Connection.AndOrRoot<Core.Connection.FilterInfo>)i.SourceQueryField.Filter).Elements.Any(s => s.Element?.ColumnInfo?.TableIdentifier == requiredTable.TableIdentifier)));
                }
                else
                {
                    // Otherwise every filter is checked against the remaining tables. The ToList
                    // snapshot lets filters be removed while the loop runs.
                    dataSet.MainFilters.ToList().ForEach(j =>
                    {
                        // A filter with exactly two elements whose first value is not "All" is
                        // checked for an element column from a table no longer present. If one
                        // exists, its second element is removed, IsTop is cleared and the filter
                        // itself is kept. The return skips the removal check below for that filter
                        // only.
                        if (dataSet.Tables.Count > 0 && ((Core.Connection.AndOrRoot<Core.Connection.FilterInfo>)j.SourceQueryField.Filter).Elements.Count == 2 && ((Core.Connection.AndOrRoot<Core.Connection.FilterInfo>)j.SourceQueryField.Filter).Elements[0].Element.Value.Value != "All")
                        {
                            if (((Core.Connection.AndOrRoot<Core.Connection.FilterInfo>)j.SourceQueryField.Filter).Elements.Any(s => s.Element?.ColumnInfo != null && dataSet.Tables.All(k => k.Id != s.Element?.ColumnInfo?.SourceQueryField?.TableId)))
                            {
                                ((Core.Connection.AndOrRoot<Core.Connection.FilterInfo>)j.SourceQueryField.Filter).Elements.Remove(((Core.Connection.AndOrRoot<Core.Connection.FilterInfo>)j.SourceQueryField.Filter).Elements[1]);
                                j.SourceQueryField.IsTop = false;
                                return;
                            }

                        }
                        // A filter is removed when its own table is gone or any element column
                        // points at a missing table. With no tables left, All over the empty list
                        // is true, so every remaining filter is removed.
                        if (dataSet.Tables.All(k => k.Id != j.SourceQueryField.TableId) || ((Core.Connection.AndOrRoot<Core.Connection.FilterInfo>)j.SourceQueryField.Filter).Elements.Any(s => s.Element?.ColumnInfo != null && dataSet.Tables.All(k => k.Id != s.Element?.ColumnInfo?.SourceQueryField?.TableId)))
                        {
                            dataSet.MainFilters.Remove(j);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// To serialize the data for the Result Column
        /// </summary>
        /// <param name="jsonResult"></param>
        /// <returns></returns>
        public async Task<ResultModel> SerializeData(IDictionary<string, object> jsonResult, string clientId)
        {
            // The grid always starts with a fixed "Name" column, and further columns are derived
            // below.
            ResultModel resultData = new ResultModel() { Columns = new List<ColumnFormat>(), Rows = new List<Dictionary<string, object>>() };
            resultData.Columns.Add(new ColumnFormat()
            {
                DataType = "int",
                Field = "Name",
                HeaderText = "Name",
                Id = "Name"
            });
            var sortRows = 0;
            // jsonResult must hold "dataSourceRows" as an array of dictionaries, or the cast
            // throws. At most the first 25 rows are used: 40 rows give 25, and 10 rows give 10.
            var resultRows = (Dictionary<string, object>[])jsonResult["dataSourceRows"];
            if (resultRows.Length > 25)
                sortRows = 25;
            else
                sortRows = resultRows.Length;
            var rows = new Dictionary<string, object>[sortRows];
            for (int i = 0; i < sortRows; i++)
            {
                rows[i] = resultRows[i];
            }

            // Create DataItem for cloned Data Source.
            var sourceDataItem = ItemSerializationUtility.DeserializeDataItem(UserData.CloneItemInfo.ClonedItem, clientId, UserData?.UserId, null);
            // Create Private Data Handler
            var dataHandler = new DashboardDataHandler(GetConnectionStringForIntermediateDB(), clientId, UserData.UserId);
            var graphMetaData = GraphDataHelper.GetGraphMetaData(dataHandler, sourceDataItem);
            // Get Data and data Columns for Graph.
            var data = GraphDataHelper.GetData(dataHandler, graphMetaData, sourceDataItem.Guid, UserData.CloneItemInfo.CloneParentItem);
            DataTable dataTable = (DataTable)data["data"];
            List<string> distinct = new List<string>();
            List<string> tableColumns = new List<string>();
            int key = 1;
            var columnsKeys = new List<Dictionary<int, string>>();
            // A calculated column contributes only when it has aggregated columns and the field of
            // its first aggregated column is not an expression field. Its field id goes into
            // distinct, its UniqueColumnName into tableColumns, and columnsKeys gets a one-entry
            // map from key + 1 to the id. Keys therefore run 2, 3, 4 for the first, second and
            // third such column, while the matching list positions are 0, 1, 2.
            foreach (var dataColumn in dataTable.Columns)
            {
                if (dataColumn is CalculatedDataColumnInfo)
                {
                    IProviderCustomSqlExpression sqlExpression = ((CalculatedDataColumnInfo)dataColumn).SQLExpression;
                    if (((CalculatedDataColumnInfoSQLExpression)sqlExpression).AggregatedColumns.Count > 0)
                    {
                        if (!(((AggregatedColumnInfo)((CalculatedDataColumnInfoSQLExpression)sqlExpression).AggregatedColumns[0]).DataSourceField is DataSourceExpressionField))
                        {
                            distinct.Add(((AggregatedColumnInfo)((CalculatedDataColumnInfoSQLExpression)sqlExpression).AggregatedColumns[0]).DataSourceField?.Id);
                            tableColumns.Add(((AggregatedColumnInfo)((CalculatedDataColumnInfoSQLExpression)sqlExpression).AggregatedColumns[0]).DataSourceField?.UniqueColumnName);
                            columnsKeys.Add(new Dictionary<int, string>() {
                                { key + 1, (((AggregatedColumnInfo)((CalculatedDataColumnInfoSQLExpression)sqlExpression).AggregatedColumns[0]).DataSourceField?.Id) } });
                            key = key + 1;
                        }
                    }
                }
            }
            var index = new List<int>();
            Dictionary<int, string> unAppliedColums = new Dictionary<int, string>();
            // index.Count serves as a position cursor within the current row. It grows only when a
            // cell's key differs from the expected UniqueColumnName at that position, or when a
            // pending column is applied.
            foreach (var data1 in rows)
            {
                foreach (var t in data1)
                {
                    var columns = resultData.Columns.Select(col => col.Id).ToArray();
                    string columnId;
                    // Any columnsKeys entry for position + 2 writes its id into distinct at
                    // position + 1, so at cursor 0 the entry keyed 2 fills distinct[1].
                    foreach (var dicColumn in columnsKeys)
                    {
                        if (dicColumn.ContainsKey(index.Count + 2))
                            distinct[index.Count + 1] = dicColumn[index.Count + 2];
                    }
                    // The column id is distinct[position + 1] when that slot exists, and otherwise
                    // "Column{position + 1}". At cursor 0 with only one distinct entry, that gives
                    // "Column1".
                    if (distinct.Count > index.Count + 1)
                        columnId = distinct[index.Count + 1];
                    else
                        columnId = $"Column{index.Count + 1}";
                    // A column is added only when its id is not already present, so repeated rows
                    // do not duplicate columns. Field and HeaderText always use the positional
                    // name.
                    if (!columns.Contains(columnId))
                    {
                        resultData.Columns.Add(new ColumnFormat()
                        {
                            DataType = "int",
                            Field = $"Column{index.Count + 1}",
                            HeaderText = $"Column{index.Count + 1}",
                            Id = columnId
                        });
                    }

                    // Only positions covered by tableColumns are reconciled. A cell key that
                    // differs from the expected UniqueColumnName triggers the pending-column
                    // handling below.
                    if (index.Count < tableColumns.Count)
                    {
                        if (t.Key != tableColumns[index.Count])
                        {
                            // A pending entry recorded for the current position adds a column with
                            // that id, unless the cell key contains "expression". It then
                            // overwrites distinct at this position and advances the cursor.
                            foreach (System.Collections.Generic.KeyValuePair<int, string> unitem in unAppliedColums)
                            {
                                if (index.Count == unitem.Key)
                                {
                                    if (!t.Key.Contains("expression"))
                                    {
                                        resultData.Columns.Add(new ColumnFormat()
                                        {
                                            DataType = "int",
                                            Field = $"Column{index.Count + 1}",
                                            HeaderText = $"Column{index.Count + 1}",
                                            Id = unitem.Value,
                                        });
                                    }
                                    distinct[index.Count] = unitem.Value;
                                    index.Add(0);
                                }
                            }
                            // A key that belongs to a different position is remembered, keyed by
                            // its tableColumns index + 2 with the id from distinct at index + 1.
                            // It can then be applied when the cursor reaches that position.
                            if (tableColumns.Contains(t.Key))
                            {
                                System.Collections.Generic.KeyValuePair<int, string> unitem = new System.Collections.Generic.KeyValuePair<int, string>();
                                unitem = new System.Collections.Generic.KeyValuePair<int, string>(tableColumns.IndexOf(t.Key) + 2, distinct[tableColumns.IndexOf(t.Key) + 1]);
                                if (!unAppliedColums.Contains(unitem))
                                    unAppliedColums.Add(unitem.Key, unitem.Value);
                            }
                            index.Add(0);
                        }
                    }
                }
                // Each row is added unchanged, and only Columns are derived. The cursor is reset
                // for the next row, while unAppliedColums carries over across rows.
                resultData.Rows.Add(data1);
                index.Clear();
            }

            var dsWithRecordCount = resultData;
            return dsWithRecordCount;
        }

        /// <summary>
        /// Returns used row count of the current data source from the datamodel DB.
        /// </summary>
        /// <param name="connectionString"></param>
        /// <returns></returns>
        public ApiResponse GetRowCount(Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model.ItemRequest connectionParameter)
        {
            try
            {
                // The configured machineKey section is what the decrypted keys are compared
                // against below.
                var machineKeySection = (MachineKeySection)ConfigurationManager.GetSection("system.web/machineKey");
                // Every failure path returns Status false with ApiStatus true, so callers tell
                // success from failure by Status and read the reason from Message.
                if (connectionParameter == null || string.IsNullOrEmpty(connectionParameter.EncryptedString))
                {
                    return new ApiResponse
                    {
                        Status = false,
                        ApiStatus = true,
                        Message = "Request data is incomplete",
                        Data = null
                    };
                }

                // The encrypted string is decrypted with a 256-bit hash size and parsed as a JSON
                // map of strings. Missing entries default to an empty string.
                var tokenCryptography = new Syncfusion.Server.Base.Encryption.TokenCryptography();
                var decryptedResult = tokenCryptography.Decrypt(connectionParameter.EncryptedString,
                    Syncfusion.Server.Base.Encryption.EncryptionKeyLength.HashSize256);

                var requestData =
                    Newtonsoft.Json.JsonConvert
                        .DeserializeObject<Dictionary<string, string>>(decryptedResult);

                string validationKey = requestData.ContainsKey("validationKey")
                    ? requestData["validationKey"]
                    : "";
                string decryptionKey = requestData.ContainsKey("decryptionKey")
                    ? requestData["decryptionKey"]
                    : "";
                string connectionString = requestData.ContainsKey("connectionString")
                    ? requestData["connectionString"]
                    : "";
                if (string.IsNullOrEmpty(connectionString))
                {
                    return new ApiResponse
                    {
                        Status = false,
                        ApiStatus = true,
                        Message = "Connection string is empty",
                        Data = null
                    };
                }
                // The row count is fetched only when both decrypted keys equal the configured
                // validation and decryption keys exactly.
                if (machineKeySection.ValidationKey == validationKey && machineKeySection.DecryptionKey == decryptionKey)
                {
                    // The IntermediateDatabaseType app setting chooses between the SQL Server and
                    // PostgreSQL connection builders.
                    var intermediateDatabaseType = ConfigurationManager.AppSettings["IntermediateDatabaseType"];

                    IntermediateDbDataMover intermediateDbDataMover = new IntermediateDbDataMover(GetConnectionStringBuilderForIntermediateDb(connectionString, intermediateDatabaseType));

                    long totalUsedRowCount = intermediateDbDataMover.GetTotalUsedRowCount();

                    return new ApiResponse
                    {
                        Status = true,
                        ApiStatus = true,
                        Message = "Record count has been fetched Successfully.",
                        Data = totalUsedRowCount
                    };
                }
                else
                {
                    return new ApiResponse
                    {
                        Status = false,
                        ApiStatus = true,
                        Message = "Machine Key or Decryption key is not Valid",
                        Data = null
                    };

                }
            }
            catch (Exception ex)
            {
                // Decryption, JSON, connection-string and database errors are logged and returned
                // as a failed response with the exception message, not thrown to the caller.
                BaseLogHandler.LogError(ex.Message, true, ex, System.Reflection.MethodInfo.GetCurrentMethod());
                return new ApiResponse
                {
                    Status = false,
                    ApiStatus = true,
                    Message = ex.Message,
                    Data = null
                };
            }
        }

        /// <summary>
        /// dbType is matched case-insensitively against "sql" and "postgresql", and a null dbType
        /// throws on ToLower. Any other value returns a builder with no target type or parameters
        /// set by this method. The connection string is parsed by SqlConnectionStringBuilder or
        /// NpgsqlConnectionStringBuilder, which throw on malformed input, and both callers catch
        /// that.
        /// </summary>
        public static Syncfusion.Dashboard.Web.Data.Handler.Model.ConnectionStringBuilder GetConnectionStringBuilderForIntermediateDb(string connectionString, string dbType)
        {
            Syncfusion.Dashboard.Web.Data.Handler.Model.ConnectionStringBuilder connectionStringBuilder = new Syncfusion.Dashboard.Web.Data.Handler.Model.ConnectionStringBuilder();
            switch (dbType.ToLower())
            {
                case "sql":
                    connectionStringBuilder.TargetConnectionType = Web.Data.Handler.Model.ConnectionType.SqlServer;
                    connectionStringBuilder.ConnectionParametersInfo = new Syncfusion.Dashboard.Web.Data.Handler.Model.ConnectionParametersInfo
                    {
                        SqlConnectionParameters = new Syncfusion.Dashboard.Web.Data.Handler.ConnectionParameters.SqlConnectionParameters
                        {
                            ConnectionStringBuilder = new SqlConnectionStringBuilder(connectionString)
                        }
                    };

                    break;
                case "postgresql":
                    connectionStringBuilder.TargetConnectionType = Web.Data.Handler.Model.ConnectionType.PostgreSql;
                    connectionStringBuilder.ConnectionParametersInfo.PostgreSqlConnectParameters = new Syncfusion.Dashboard.Web.Data.Handler.ConnectionParameters.PostgreSqlConnectParameters
                    {
                        ConnectionStringBuilder = new NpgsqlConnectionStringBuilder(connectionString)
                    };
                    break;
            }
            return connectionStringBuilder;
        }

        /// <summary>
        /// Same counting as GetRowCount, but it takes a plain connection string and does no
        /// decryption or machine-key check.
        /// </summary>
        public ApiResponse GetUsedRowCount(string connectionString)
        {
            try
            {
                if (string.IsNullOrEmpty(connectionString))
                {
                    return new ApiResponse
                    {
                        Status = false,
                        ApiStatus = true,
                        Message = "Connection string is empty",
                        Data = null
                    };
                }
                var intermediateDatabaseType = ConfigurationManager.AppSettings["IntermediateDatabaseType"];

                IntermediateDbDataMover intermediateDbDataMover = new IntermediateDbDataMover(GetConnectionStringBuilderForIntermediateDb(connectionString, intermediateDatabaseType));

                long totalUsedRowCount = intermediateDbDataMover.GetTotalUsedRowCount();

                return new ApiResponse
                {
                    Status = true,
                    ApiStatus = true,
                    Message = "Record count has been fetched Successfully.",
                    Data = totalUsedRowCount
                };

            }
            catch (Exception ex)
            {
                // Any failure is logged and reported in the response message with Status false, as
                // in GetRowCount.
                BaseLogHandler.LogError(ex.Message, true, ex, System.Reflection.MethodInfo.GetCurrentMethod());
                return new ApiResponse
                {
                    Status = false,
                    ApiStatus = true,
                    Message = ex.Message,
                    Data = null
                };
            }
        }
    }
}

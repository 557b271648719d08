/*
 * Merges imported data sources and their connections into the shared DashboardObject, writes
 * design-time streams either as loose files in a per-user cache folder or as one zipped SYDX
 * package, and saves a draft's dashboard, widget and filter JSON only when it differs from the
 * stored copy. Storage goes through FilePathHelper, with Azure blob settings from
 * GetAzureBlobSettings, which fetches them with the token once and then reuses the copy kept on
 * UserData. Join entries and schema requests from the client are turned into DataSource relations
 * and tables, and programmability tables are refreshed by pushing in parameter values and
 * rebuilding their fields. Most methods read DashboardObject, UserData or _token, so these need to
 * be set before the methods are called.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.Compression.Zip;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Core.JsonRepository;
using Syncfusion.Dashboard.Json.Base;
using Syncfusion.Dashboard.Service.Base.CoreHelpers;
using Syncfusion.Dashboard.Web.Data.Handler;
using Syncfusion.Dashboard.Web.Data.Handler.ConnectionParameters;
using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers;
using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model;
using Syncfusion.Dashboard.Web.Data.Handler.Model;
using Syncfusion.Dashboard.Web.Serialization.Model;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.MasterSlaveFilter;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Data;
using Syncfusion.Dashboard.Web.Serialization.Utility;
using Syncfusion.Server.Base.Encryption;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Xml.Serialization;
using JsonConverter = Syncfusion.Dashboard.Web.Serialization.Utility.JsonConverter;

namespace Syncfusion.Dashboard.Service.Base
    {
    public partial class DashboardDesignerHelper
        {
        /// <summary>
        /// Copies every data source of the container into DashboardObject under a unique name,
        /// together with the connection that has the same id, which is renamed to match. When
        /// isUpdate is false, the first data source whose id already exists ends the loop with
        /// false, and data sources added before it stay added. The method also returns true when
        /// DashboardObject or the container is null, in which case nothing is added. For non-sample
        /// imports, connectionString must be a valid SQL Server connection string, because it is
        /// parsed by SqlConnectionStringBuilder.
        /// </summary>
        private bool AddDataSourceToDashboardObject(DashboardContainer dashboardContainer, string connectionString, bool isSample, bool isUpdate, string publishId = null)
            {
            if (DashboardObject != null && dashboardContainer != null)
                {
                foreach (var datasource in dashboardContainer.DataSources)
                    {
                    if (!isUpdate)
                        {
                        // Duplicates are found by id only; a data source with a new id but an
                        // existing name is renamed below instead of rejected.
                        if (DashboardObject.DataSources.Get(datasource.Id) != null)
                            {
                            return false;
                            }
                        }
                    // The rename happens before the connection lookup, which is safe because
                    // connections are matched by id and not by name.
                    datasource.Name = GenerateUniqueDSName(datasource.Name);
                    var connection = dashboardContainer.Connections.FirstOrDefault(i => i.Id == datasource.Id);
                    if (!isSample)
                        {
                        // Checks the publish lookup table on the SQL Server given by
                        // connectionString for an existing entry for this data source id.
                        var dsInfo = GetDSMetadataFromLookupTable(datasource.Id, connectionString);
                        if (dsInfo != null)
                            {
                            // An existing entry wins: its DataSourceId becomes the data source's
                            // PublishId and nothing is written to the server.
                            datasource.PublishId = dsInfo.DataSourceId;
                            }
                        else
                            {
                            // No entry exists yet, so a publish status row is saved for this data
                            // source id and the given publishId on the same server.
                            var connectionStringBuilder = new ConnectionStringBuilder
                                {
                                TargetConnectionType = ConnectionType.SqlServer,
                                ConnectionParametersInfo = new ConnectionParametersInfo
                                    {
                                    SqlConnectionParameters = new SqlConnectionParameters
                                        {
                                        ConnectionStringBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder(connectionString)
                                        }
                                    }
                                };
                            IntermediateDbDataMover dataBaseProvider = new IntermediateDbDataMover(connectionStringBuilder, null);
                            // The target provider has to be created here, because
                            // TargetServerDataProvider is used on the next line.
                            dataBaseProvider.CreateTargetServerDataProviderInstance(connectionStringBuilder);
                            dataBaseProvider.TargetServerDataProvider.SavePublishStatus("", datasource.Id, publishId, "", null);
                            }
                        }
                    if (connection != null)
                        {
                        // The connection takes the possibly renamed data source name, so the two
                        // stay paired by name as well as by id.
                        connection.Name = datasource.Name;
                        DashboardObject.Connections.Add(connection);
                        }
                    DashboardObject.DataSources.Add(datasource);
                    }

                }
            return true;
            }

        /// <summary>
        /// Builds a SQL Server connection from connectionString and asks IntermediateDbDataMover
        /// for the lookup-table entry of the data source id; the caller treats a null result as
        /// "not yet published".
        /// </summary>
        private Web.Data.Handler.Model.LookupTableModel GetDSMetadataFromLookupTable(string datasourceId, string connectionString)
            {
            var connectionStringBuilder = new ConnectionStringBuilder
                {
                TargetConnectionType = ConnectionType.SqlServer,
                ConnectionParametersInfo = new ConnectionParametersInfo
                    {
                    SqlConnectionParameters = new SqlConnectionParameters
                        {
                        ConnectionStringBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder(connectionString)
                        }
                    }
                };
            IntermediateDbDataMover dataBaseProvider = new IntermediateDbDataMover(connectionStringBuilder, null);
            return dataBaseProvider.GetDataSourceInfo(datasourceId, null);
            }

        /// <summary>
        /// Appends an "(Imported…)" suffix until the name is free, always starting from the
        /// original name so suffixes never pile up. Example: if "Sales" is taken, the first pass
        /// gives "Sales(Imported)" and sets count to 1; if that is also taken, the next pass gives
        /// "Sales(Imported - 1)", then "Sales(Imported - 2)", and so on. The name comes back
        /// unchanged when it is free or when DashboardObject is null.
        /// </summary>
        private string GenerateUniqueDSName(string name)
            {
            string newName = name;
            string template = "(Imported{0})";
            int count = 0;
            while (IsDSPresent(newName))
                {
                newName = (name + string.Format(template, count == 0 ? "" : " - " + count));
                count = count + 1;
                }
            return newName;
            }

        private bool IsDSPresent(string name)
            {
            // With no DashboardObject, every name counts as absent.
            return DashboardObject != null ? DashboardObject.DataSources.GetByName(name) != null : false;
            }

        /// <summary>
        /// Has two modes. When there are no blob settings and singleFile is false, every stream is
        /// written as its own file under DesignTimeCache/&lt;user id or
        /// -1&gt;/&lt;clientId&gt;/&lt;folderName&gt; beside the application, and that folder path
        /// is returned. Otherwise all streams, together with the user's images, are packed into one
        /// archive named fileName with the extension changed to SYDX, and the result of that write
        /// is returned, or null when no archive was built.
        /// </summary>
        private string WriteStreamCollectionToFile(Syncfusion.Dashboard.Web.Serialization.Utility.StreamCollection streamCollection, AzureBlobResponse azureBlobSettings, string clientId, string folderName = "", string fileName = "", bool singleFile = false)
            {
            string folderPath = null;
            if (!string.IsNullOrWhiteSpace(folderName))
                {
                // Example: clientId "c1" and folderName "cache" give "c1/cache"; a blank
                // folderName leaves folderPath null.
                folderPath = string.Format("{0}/{1}", clientId, folderName);
                }
            if (azureBlobSettings == null && !singleFile)
                {
                string directoryPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DesignTimeCache", UserData?.UserId ?? "-1", folderPath);
                if (Directory.Exists(directoryPath))
                    {
                    // The old folder is removed recursively first, so files from an earlier write
                    // that are not in this collection do not remain.
                    Directory.Delete(directoryPath, true);
                    }
                // MoveNext advances the collection itself, so after this loop the collection has
                // been fully enumerated.
                while (streamCollection.MoveNext())
                    {
                    FilePathHelper.WriteStreamToFile(streamCollection.GetCurrentStream(), azureBlobSettings, folderPath, UserData?.UserId ?? "-1", streamCollection.GetCurrentStreamName());
                    }
                return directoryPath;
                }
            else
                {
                var sydxFile = GetSydxFile(streamCollection, azureBlobSettings, clientId);
                return sydxFile != null ? FilePathHelper.WriteStreamToFile(sydxFile, azureBlobSettings, folderPath, UserData?.UserId ?? "-1", Path.ChangeExtension(fileName, "SYDX")) : null;
                }
            }

        private MemoryStream GetSydxFile(Syncfusion.Dashboard.Web.Serialization.Utility.StreamCollection streamCollection, AzureBlobResponse azureBlobSettings, string clientId)
            {
            var imagepaths = FilePathHelper.ReadAllFiles(UserData?.UserId ?? "-1", azureBlobSettings, "Image", clientId);
            if (imagepaths != null && imagepaths.Count > 0)
                {
                foreach (string imagepath in imagepaths)
                    {
                    var streamReader = FilePathHelper.ReadFileAsStream(azureBlobSettings, clientId, UserData?.UserId ?? "-1", Path.GetFileName(imagepath), "Image");
                    // Rewinds the stored file stream so CopyTo copies it from the start and not
                    // from wherever it was left.
                    streamReader.Position = 0;
                    // The image is copied into its own MemoryStream, which is the stream actually
                    // added to the archive.
                    var memWnd = new MemoryStream();
                    streamReader.CopyTo(memWnd);
                    streamCollection.Add(Path.Combine("Resources\\Image", Path.GetFileName(imagepath)), memWnd);
                    }
                }
            var stream = new MemoryStream();
            using (var zipFile = new ZipArchive())
                {
                while (streamCollection.MoveNext())
                    {
                    // Each stream is rewound before it is added; the image copies made above are
                    // left at their end after CopyTo and would otherwise add empty entries.
                    streamCollection.GetCurrentStream().Position = 0;
                    zipFile.AddItem(streamCollection.GetCurrentStreamName(), streamCollection.GetCurrentStream(), false, FileAttributes.Normal);
                    }
                // The archive is written into stream while the ZipArchive is still open; the using
                // block disposes it afterwards.
                zipFile.Save(stream, false);
                }
            // Rewinds after writing so the caller reads the archive from its first byte.
            stream.Position = 0;
            return stream;
            }

        /// <summary>
        /// Returns the blob settings cached on UserData. If none are cached and a token is given,
        /// it fetches them from the server, stores them on UserData and puts UserData back in the
        /// cache under the token, so later calls skip the request. It returns null when UserData is
        /// null, when the token is empty, or when the request throws; the error is logged and not
        /// rethrown, and callers then fall back to local storage.
        /// </summary>
        private AzureBlobResponse GetAzureBlobSettings(string token)
            {
            try
                {
                if (UserData != null)
                    {
                    if (UserData.AzureBlobResponse != null)
                        {
                        return UserData.AzureBlobResponse;
                        }
                    else if (!string.IsNullOrEmpty(token))
                        {
                        AzureBlobResponse azureBlobSettings = new ServerRequestHandler(token).GetAzureBlobConnectionString();
                        UserData.AzureBlobResponse = azureBlobSettings;
                        CacheManager.AddToCache(token, UserData);
                        return azureBlobSettings;
                        }
                    }
                }
            catch (Exception e)
                {
                string errorMessage = e.ToString();
                // For a WebException that carries a response, the response body is logged instead
                // of the exception text, because the body holds the server's own error message.
                var webEx = e as System.Net.WebException;
                if (webEx != null && webEx.Response != null)
                    {
                    errorMessage = new System.IO.StreamReader(webEx.Response.GetResponseStream()).ReadToEnd();
                    }
                BaseLogHandler.LogError(errorMessage, true, e, MethodBase.GetCurrentMethod());
                }
            return null;
            }

        /// <summary>
        /// Maps a filter operator's display text to a FunctionType. The match is exact and
        /// case-sensitive, and any other text, including null, falls back to ISEQUAL, so for
        /// example "contains" also yields ISEQUAL.
        /// </summary>
        private FunctionType ConvertToFunctionType(string type)
            {
            switch (type)
                {
                case "=":
                    return FunctionType.ISEQUAL;
                case "Starts With":
                    return FunctionType.STARTSWITH;
                case "Ends With":
                    return FunctionType.ENDSWITH;
                case "Contains":
                    return FunctionType.CONTAINS;
                case "Not Contains":
                    return FunctionType.NOTCONTAINS;
                case "<>":
                    return FunctionType.NOTEQUALS;
                case ">":
                    return FunctionType.GREATERTHAN;
                case ">=":
                    return FunctionType.GREATEROREQUALS;
                case "<":
                    return FunctionType.LESSTHAN;
                case "<=":
                    return FunctionType.LESSOREQUALS;
                case "Between":
                    return FunctionType.BETWEEN;
                case "Not Between":
                    return FunctionType.NOTBETWEEN;
                default: return FunctionType.ISEQUAL;
                }
            }

        private static List<FileModel> GetAvailableDB(FileType fileExtension)
            {
            // Static: it goes through designerInstance and not through this object's state.
            return designerInstance.GetFiles(fileExtension);
            }

        /// <summary>
        /// Writes the dashboard container to dashboard.json for the given id only when its content
        /// differs from the stored file, or when no stored file exists. Both texts are deserialized
        /// into JsonDashboardContainer and serialized again before comparing, so differences only
        /// in whitespace or formatting do not cause a write. Text that cannot be parsed throws to
        /// the caller, and nothing is written.
        /// </summary>
        private void saveDashboardInformation(string container, string id, string dt)
            {

            string fileDataInStorage = FilePathHelper.ReadTextFile(Path.ChangeExtension("dashboard", "json"), id, UserData?.UserId, GetAzureBlobSettings(_token), false);
            if (!string.IsNullOrEmpty(fileDataInStorage))
                {
                try
                    {
                    var localDBJson = JsonConvert.DeserializeObject<JsonDashboardContainer>(container);
                    var userDBJson = JsonConvert.DeserializeObject<JsonDashboardContainer>(fileDataInStorage);
                    // Compares the normalized JSON strings, so the stored text and the incoming
                    // text are brought to the same layout first.
                    if (!JsonConvert.SerializeObject(localDBJson).Equals(JsonConvert.SerializeObject(userDBJson)))
                        {
                        FilePathHelper.WriteTextFile(container, GetAzureBlobSettings(_token), id, Path.ChangeExtension("dashboard", "json"), UserData?.UserId, dt, false, false);
                        }
                    }
                catch (Exception)
                    {
                    throw;
                    }
                }
            else
                {
                FilePathHelper.WriteTextFile(container, GetAzureBlobSettings(_token), id, Path.ChangeExtension("dashboard", "json"), UserData?.UserId, dt, false, false);
                }
            }
        #region Widgets

        /// <summary>
        /// Same compare-then-write pattern for widgetdata.json: each element of the stored array
        /// and of the incoming array is deserialized into WidgetProperties, and the file is
        /// rewritten only when the counts or the serialized lists differ. An element that does not
        /// deserialize into WidgetProperties is kept as null in its list, and parse errors reach
        /// the caller.
        /// </summary>
        private void SaveWidgetInfo(object widgetData, string id, string dt)
            {
            string localWidgets = widgetData.ToString();
            string userWidgetJson = FilePathHelper.ReadTextFile(Path.ChangeExtension("widgetdata", "json"), id, UserData?.UserId, GetAzureBlobSettings(_token), false);

            if (!string.IsNullOrEmpty(userWidgetJson))
                {
                try
                    {
                    JArray userAllWidgets = JArray.Parse(userWidgetJson);
                    List<WidgetProperties> userwidgets = new List<WidgetProperties>();
                    foreach (var item in userAllWidgets)
                        {
                        userwidgets.Add(JsonConverter.DeSerializeDOM(item.ToString()) as WidgetProperties);
                        }
                    JArray localAllWidgets = JArray.Parse(localWidgets);
                    var localWidgetList = new List<WidgetProperties>();
                    foreach (var itm in localAllWidgets)
                        {
                        localWidgetList.Add(JsonConverter.DeSerializeDOM(itm.ToString()) as WidgetProperties);
                        }
                    // The count check decides mismatched lengths without serializing; for equal
                    // lengths, the serialized lists are compared in order.
                    if (userwidgets.Count != localWidgetList.Count || !JsonConvert.SerializeObject(userwidgets).Equals(JsonConvert.SerializeObject(localWidgetList)))
                        {
                        SaveWidgetInformation(widgetData, id, dt);
                        }
                    }
                catch (Exception)
                    {
                    throw;
                    }
                }
            else
                {
                SaveWidgetInformation(widgetData, id, dt);
                }
            }

        /// <summary>
        /// Writes the widget data as it is, with no comparison; SaveWidgetInfo calls it only after
        /// finding a difference.
        /// </summary>
        private void SaveWidgetInformation(object widgetData, string id, string dt = null)
            {
            FilePathHelper.WriteTextFile(widgetData.ToString(), GetAzureBlobSettings(_token), id, Path.ChangeExtension("widgetdata", "json"), UserData?.UserId, dt, false, false);
            }

        #endregion

        #region Filters        
        /// <summary>
        /// Compare-then-write for filterdata.json: both texts are deserialized into
        /// MasterSlaveFilter Settings, and only their MasterSlaveFilterActions lists are compared,
        /// first by count and then by serialized JSON. A missing or empty stored file leads
        /// straight to a write.
        /// </summary>
        private void SaveFilterInfo(object filterData, string id, string dt = null)
            {
            string localFilterData = filterData.ToString();
            string fileDataInStorage = FilePathHelper.ReadTextFile(Path.ChangeExtension("filterdata", "json"), id, UserData?.UserId, GetAzureBlobSettings(_token), false);
            if (!string.IsNullOrEmpty(fileDataInStorage))
                {
                try
                    {
                    List<MasterSlaveFilterAction> userFilters = (JsonConverter.DeSerializeDOM(fileDataInStorage) as Syncfusion.Dashboard.Web.Serialization.Model.DataSources.MasterSlaveFilter.Settings).MasterSlaveFilterActions;
                    List<MasterSlaveFilterAction> localFilters = (JsonConverter.DeSerializeDOM(localFilterData) as Syncfusion.Dashboard.Web.Serialization.Model.DataSources.MasterSlaveFilter.Settings).MasterSlaveFilterActions;
                    if (userFilters.Count != localFilters.Count || !JsonConvert.SerializeObject(userFilters).Equals(JsonConvert.SerializeObject(localFilters)))
                        {
                        SaveFilterInformation(filterData, id, dt);
                        }
                    }
                catch (Exception)
                    {
                    throw;
                    }
                }
            else
                {
                SaveFilterInformation(filterData, id, dt);
                }
            }

        private void SaveFilterInformation(object filterData, string id, string dt = null)
            {
            // Writes the filter data unconditionally; the compare step happens in SaveFilterInfo.
            FilePathHelper.WriteTextFile(filterData.ToString(), GetAzureBlobSettings(_token), id, Path.ChangeExtension("filterdata", "json"), UserData?.UserId, dt, false, false);
            }
        #endregion

        private void SavePublishedIdInformation(object idInfo, string id)
            {
            // Always overwrites publishediddetails.json, with no comparison and no dt value.
            FilePathHelper.WriteTextFile(idInfo.ToString(), GetAzureBlobSettings(_token), id, Path.ChangeExtension("publishediddetails", "json"), UserData?.UserId, null, false, false);
            }

        /// <summary>
        /// Returns null for an empty id; otherwise it resolves the id in DashboardObject and hands
        /// the resulting data source to the overload that takes a DataSource.
        /// </summary>
        private object GetQuerySchema(string dsId)
            {
            if (!string.IsNullOrEmpty(dsId))
                {
                var dataSource = DashboardObject.DataSources.Get(dsId);
                return GetQuerySchema(dataSource);
                }
            return null;
            }

        /// <summary>
        /// Maps a connection type name to a fixed Guid, and several type names share the same Guid.
        /// Any unlisted name, including null, keeps the initial value, which is the same Guid that
        /// "SQL" gets.
        /// </summary>
        private Guid GetConnectionId(string connectionType)
            {
            Guid result = new Guid("dc8b01ad-9970-4dab-a066-499ec13a6e21");
            switch (connectionType)
                {
                case "SQL":
                case "AzureSQLDataWarehouse":
                    result = new Guid("dc8b01ad-9970-4dab-a066-499ec13a6e21");
                    break;
                case "Jalritia":
                    result = new Guid("60da598b-b8f2-4d30-8615-b6f9b11a7d29");
                    break;
                case "Oracle":
                    result = new Guid("459bd948-d36a-4c42-9336-8c59d4930657");
                    break;
                case "File":
                    result = new Guid("95461dca-86c3-4a40-8e02-45d4230b2514");
                    break;
                case "Redshift":
                case "PostgreSQL":
                case "AmazonAuroraPostgreSQL":
                case "GoogleCloudPostgreSQL":
                    result = new Guid("dc8b01ad-9970-4dab-a066-499ec13a6e22");
                    break;
                case "MySQL":
                case "MariaDB":
                case "AmazonAuroraMySQL":
                case "MemSQL":
                case "GoogleCloudMySQL":
                    result = new Guid("cec095e0-c987-4bca-a3e3-14f2693673c6");
                    break;
                case "WEB":
                    result = new Guid("4c999ed0-d95d-4653-a341-f3e99285f920");
                    break;
                case "clientmodeConnections":
                    result = new Guid("dc8b01ad-9970-4dab-a066-499ec13a6e23");
                    break;
                default:
                    break;
                }
            return result;
            }

        /// <summary>
        /// Replaces all table relations with one relation per join entry, holding one condition per
        /// joined field pair. Tables and fields are matched by id; a missing left or right table
        /// throws when its field is resolved.
        /// </summary>
        private void BuildJoinInfoCore(List<JoinTableInfo> joinInfo, DataSource dataSet)
            {
            // Relations are cleared first, so afterwards the data source holds exactly one
            // relation per entry of joinInfo.
            dataSet.TableRelations.Clear();
            joinInfo.ForEach(i =>
            {
                DataTableJoinInfo relation = new DataTableJoinInfo()
                    {
                    LeftTableIdentifier = i.LeftTableId,
                    RightTableIdentifier = i.RightTableId,
                    Type = GetJoinType(i)
                    };
                // The first joined field becomes the root condition, and each later field is added
                // with its own Operator. Example: fields A and B, with B's Operator set to "OR",
                // give A OR B; A's own Operator is not read.
                AndOrRoot<JoinOn> conditions = null;
                i.JoinedFields?.ForEach(k =>
                {
                    JoinOn condition = new JoinOn()
                        {
                        Operator = GetJoinFunctionType(k.Condition),
                        Field1 = new FieldReferenceInfo(dataSet.Tables.FirstOrDefault(j => j.Id.Equals(i.LeftTableId)).Fields.FirstOrDefault(j => j.Id.Equals(k.LeftTableFieldId))),
                        Field2 = new FieldReferenceInfo(dataSet.Tables.FirstOrDefault(j => j.Id.Equals(i.RightTableId)).Fields.FirstOrDefault(j => j.Id.Equals(k.RightTableFieldId)))
                        };
                    if (conditions == null)
                        conditions = condition;
                    else
                        conditions.Add(condition, GetJoinOperator(k.Operator));
                });
                // A join with null or empty JoinedFields keeps whatever JoinOn the new relation
                // had by default.
                relation.JoinOn = conditions ?? relation.JoinOn;
                dataSet.TableRelations.Add(relation);
            });
            }

        /// <summary>
        /// Maps a join condition symbol to a FunctionType. Only "=", "&lt;=", "&gt;=" and "!=" are
        /// recognized, so "&lt;", "&gt;", "&lt;&gt;" or null all become ISEQUAL.
        /// </summary>
        private FunctionType GetJoinFunctionType(string condition)
            {
            FunctionType operatorType = FunctionType.ISEQUAL;
            switch (condition)
                {
                case "=":
                    operatorType = FunctionType.ISEQUAL;
                    break;
                case "<=":
                    operatorType = FunctionType.LESSOREQUALS;
                    break;
                case ">=":
                    operatorType = FunctionType.GREATEROREQUALS;
                    break;
                case "!=":
                    operatorType = FunctionType.NOTEQUALS;
                    break;
                default:
                    break;
                }
            return operatorType;
            }

        /// <summary>
        /// Upper-cases the text so "or not" and "OR NOT" match alike; null or any other text gives
        /// And.
        /// </summary>
        private AndOrOperator GetJoinOperator(string condition)
            {
            AndOrOperator operatorType = AndOrOperator.And;
            switch (condition?.ToUpper())
                {
                case "OR":
                    operatorType = AndOrOperator.Or;
                    break;
                case "OR NOT":
                    operatorType = AndOrOperator.OrNot;
                    break;
                case "AND NOT":
                    operatorType = AndOrOperator.AndNot;
                    break;
                default:
                    break;
                }
            return operatorType;
            }

        /// <summary>
        /// Rebuilds the schema of dataSet from a client request and returns the same instance,
        /// changed in place. The "category" key is required and is read directly. When no "tableId"
        /// is sent, only the programmability tables are refreshed with the parameter values sent.
        /// When a tableId is sent, the matching table is added, replaced or reconnected by
        /// GetInternalSchemaFields, and if any parameters were sent, field visibility is afterwards
        /// copied back from a snapshot taken before the rebuild.
        /// </summary>
        private DataSource GetSchemaFields(bool isAdd, Dictionary<string, object> jsonResult, DataSource dataSet)
            {
            string categoryId = string.Empty;
            string category = jsonResult["category"].ToString();
            List<Parameter> parameterInfo = new List<Parameter>();
            // The snapshot is taken before any change, so the field visibility from before the
            // rebuild can be restored afterwards.
            DataSource objectDataSet = dataSet.Clone(false) as DataSource;
            if (jsonResult.ContainsKey("parameters") && jsonResult["parameters"] != null && !string.IsNullOrEmpty(jsonResult["parameters"].ToString()))
                {
                parameterInfo = (JsonConverter.Deserialize<List<Parameter>>(jsonResult["parameters"].ToString()));
                }
            // The connection is found by the data source's id, as elsewhere in this class.
            var connectionParent = DashboardObject.Connections.FirstOrDefault(i => i.Id.Equals(dataSet?.Id));

            Syncfusion.Dashboard.Core.Connection.SchemaDetails reqSchemaDetails = new Syncfusion.Dashboard.Core.Connection.SchemaDetails();

            // Both keys must be present; otherwise the request asks for the schema with an empty
            // table and schema name.
            if (jsonResult.ContainsKey("tableName") && jsonResult.ContainsKey("tableSchema"))
                {
                reqSchemaDetails.schemaName = (jsonResult["tableSchema"]).ToString();
                reqSchemaDetails.tableName = (jsonResult["tableName"]).ToString();
                }
            // Null when no connection matches; the schema result is only used on the tableId path
            // below.
            var schemaCollection = connectionParent?.GetSchemaAsync(category, reqSchemaDetails, false);

            if (jsonResult.ContainsKey("tableId") && jsonResult["tableId"] != null && !string.IsNullOrEmpty(jsonResult["tableId"].ToString()))
                {
                categoryId = jsonResult["tableId"].ToString();
                }

            if (string.IsNullOrEmpty(categoryId))
                {
                foreach (var item in dataSet.Tables)
                    {
                    if (item as DataSourceProgrammabilityTable != null)
                        {
                        foreach (var para in (item as DataSourceProgrammabilityTable).Parameters)
                            {
                            // A parameter with no matching entry keeps its current value.
                            para.Value.Value = parameterInfo?.Find(i => i.Name == para.Id)?.Value ?? para.Value.Value;
                            }
                        // Reading Result blocks until the field build has finished; a build error
                        // is rethrown as the original exception.
                        var result = (item as DataSourceProgrammabilityTable).BuildSourceFieldsAsync();
                        if (result.Result.HasError)
                            {
                            throw result.Result.Exception;
                            }
                        (item as DataSourceProgrammabilityTable).BuildTemporaryTableAsync();
                        }
                    }
                }
            else
                {
                GetInternalSchemaFields(isAdd, dataSet, parameterInfo, schemaCollection, reqSchemaDetails.tableName, reqSchemaDetails.schemaName, categoryId, jsonResult);
                // Visibility is restored only when parameters were sent, because the parameter
                // values are what drive the programmability tables' field rebuild.
                if (parameterInfo.Count >= 1)
                    {
                    foreach (var reqtable in objectDataSet.Tables)
                        {
                        if (reqtable is DataSourceProgrammabilityTable)
                            {
                            foreach (var field in reqtable.Fields)
                                {
                                // Fields are matched by name across every table of dataSet, so a
                                // name that appears in several tables has all of its copies
                                // updated.
                                dataSet.Tables.ForEach(i =>
                                {
                                    // A table of dataSet without a field of that name is passed
                                    // over.
                                    var sameField = i.Fields.FirstOrDefault(j => j.Name == field.Name);
                                    if (sameField != null)
                                    {
                                        sameField.IsVisible = field.IsVisible;
                                    }
                                }
                                 );
                                }
                            }
                        }
                    }
                }

            return dataSet;
            }

        /// <summary>
        /// Reads isShared, sourceId (default "") and alias (default null) from the request, then
        /// searches the schema categories in order for the first table whose schema equals
        /// requiredSchema and whose name matches requiredTable. Stored procedures are matched by
        /// ProgrammabilityId, and every other table by Id. On that first match, the table is
        /// reconnected or replaced, all programmability tables of dataSet are refreshed, and the
        /// search stops.
        /// </summary>
        private void GetInternalSchemaFields(bool isAdd, DataSource dataSet, List<Parameter> parameterInfo, Syncfusion.Dashboard.Core.OperationResult<Syncfusion.Dashboard.Core.Connection.ConnectionSchema> schemaCollection, string requiredTable, string requiredSchema, string tableId, Dictionary<string, object> jsonResult)
            {
            // A present value goes through bool.Parse, so "true" or "False" are accepted; a
            // missing key gives false.
            bool isShared = (jsonResult.ContainsKey("isShared") && Convert.ToString(jsonResult["isShared"]) != null) ? bool.Parse(jsonResult["isShared"].ToString()) : false;
            string sourceId = (jsonResult.ContainsKey("sourceId") && jsonResult["sourceId"] != null) ? jsonResult["sourceId"].ToString() : "";
            string alias = (jsonResult.ContainsKey("alias") && jsonResult["alias"] != null) ? jsonResult["alias"].ToString() : null;
            foreach (var item in schemaCollection?.Result.Categories)
                {
                Syncfusion.Dashboard.Core.Connection.SchemaTable schemaDT = null;
                if (item.Id == "Stored Procedures")
                    {
                    // Tables in the stored procedure category are cast to
                    // SchemaProgrammabilityTable to match on their ProgrammabilityId.
                    schemaDT = item.Tables.FirstOrDefault(i => (i as Syncfusion.Dashboard.Core.Connection.SchemaProgrammabilityTable).ProgrammabilityId.Equals(requiredTable) && i.Schema.Equals(requiredSchema));
                    }
                else
                    {
                    schemaDT = item.Tables.FirstOrDefault(i => i.Id.Equals(requiredTable) && i.Schema.Equals(requiredSchema));
                    }

                if (schemaDT != null)
                    {
                    // Only the presence of the IsReconnect key is checked, not its value, and the
                    // reconnect path is taken only when dataSet already has a table named after
                    // the schema table's Id.
                    if (jsonResult.ContainsKey("IsReconnect") && (dataSet.Tables.Any(i => i?.Name == schemaDT?.Id)))
                        {
                        DashboardObject.Connections.FirstOrDefault(i => i.Id.Equals(dataSet?.Id))?.GetReconnectSchemaFields(dataSet, tableId, schemaDT);
                        }
                    else if (isAdd || item.Id == "Stored Procedures")
                        {
                        // The table is removed by its identifier before it is added again, so
                        // adding the same table a second time replaces it rather than duplicating
                        // it. Stored procedures are replaced even when isAdd is false.
                        dataSet.RemoveTable(schemaDT.TableIdentifier);
                        dataSet.AddTable(schemaDT, tableId, isShared, sourceId, alias);
                        }
                    // Every programmability table in dataSet is refreshed here, not only the table
                    // just added.
                    foreach (var reqtable in dataSet.Tables)
                        {
                        if (reqtable is Syncfusion.Dashboard.Core.DataSources.DataSourceProgrammabilityTable)
                            {
                            foreach (var para in (reqtable as Syncfusion.Dashboard.Core.DataSources.DataSourceProgrammabilityTable).Parameters)
                                {
                                // Unlike line 516 there is no null check on parameterInfo; a
                                // missing name keeps the current value.
                                para.Value.Value = parameterInfo.Find(i => i.Name == para.Id)?.Value ?? para.Value.Value;
                                }
                            // Result blocks until the fields are built, and an error stops the
                            // method by rethrowing its exception.
                            var result = (reqtable as Syncfusion.Dashboard.Core.DataSources.DataSourceProgrammabilityTable).BuildSourceFieldsAsync();
                            if (result.Result.HasError)
                                {
                                throw result.Result.Exception;
                                }
                            (reqtable as Syncfusion.Dashboard.Core.DataSources.DataSourceProgrammabilityTable).BuildTemporaryTableAsync();
                            }
                        }
                    // Only the first category that holds a match is used; any later categories are
                    // not searched.
                    break;
                    }
                }
            }
        }
    }

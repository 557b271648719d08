/*
 * Opens dashboards for the web designer and publishes their data sources. OpenDashboard collects
 * the package entries from a folder, a .sydx archive, a server download or a supplied stream. It
 * rejects packages the web designer cannot edit, deserializes the rest and, through
 * SaveAndGetDashboardInfo, writes widgets, filters and the container to the client's draft storage
 * with a timestamp. ReadDrafts rebuilds the same DashboardInfo from those stored JSON drafts.
 * SaveDatasourceToServer builds a .syds file from the saved draft, publishes it and records the
 * publish id in the intermediate database.
 */
#region Namespaces

using System;
using System.Linq;
using Newtonsoft.Json;
using System.Reflection;
using System.IO;
using System.Net;
using System.Data.SqlClient;
using System.Configuration;
using System.Collections.Generic;
using System.Web;
using Npgsql;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Service.Base.CoreHelpers;
using Syncfusion.Dashboard.Service.Base.Implementation.Model;
using Syncfusion.Dashboard.Web.Data.Handler;
using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers;
using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model;
using Syncfusion.Dashboard.Web.Data.Handler.Model;
using Syncfusion.Dashboard.Web.Serialization;
using Syncfusion.Dashboard.Web.Serialization.Utility;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Data;
using Syncfusion.Dashboard.Json.Base.Google_Analytics;
using Syncfusion.Dashboard.Web.OAuth.Model;
using System.Web.Script.Serialization;
using Syncfusion.Dashboard.Core.Exceptions;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Server.Base.Encryption;
using Syncfusion.Dashboard.Web.OAuth;
using Syncfusion.Dashboard.Web.Data.Handler.ConnectionParameters;
using Syncfusion.Dashboard.Service.Base.Implementation.Helpers;
using Syncfusion.Dashboard.Web.Data.Handler.Util;
using DataSource = Syncfusion.Dashboard.Core.DataSources.DataSource;
using DataSourceModel = Syncfusion.Dashboard.Web.Serialization.Model.DataSources.DataSource;
using JsonConverter = Syncfusion.Dashboard.Web.Serialization.Utility.JsonConverter;
using Settings = Syncfusion.Dashboard.Web.Serialization.Model.DataSources.MasterSlaveFilter.Settings;

#endregion Namespaces

namespace Syncfusion.Dashboard.Service.Base
{
    public partial class DashboardDesignerHelper
    {
        #region Dashboard Open

        /// <summary>
        /// Call this method to open a dashboard. dashboard can be either a folder or a .sydx file
        /// </summary>
        /// <param name="path">local file path of the Folder or file</param>
        /// <param name="clientID">client id</param>
        /// <returns>Opens a dashboard</returns>
        public OpenDashboardResponse OpenDashboard(string path, string clientID, bool deserializeData = true, MemoryStream sydxStream = null)
        {
            // Starts empty so every branch has a dictionary to test. It maps entry names inside
            // the dashboard package, such as "Settings.xml", to their contents.
            Dictionary<string, string> memoryStreamCollection = new Dictionary<string, string>();
            try
            {
                DashboardDeserializer deserializer = new DashboardDeserializer();

                // With neither a path nor a stream the whole block is skipped, and the final
                // "Unable to open the dashboard" response is returned.
                if (!String.IsNullOrEmpty(path) || sydxStream != null)
                {
                    // This is the default timestamp for the drafts. Each source branch below
                    // replaces it with a file write time or the server's modified time.
                    DateTime lastModifiedTime = DateTime.UtcNow;

                    // Sources are tried in a fixed order: an unpacked folder, a local .sydx
                    // archive (extension compared case-insensitively), a server resource id when a
                    // user is signed in, then the supplied stream. A path that matches none of
                    // these with no stream throws, and the catch turns that into a failed
                    // response.
                    if (Directory.Exists(path))
                    {
                        memoryStreamCollection = GetStreamCollectionFromDirectory(path);
                        // File.GetLastWriteTime gives local time, so when it is formatted later
                        // with the K specifier it carries the local offset.
                        lastModifiedTime = File.GetLastWriteTime(path);
                    }
                    else if (File.Exists(path) && Path.GetExtension(path).ToUpperInvariant() == ".SYDX")
                    {
                        memoryStreamCollection = GetStreamCollectionFromZip(path, clientID);
                        lastModifiedTime = File.GetLastWriteTime(path);
                    }
                    else if (UserData != null && !string.IsNullOrEmpty(path))
                    {
                        var serverHandler = new ServerRequestHandler(_token);
                        var memoryStream = serverHandler.DownloadDashboard(path); //path will be resource id
                        // A failed download ends early with Status false and no message.
                        if (memoryStream == null)
                        {
                            return new OpenDashboardResponse { Status = false };
                        }
                        memoryStreamCollection = GetStreamCollectionFromFileStream(memoryStream, clientID);

                        //get modified date of the report file
                        DateTime dt = serverHandler.GetModfiedDateTime(clientID);
                        // A DateTime.MinValue result is treated as no timestamp and replaced by
                        // the current UTC time.
                        lastModifiedTime = DateTime.Equals(dt, DateTime.MinValue) ? DateTime.UtcNow : dt;
                    }
                    else if (sydxStream != null)
                    {
                        memoryStreamCollection = GetStreamCollectionFromFileStream(sydxStream, clientID);

                        //get modified date of the report file
                        DateTime dt = new ServerRequestHandler(_token).GetModfiedDateTime(clientID);
                        // Same fallback as the download branch. The modified time is still looked
                        // up on the server by clientID, even though the content came from the
                        // caller's stream.
                        lastModifiedTime = DateTime.Equals(dt, DateTime.MinValue) ? DateTime.UtcNow : dt;
                    }
                    else
                    {
                        throw new Exception("Invalid Dashboard File");
                    }

                    // Three compatibility gates run before deserializing. A package without
                    // Settings.xml is reported as an old report, more than one entry containing
                    // "Dashboards/" counts as multi-tabbed, and a failed version comparison is
                    // also flagged IsMultiTabbed.
                    if (!memoryStreamCollection.ContainsKey("Settings.xml"))
                    {
                        return new OpenDashboardResponse { Status = false, IsOldReport = true, IsMultiTabbed = false, Message = "This version of dashboard is not compatible with web dashboard designer. Please upgrade the dashboard to the latest version." };
                    }
                    // For example, entries "Dashboards/A" and "Dashboards/B" give a count of 2 and
                    // the open is refused; a single such entry passes.
                    if ((memoryStreamCollection.Count(i => i.Key.Contains("Dashboards/"))) > 1)
                    {
                        return new OpenDashboardResponse { Status = false, IsOldReport = false, IsMultiTabbed = true, Message = "The dashboard that you are trying to edit contains multiple reports and it is currently not supported in the web designer. Please use the desktop designer instead." };
                    }
                    if (!deserializer.VersionComparison(memoryStreamCollection))
                    {
                        return new OpenDashboardResponse { Status = false, IsOldReport = false, IsMultiTabbed = true, Message = "This version of dashboard is currently not supported in the web designer. Please use the desktop designer instead." };
                    }
                    // The deserializer yields a dictionary keyed by DashboardInfoType.
                    // SaveAndGetDashboardInfo stores each part as a draft under clientID and
                    // returns the assembled DashboardInfo.
                    var dashboardInformationDictionary = (Dictionary<DashboardInfoType, object>)deserializer.OpenDashboard(memoryStreamCollection);
                    var objectToSerialize = SaveAndGetDashboardInfo(dashboardInformationDictionary, clientID, lastModifiedTime);
                    // With deserializeData the DashboardInfo is returned as a serialized string;
                    // otherwise the object itself is returned for the caller to serialize.
                    return new OpenDashboardResponse { Status = true, Data = deserializeData ? (object)_dbrdTypeSerializer.Serialize(objectToSerialize) : objectToSerialize, IsOldReport = false, IsMultiTabbed = false };
                }
            }
            catch (Exception e)
            {
                // For a WebException that carries a response, the server's response body replaces
                // the exception text, both in the log and in the returned Message.
                string errorMsg = e.ToString();

                // log error
                if (e is WebException webException)
                {
                    if (webException.Response != null)
                    {
                        errorMsg = new StreamReader(webException.Response.GetResponseStream()).ReadToEnd();
                    }
                }

                BaseLogHandler.LogError(errorMsg, true, e, MethodBase.GetCurrentMethod());
                return new OpenDashboardResponse { Status = false, Message = errorMsg, IsMultiTabbed = false, IsOldReport = false };
            }
            return new OpenDashboardResponse { Status = false, Message = "Unable to open the dashboard", IsMultiTabbed = false, IsOldReport = false };
        }


        /// <summary>
        /// Rebuilds the editor state from the drafts stored for clientID rather than from the
        /// dashboard package. The anonymous result uses lower-case status and data members, unlike
        /// OpenDashboardResponse.
        /// </summary>
        public object OpenDashboardFromDraft(string clientID)
        {
            try
            {
                var objectToSerialize = ReadDrafts(clientID);
                return new { status = true, data = _dbrdTypeSerializer.Serialize(objectToSerialize) };
            }
            catch (Exception e)
            {
                BaseLogHandler.LogError(e.ToString(), true, e, MethodBase.GetCurrentMethod());
                return new { status = false, IsOldReport = false };
            }
        }

        /// <summary>
        /// Publishes one of the dashboard's data sources to the server as a .syds file. Only
        /// datasourceName and datasourceId are checked first; datasource, name and description are
        /// read directly. A missing key throws KeyNotFoundException, which the final catch returns
        /// as Message. Without the two required keys the new ApiResponse is returned unchanged.
        /// </summary>
        public ApiResponse SaveDatasourceToServer(Dictionary<string, object> jsonData)
        {
            var apiResponse = new ApiResponse();
            try
            {
                // required fields
                if (jsonData.ContainsKey("datasourceName") && jsonData.ContainsKey("datasourceId"))
                {
                    var datasource = jsonData["datasource"].ToString();
                    string name = jsonData["name"].ToString();
                    string description = jsonData["description"].ToString();

                    // The mode key is optional. Only the exact value "connection" marks the
                    // publish as a connection.
                    bool isConnection = jsonData.ContainsKey("mode") ? jsonData["mode"].ToString() == "connection" : false;

                    // ds supplies the Id and is handed to PublishDataSourceToServer. The copy in
                    // DashboardObject is the one that gets renamed and saved.
                    var ds = JsonConvert.DeserializeObject<DataSourceModel>(datasource);

                    // load dashboard from file
                    LoadDashboard(ClientId, false);

                    //To update changes done for dataSource in dashboard
                    var dashboardDs = DashboardObject.DataSources.Get(ds.Id);
                    // The data source takes the new name, and so does its first linked connection
                    // whenever Connections.Get finds one.
                    dashboardDs.Name = name;
                    var connection = DashboardObject.Connections.Get(dashboardDs.ConnectionIds.FirstOrDefault());
                    if (connection != null)
                        connection.Name = name;

                    // The draft is saved before GenerateSydsFile reads the stored dashboard.json
                    // back from draft storage.
                    AutoSaveReport(ClientId, false);
                    //Here we need to first get the IntermediateDatabaseType,  instance type and then check with Lookup Table
                    string dataBaseType = ConfigurationManager.AppSettings["IntermediateDatabaseType"];
                    var apiIntermDbConnData = new ApiResponse();
                    // generate syds file stream
                    var contents = GenerateSydsFile(jsonData["datasourceName"].ToString(), jsonData["datasourceId"].ToString());

                    // For PostgreSQL, the portable database's connection string is encrypted here
                    // so that both branches hold the same encrypted form for the decrypt calls
                    // below. Any other setting fetches the data from the server, which must report
                    // Status, ApiStatus and non-null Data.
                    if (dataBaseType.ToLower().Equals("postgresql"))
                    {
                        apiIntermDbConnData.Data = new ApiIntermediateDBSettings()
                        {
                            ConnectionString =
                                TokenCryptography.DoEncryption(GetConnectionStringOfPortablePostgreSQLDatabase(), EncryptionKeyLength.HashSize256)

                        };
                    }
                    else
                    {
                        apiIntermDbConnData = GetIntermediateDBConnectionData();
                        if (!apiIntermDbConnData.Status || !apiIntermDbConnData.ApiStatus || apiIntermDbConnData.Data == null)
                        {
                            throw new Exception("Intermediate DB connection information is empty");
                        }
                    }
                    // Get Lookuptable entry with necessary schedule details
                    var dsMeatadataFromLookupTable = GetDSMetadataFromLookupTable(ds.Id, new TokenCryptography().Decrypt((apiIntermDbConnData.Data as ApiIntermediateDBSettings).ConnectionString, EncryptionKeyLength.HashSize256));

                    // publish the syds file to the server
                    var response = PublishDataSourceToServer(contents, name, description, ds, dsMeatadataFromLookupTable?.DataSourceId ?? ds.PublishId, dsMeatadataFromLookupTable?.ScheduleId, isConnection);

                    // PublishDataSourceToServer received the lookup table's DataSourceId and
                    // ScheduleId when an entry exists for ds.Id, so an already listed source keeps
                    // its server item and schedule. Otherwise ds.PublishId and a null schedule are
                    // sent. ApiStatus carries the server's answer.
                    if (response.ApiStatus)
                    {
                        // The intermediate database connection is rebuilt from the same decrypted
                        // string, as a PostgreSQL or SQL Server builder to match the configured
                        // type.
                        ConnectionStringBuilder connStrBuilder;
                        if (dataBaseType.ToLower().Equals("postgresql"))
                        {
                            connStrBuilder = new ConnectionStringBuilder
                            {
                                TargetConnectionType = ConnectionType.PostgreSql,
                                ConnectionParametersInfo = new ConnectionParametersInfo()
                                {
                                    PostgreSqlConnectParameters = new PostgreSqlConnectParameters()
                                    {
                                        ConnectionStringBuilder = new NpgsqlConnectionStringBuilder(new TokenCryptography().Decrypt((apiIntermDbConnData.Data as ApiIntermediateDBSettings).ConnectionString, EncryptionKeyLength.HashSize256))
                                    }
                                }
                            };
                        }
                        else
                        {
                            connStrBuilder = new ConnectionStringBuilder
                            {
                                TargetConnectionType = ConnectionType.SqlServer,
                                ConnectionParametersInfo = new ConnectionParametersInfo()
                                {
                                    SqlConnectionParameters = new SqlConnectionParameters()
                                    {
                                        ConnectionStringBuilder = new SqlConnectionStringBuilder(new TokenCryptography().Decrypt((apiIntermDbConnData.Data as ApiIntermediateDBSettings).ConnectionString, EncryptionKeyLength.HashSize256))
                                    }
                                }
                            };
                        }

                        //On successful publishing data of datasource, call function to update IsPublished Status to DataSourceList table
                        IntermediateDbDataMover dataMover = new IntermediateDbDataMover(connStrBuilder, null);

                        // Marks the data source as published for this client in the intermediate
                        // database, with the returned publish and schedule ids. The publish id is
                        // then stored on the dashboard's data source and the draft saved again, so
                        // the draft holds it too.
                        dataMover.SavePublishStatus(ClientId, ds.Id, (response.Data as PublishedIdHolder).PublishId, (response.Data as PublishedIdHolder).ScheduleId, null);

                        // update publish id (if new datasource)
                        dashboardDs.PublishId = (response.Data as PublishedIdHolder).PublishId;

                        // save dashboard again after adding the publish id
                        AutoSaveReport(ClientId, false);

                        (apiResponse).Data = new { publishId = dashboardDs.PublishId, querySchema = GetQuerySchema(ds.Id) };
                        (apiResponse).ApiStatus = (apiResponse).Status = true;
                    }
                    else
                    {
                        // A rejected publish still reports Status true with ApiStatus false and
                        // passes on the server's message and status code. In this case the draft
                        // is not saved a second time.
                        return new ApiResponse { Status = true, ApiStatus = false, Message = response.Message, StatusCode = response.StatusCode };
                    }
                }
            }
            catch (DashboardException dashboardException)
            {
                // Each catch fills only Message and leaves the status flags as the new ApiResponse
                // set them.
                apiResponse.Message = dashboardException.Message;

                BaseLogHandler.LogError(dashboardException.Message, true, dashboardException, MethodBase.GetCurrentMethod());
            }
            catch (WebException we)
            {

                // The server's response body, when present, is returned instead of the exception
                // text, while the log keeps the exception message.
                apiResponse.Message = we.Response != null ? new StreamReader(we.Response.GetResponseStream()).ReadToEnd() : we.Message;

                BaseLogHandler.LogError(we.Message, true, we, MethodBase.GetCurrentMethod());
            }
            catch (Exception e)
            {
                apiResponse.Message = e.Message;

                BaseLogHandler.LogError(e.Message, true, e, MethodBase.GetCurrentMethod());
            }
            return apiResponse;
        }
        /// <summary>
        /// Sends one activity log entry to the server with the caller's values passed through as
        /// given, and returns the server's response.
        /// </summary>
        public ApiResponse AddActivityLogToServer(string action, string itemId, string itemType, string itemSubType) => new ServerRequestHandler(_token).AddActivityLog(new ActivityLog
        {
            Action = action,
            ItemId = itemId,
            ItemType = itemType,
            ItemSubType = itemSubType
        });

        /// <summary>
        /// Builds the .syds bytes for one data source from the stored draft files
        /// sourcewebconnections.json and dashboard.json. It returns null when dashboard.json is
        /// empty or missing and throws when the serializer produces no streams. Otherwise it
        /// returns the bytes of the first stream in the collection.
        /// </summary>
        private byte[] GenerateSydsFile(string dsName, string dsId)
        {
            string sourceConnections = FilePathHelper.ReadTextFile(Path.ChangeExtension("sourcewebconnections", "json"), ClientId, UserData?.UserId, GetAzureBlobSettings(_token), false);
            string dashboardinfo = FilePathHelper.ReadTextFile(Path.ChangeExtension("dashboard", "json"), ClientId, UserData?.UserId, GetAzureBlobSettings(_token), false);

            if (!string.IsNullOrEmpty(dashboardinfo))
            {
                // if a connection was present in the current dashboard
                var connectionWhenPresent = DashboardObject.Connections.Any(i => i.PluginUID.ToString() == "60da598b-b8f2-4d30-8615-b6f9b11a7d29");
                // When the live dashboard holds a connection whose PluginUID equals the fixed GUID
                // above, the signed-in user's id and GetConnectionString() are passed to the
                // serializer. Otherwise both stay null.
                string parentId = null;
                string connectionString = null;
                if (connectionWhenPresent)
                {
                    parentId = UserData.UserId;
                    connectionString = GetConnectionString();
                }
                StreamCollection streamCollection = new DashboardFileSerializer().GenerateSydsFile(dashboardinfo, sourceConnections, dsName, dsId, parentId, connectionString);
                if (streamCollection != null && streamCollection.Count > 0)
                {
                    // The loop returns on its first pass, so only the first stream is used even if
                    // the collection holds more.
                    while (streamCollection.MoveNext())
                    {
                        return streamCollection.GetCurrentStream().ToArray();
                    }
                }
                else
                {
                    throw new Exception("Data source information not found");
                }
            }
            return null;
        }

        /// <summary>
        /// Reassembles DashboardInfo from up to three draft files for clientID. A missing or empty
        /// file just leaves its part unset, so an empty draft yields an empty DashboardInfo rather
        /// than an error. Path.ChangeExtension("widgetdata", "json") gives "widgetdata.json".
        /// </summary>
        private DashboardInfo ReadDrafts(string clientID)
        {
            DashboardInfo dashboardInfo = new DashboardInfo();

            string widgetData = FilePathHelper.ReadTextFile(Path.ChangeExtension("widgetdata", "json"), clientID, UserData?.UserId, GetAzureBlobSettings(_token), false);
            if (!string.IsNullOrEmpty(widgetData))
            {
                // DeSerializeDOM turns each draft back into the type OpenDashboard saved: a widget
                // list here, master filter Settings below.
                dashboardInfo.Widgets = JsonConverter.DeSerializeDOM<List<object>>(widgetData);
            }
            string filterData = FilePathHelper.ReadTextFile(Path.ChangeExtension("filterdata", "json"), clientID, UserData?.UserId, GetAzureBlobSettings(_token), false);
            if (!string.IsNullOrEmpty(filterData))
            {
                dashboardInfo.MasterFilterInfo = JsonConverter.DeSerializeDOM<Settings>(filterData);
            }
            string dashboardData = FilePathHelper.ReadTextFile(Path.ChangeExtension("dashboard", "json"), clientID, UserData?.UserId, GetAzureBlobSettings(_token), false);
            if (!string.IsNullOrEmpty(dashboardData))
            {
                // The dashboard draft is parsed back into a container. Its data source permissions
                // are refreshed from the server before it is copied into dashboardInfo.
                var draftDashboard = CoreConfiguration.Instance.CoreRepository.LoadDashboardFromString(dashboardData);

                //Update permission and publishId for the datasource.
                UpdatePermissionForDataSourceOnDraftLoad(draftDashboard);
                PortDashboardContainerToDashboardInfo(dashboardInfo, draftDashboard, null);
            }
            return dashboardInfo;
        }

        /// <summary>
        /// Update the dashboard datasource permission with item permission
        /// </summary>
        /// <param name="container">Dashboard</param>
        public void UpdatePermissionForDataSourceOnDraftLoad(DashboardContainer container)
        {
            // Without a token nothing is queried and permissions stay as loaded. Each data source
            // with a PublishId gets a new permission object, so CanWrite keeps that object's
            // initial value when the server returns no item detail. Sources without a PublishId
            // are left alone. PublishId must parse as a Guid, or the Guid constructor throws.
            if (!string.IsNullOrEmpty(_token))
            {
                var serverRequestHandler = new ServerRequestHandler(_token);
                foreach (DataSource ds in container?.DataSources) 
                {
                    if (!string.IsNullOrEmpty(ds.PublishId))
                    {
                        var itemPermission = serverRequestHandler.GetItemDetail(new Guid(ds.PublishId));
                        ds.Permission = new DataSourcePermissionEntity();
                        //Set permission for the datasource if itemPermission not null
                        if (itemPermission != null)
                        {
                            //Set permission based on itemPermission
                            ds.Permission.CanWrite = itemPermission.CanWrite;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// An empty or null itemId means no draft, without a call to the server.
        /// </summary>
        public bool CheckDraft(string itemId)
        {
            if (!string.IsNullOrEmpty(itemId))
            {
                return CheckIfDraftExist(itemId);
            }
            return false;
        }
        /// <summary>
        /// A draft counts only when its last-modified time is later than the server item's modified
        /// time. Without a signed-in user the comparison is against DateTime.MinValue, so any draft
        /// time after that counts.
        /// </summary>
        private bool CheckIfDraftExist(string itemId)
        {
            var serverRequestHandler = new ServerRequestHandler(_token);
            var dateTime = UserData != null
                   ? serverRequestHandler.GetModfiedDateTime(itemId)
                   : DateTime.MinValue;

            return DateTime.Compare(
                FilePathHelper.GetLastModifedDateTimeforDraft(GetAzureBlobSettings(_token), UserData?.UserId, itemId),
                dateTime) > 0;
        }

        /// <summary>
        /// Returns the fields of one Salesforce object. If validation, the intermediate database
        /// lookup or the Salesforce call fails, it returns an ApiResponse carrying only the error
        /// message.
        /// </summary>
        public object LoadSalesForceFieldsFromObjects(Dictionary<string, object> jsonObj)
        {
            try
            {
                ValidateSalesforceRequest(jsonObj);

                if (!jsonObj.ContainsKey("objectId"))
                {
                    throw new Exception("Object Id is empty");
                }

                //Get Connection string of Intermediate DataBase

                ApiResponse apiIntermDbConnData = GetIntermediateDBConnectionData();

                // Unlike GetConnectionStringForIntermediateDB, this path always asks the server
                // for the connection data, even when the configured type is PostgreSQL.
                if (!apiIntermDbConnData.Status || !apiIntermDbConnData.ApiStatus || apiIntermDbConnData.Data == null)
                {
                    throw new Exception("Intermediate DB connection information is empty");
                }

                OAuthProviderType oAuthProvider = OAuthProviderType.Salesforce;
                // The OAuth user data is looked up in the intermediate database using the
                // decrypted connection string. With no signed-in user, "-1" is used as the user
                // id.
                var userData = GetOAuthUserDataForProvider(oAuthProvider.ToString(), UserData?.UserId ?? "-1", "salesforce", (string)jsonObj["serviceId"],
                                    new TokenCryptography().Decrypt((apiIntermDbConnData.Data as ApiIntermediateDBSettings).ConnectionString, EncryptionKeyLength.HashSize256));
                SalesForceDataSourceHelper salesforceHelper = new SalesForceDataSourceHelper(userData);
                return salesforceHelper.LoadSalesForceFieldsFromObjects(Convert.ToString(jsonObj["objectId"]));
            }
            catch (Exception ex)
            {
                BaseLogHandler.LogError(ex.Message, true, ex, MethodBase.GetCurrentMethod());

                return new ApiResponse { Message = ex.Message };
            }
        }

        /// <summary>
        /// Returns the decrypted intermediate database connection string. It chooses the source the
        /// same way as SaveDatasourceToServer: the portable PostgreSQL string (encrypted, then
        /// decrypted) or the server-provided settings, which must be fully successful.
        /// </summary>
        private string GetConnectionStringForIntermediateDB()
        {

            var dataBaseType = ConfigurationManager.AppSettings["IntermediateDatabaseType"];

            ApiResponse connection = new ApiResponse();

            if (dataBaseType.ToLower().Equals("postgresql"))
            {
                connection.Data = new ApiIntermediateDBSettings() { ConnectionString = TokenCryptography.DoEncryption(GetConnectionStringOfPortablePostgreSQLDatabase(), EncryptionKeyLength.HashSize256) };
            }
            else
            {
                connection = GetIntermediateDBConnectionData();
                if (!connection.Status || !connection.ApiStatus || (connection as ApiResponse).Data == null)
                {
                    throw new Exception("Intermediate DB connection information is empty");
                }
            }

            var token = new TokenCryptography().Decrypt((connection.Data as ApiIntermediateDBSettings).ConnectionString, EncryptionKeyLength.HashSize256);

            return token;
        }

        /// <summary>
        /// Get all salesforce data source using sales force SDK
        /// </summary>
        public object LoadSalesForceObjects(Dictionary<string, object> jsonObj)
        {
            try
            {
                ValidateSalesforceRequest(jsonObj);

                //Get Connection string of Intermediate DataBase

                ApiResponse apiIntermDbConnData = GetIntermediateDBConnectionData();

                // Same server-only lookup and failure rule as LoadSalesForceFieldsFromObjects.
                if (!apiIntermDbConnData.Status || !apiIntermDbConnData.ApiStatus || apiIntermDbConnData.Data == null)
                {
                    throw new Exception("Intermediate DB connection information is empty");
                }

                OAuthProviderType oAuthProvider = OAuthProviderType.Salesforce;

                var userData = GetOAuthUserDataForProvider(oAuthProvider.ToString(), UserData?.UserId ?? "-1", "salesforce", (string)jsonObj["serviceId"],
                    new TokenCryptography().Decrypt((apiIntermDbConnData.Data as ApiIntermediateDBSettings).ConnectionString, EncryptionKeyLength.HashSize256));

                SalesForceDataSourceHelper salesforceHelper = new SalesForceDataSourceHelper(userData);
                // Lists the objects available to the authorised Salesforce account; any failure
                // above comes back as an ApiResponse with only Message set.
                return salesforceHelper.LoadSalesForceObjectsFromAccount();
            }
            catch (Exception ex)
            {
                BaseLogHandler.LogError(ex.Message, true, ex, MethodBase.GetCurrentMethod());
                return new ApiResponse { Message = ex.Message };
            }
        }

        /// <summary>
        /// Throws for a null request or one without serviceId. The later (string) cast of serviceId
        /// also needs it to hold a string, or an InvalidCastException follows.
        /// </summary>
        private void ValidateSalesforceRequest(Dictionary<string, object> jsonObj)
        {
            if (jsonObj == null)
            {
                throw new Exception("Request is empty / null");
            }
            if (!jsonObj.ContainsKey("serviceId"))
            {
                throw new Exception("Salesforce service id is empty");
            }
        }

        /// <summary>
        /// Maps a connection type name to a provider name. Any unlisted type, including null, falls
        /// to "SQL": "OracleServerConnection" gives "Oracle", while "ExcelConnection" gives "SQL".
        /// </summary>
        private string GetDataPrividerName(string type)
        {
            string dataProvider = "SQL";
            switch (type)
            {
                case "SQLServerConnection":
                    dataProvider = "SQL";
                    break;
                case "PostgreSQLServerConnection":
                    dataProvider = "PostgreSQL";
                    break;
                case "OracleServerConnection":
                    dataProvider = "Oracle";
                    break;
                case "MySQLServerConnection":
                    dataProvider = "MySQL";
                    break;
                case "JalritiaConnection":
                    dataProvider = "Jalritia";
                    break;
                default:
                    break;
            }
            return dataProvider;
        }

        /// <summary>
        /// Builds the DashboardInfo returned by OpenDashboard and writes each part to draft storage
        /// as it goes. Widgets and master filter settings are serialized and saved with the
        /// timestamp, and unsupported elements are kept only in memory. The container is saved
        /// through CoreRepository and then copied into info. An empty dictionary returns null.
        /// </summary>
        private DashboardInfo SaveAndGetDashboardInfo(Dictionary<DashboardInfoType, object> data, string id, DateTime dt)
        {
            DashboardInfo info = null;
            if (data.Keys.Count > 0)
            {
                info = new DashboardInfo();
                foreach (DashboardInfoType key in data.Keys)
                {
                    if (key == DashboardInfoType.Widget)
                    {
                        info.Widgets = data[key] as List<object>;
                        // In the timestamp format, K appends the zone of dt ("Z" for UTC kind, an
                        // offset for local), and FFF drops trailing zero fraction digits, so whole
                        // seconds print with no fraction.
                        SaveWidgetInfo(_dbrdTypeSerializer.Serialize((List<object>)info.Widgets), id, dt.ToString("yyyy-MM-dd\'T\'HH:mm:ss.FFFK"));
                    }
                    else if (key == DashboardInfoType.MasterFilterInfo)
                    {
                        info.MasterFilterInfo = data[key] as Settings;
                        SaveFilterInfo(_dbrdTypeSerializer.Serialize(info.MasterFilterInfo), id, dt.ToString("yyyy-MM-dd\'T\'HH:mm:ss.FFFK"));
                    }
                    else if (key == DashboardInfoType.UnSupportedElements)
                    {
                        info.UnSupportedElements = data[key] as List<UnSupportedElements>;
                    }
                    else if (key == DashboardInfoType.Container)
                    {
                        var container = (data[key] as DashboardContainer);
                        // LoadSharedDS runs before the save, so the publish ids and permissions it
                        // sets become part of the saved draft.
                        if (!string.IsNullOrEmpty(_token))
                        {
                            LoadSharedDS(container, id);
                        }
                        saveDashboardInformation(CoreConfiguration.Instance.CoreRepository.Save(container), id, dt.ToString("yyyy-MM-dd\'T\'HH:mm:ss.FFFK"));
                        if (container != null)
                        {
                            PortDashboardContainerToDashboardInfo(info, container);
                        }
                    }
                }
            }
            return info;
        }

        /// <summary>
        /// Prepares the container's data sources for an item opened from the server. The shared
        /// data source list is fetched once, and the lookup table supplies a PublishId for each
        /// data source that has an entry. Permissions are set only when the shared list is
        /// non-empty; an empty list leaves them untouched.
        /// </summary>
        private void LoadSharedDS(DashboardContainer container, string itemId)
        {
            var sharedDs = new ServerRequestHandler(_token).GetDashboardSharedDataSources(itemId).ToList();

            //connection String for Intermediate DB
            string connectionString = GetConnectionStringForIntermediateDB();
            foreach (DataSource datasource in container.DataSources)
            {
                try
                {
                    LookupTableModel LookupTableModel = GetDSMetadataFromLookupTable(datasource.Id, connectionString);

                    if (LookupTableModel != null)
                    {
                        datasource.PublishId = LookupTableModel.DataSourceId;
                    }

                    if (sharedDs.Count > 0)
                    {
                        // Matching is by exact name among entries with a non-null path, and the
                        // first match wins when names repeat. A source with no match gets CanWrite
                        // true.
                        var ds = sharedDs.FirstOrDefault(f => f.DataSourceName == datasource.Name && f.DataSourcePath != null);

                        if (ds != null)
                        {
                            datasource.Permission = new DataSourcePermissionEntity() { CanWrite = ds.CanWrite };
                        }
                        else
                        {
                            datasource.Permission = new DataSourcePermissionEntity() { CanWrite = true };
                        }
                    }
                }
                catch (Exception e)
                {
                    // A DashboardException is built with the load error code, but the original
                    // exception is what gets rethrown. One failing data source therefore stops the
                    // whole open and reaches OpenDashboard's catch.
                    new DashboardException(DashboardErrorCode.DS_DashboardServiceLoad, e.ToString(), true, e, MethodBase.GetCurrentMethod());
                    throw;
                }
            }
        }

        #endregion Dashboard Open

    }
}

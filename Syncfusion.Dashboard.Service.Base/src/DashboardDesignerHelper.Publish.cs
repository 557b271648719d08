/*
 * Covers the publish and import side of the dashboard designer helper. It manages OAuth account
 * records kept in the intermediate database, which may be PostgreSQL or SQL Server depending on
 * the IntermediateDatabaseType app setting. It builds the dashboard stream collection from stored
 * JSON files and publishes data sources to the server, creating a refresh schedule when needed. It
 * also imports shared or sample data sources into the cached dashboard and lists shared data
 * sources, samples and preview features. GetDashboardFileAsBytes replaces the shared
 * DashboardObject, and shouldCreateSchedule reads it back, so PublishDataSourceToServer depends on
 * a dashboard already being loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Web.Script.Serialization;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Npgsql;
using Syncfusion.Server.Base.Encryption;
using Syncfusion.Dashboard.Base.Serialization;

using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Core.Exceptions;
using Syncfusion.Dashboard.Json.Base.Google_Analytics;
using Syncfusion.Dashboard.Service.Base.CoreHelpers;
using Syncfusion.Dashboard.Web.Data.Handler;
using Syncfusion.Dashboard.Web.Data.Handler.CustomExceptions;
using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers;
using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model;
using Syncfusion.Dashboard.Web.Data.Handler.Model;
using Syncfusion.Dashboard.Web.OAuth.Model;
using Syncfusion.Dashboard.Web.Serialization;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Data;
using Syncfusion.Dashboard.Web.Serialization.Utility;
using Model = Syncfusion.Dashboard.Web.Data.Handler.Model;
using ConnectionParameters = Syncfusion.Dashboard.Web.Data.Handler.ConnectionParameters;
using RefreshInterval = Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common.RefreshInterval;
using ProviderType = Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common.ProviderType;

// ReSharper disable once CheckNamespace
namespace Syncfusion.Dashboard.Service.Base
{
   public partial class DashboardDesignerHelper
    {
        public OAuthUserCredential GetOAuthAccount(string accid)
        {
            // Stays null when no account matches, when the account fetch fails, or when any
            // exception is thrown, because the catch only logs.
            OAuthUserCredential credential = null;
            try
            {
                // The account list sits two levels down: the outer response's Data is another
                // ApiResponse, and that response's Data holds the JSON array of credentials.
                ApiResponse response = GetOAuthAccounts();

                if (response.Status && !string.IsNullOrEmpty(response.Data.ToString()))
                {
                    var accounts = JsonConvert.DeserializeObject<List<OAuthUserCredential>>(((response.Data as ApiResponse).Data).ToString());
                    // Matching uses ordinal string equality on Id, so ids that differ only by case
                    // do not match; if ids repeat, the first one wins.
                    credential = accounts?.FirstOrDefault(i => i.Id == accid);

                }
            }
            catch (Exception ex)
            {
                BaseLogHandler.LogError(ex.ToString(), true, ex, MethodBase.GetCurrentMethod());
            }

            return credential;

        }
        /// <summary>
        /// Update OAuth account name
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public ApiResponse UpdateOAuthAccountName(string accountId, string name)
        {
            // ApiStatus starts as true and is never cleared, even on the validation and error
            // paths, so callers learn the outcome from Status and Message. Status is set to true
            // only on the two success branches.
            ApiResponse response = new ApiResponse() { ApiStatus = true };
            try
            {
                // Validation failures return early with only a message set, and nothing is written
                // to the database.
                if (string.IsNullOrEmpty(accountId))
                    response.Message = "Account id is empty";
                else if (string.IsNullOrEmpty(name))
                    response.Message = "Account name is empty";
                else
                {
                    // If the account fetch reports failure, neither Status nor Message is set, and
                    // the response comes back with only ApiStatus true.
                    ApiResponse response2 = GetOAuthAccounts();
                    if (response2.Status)
                    {
                        var credentials = JsonConvert.DeserializeObject<List<OAuthUserCredential>>(((response2.Data as ApiResponse).Data).ToString());
                        var account = credentials?.FirstOrDefault(i => i.Id == accountId);
                        if (account != null)
                        {
                            // The rename is applied to the object inside the deserialized list, so
                            // the whole list is serialized and written back below, not just the
                            // single renamed account.
                            account.FullName = name;
                            var dbType = System.Configuration.ConfigurationManager.AppSettings.Get("IntermediateDatabaseType");
                            string connectionString = string.Empty;
                            // Any value other than "postgresql", compared case-insensitively,
                            // takes the SQL Server path. A missing setting makes ToLower throw,
                            // and the catch turns that into the response message.
                            if (dbType.ToLower().Equals("postgresql"))
                            {
                                // On the PostgreSQL path the connection string comes from the
                                // portable database helper and needs no decryption.
                                connectionString = GetConnectionStringOfPortablePostgreSQLDatabase();
                                IntermediateDbDataMover mover = new IntermediateDbDataMover(new ConnectionStringBuilder()
                                {
                                    TargetConnectionType = Model.ConnectionType.PostgreSql,
                                    ConnectionParametersInfo = new Model.ConnectionParametersInfo()
                                    {
                                        PostgreSqlConnectParameters = new ConnectionParameters.PostgreSqlConnectParameters()
                                        {
                                            ConnectionStringBuilder = new NpgsqlConnectionStringBuilder(connectionString)
                                        }
                                    }
                                });
                                // The full credential list is stored as one JSON document under
                                // the current user's id; a null UserData passes a null user id
                                // through.
                                mover.UpdateOAuthDetails(UserData?.UserId,
                                      JsonConvert.SerializeObject(credentials));
                                response.Status = true;
                                response.Message = "Successfully updated";
                            }
                            else
                            {
                                // On the SQL Server path the connection string comes from the
                                // intermediate DB settings and is stored encrypted.
                                ApiResponse response3 = GetIntermediateDBConnectionData();
                                if (response3 == null ||
                                       !response3.Status ||
                                       response3.Data == null)
                                    response.Message = "Intermediate DB information is empty";
                                else
                                {
                                    TokenCryptography cryptography = new TokenCryptography();
                                    // The stored string is decrypted with the 256-bit hash-size
                                    // setting before it is handed to SqlConnectionStringBuilder,
                                    // which would reject ciphertext.
                                    connectionString = cryptography.Decrypt(((ApiIntermediateDBSettings)response3.Data).ConnectionString, EncryptionKeyLength.HashSize256);

                                    IntermediateDbDataMover mover = new IntermediateDbDataMover(new ConnectionStringBuilder()
                                    {
                                        TargetConnectionType = Model.ConnectionType.SqlServer,
                                        ConnectionParametersInfo = new Model.ConnectionParametersInfo()
                                        {
                                            SqlConnectionParameters = new ConnectionParameters.SqlConnectionParameters()
                                            {
                                                ConnectionStringBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder(connectionString)
                                            }
                                        }
                                    });
                                    mover.UpdateOAuthDetails(UserData?.UserId,
                                        JsonConvert.SerializeObject(credentials));
                                    response.Status = true;
                                    response.Message = "Successfully updated";
                                }
                            }
                        }
                        else
                        {
                            response.Message = "Account not found";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // After the exception details are handed to DashboardException, only the short
                // exception message is returned to the caller.
                new DashboardException(DashboardErrorCode.ApplicationError, ex.ToString(), true, ex,
                    MethodBase.GetCurrentMethod());
                response.Message = ex.Message;
            }

            return response;

        }

        /// <summary>
        /// Update OAuth account details in intermediate db if any changes
        /// </summary>
        /// <param name="credentials"></param>
        /// <param name="userId"></param>
        /// <param name="connectionString"></param>
        private void UpdateOAuthDataIfAny(List<OAuthUserCredential> credentials, string userId, string connectionString)
        {
            // Builds the target connection the same way as UpdateOAuthAccountName, but uses the
            // connection string supplied by the caller for both database types.
            ConnectionStringBuilder builder;
            var dbType = System.Configuration.ConfigurationManager.AppSettings.Get("IntermediateDatabaseType");

            // As elsewhere, only "postgresql" (any case) selects PostgreSQL; every other value is
            // treated as SQL Server.
            if (dbType.ToLower().Equals("postgresql"))
                builder = new ConnectionStringBuilder()
                {
                    TargetConnectionType = Model.ConnectionType.PostgreSql,
                    ConnectionParametersInfo = new Model.ConnectionParametersInfo()
                    {
                        PostgreSqlConnectParameters = new ConnectionParameters.PostgreSqlConnectParameters()
                        {
                            ConnectionStringBuilder = new NpgsqlConnectionStringBuilder(connectionString)
                        }
                    }
                };
            else
                builder = new ConnectionStringBuilder()
                {
                    TargetConnectionType = Model.ConnectionType.SqlServer,
                    ConnectionParametersInfo = new Model.ConnectionParametersInfo()
                    {
                        SqlConnectionParameters = new ConnectionParameters.SqlConnectionParameters()
                        {
                            ConnectionStringBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder(connectionString)
                        }
                    }
                };
            // The database is written only when at least one credential has a blank FullName,
            // CreatedOn or AuthorizedOn. When all fields are filled, nothing is saved.
            if (credentials.Any(i => string.IsNullOrEmpty(i.FullName) ||
                                     string.IsNullOrEmpty(i.CreatedOn) ||
                                     string.IsNullOrEmpty(i.AuthorizedOn)))
            {
                // Every credential in the list is checked, not just the first one that triggered
                // the update, so one save repairs all incomplete entries.
                credentials.ForEach(item =>
                {
                    // A blank name becomes "User's " followed by the provider's string form, so a
                    // provider that prints as Google gives "User's Google".
                    if (string.IsNullOrEmpty(item.FullName))
                        item.FullName = string.Format("User's {0}", item.Provider.ToString());
                    // Missing dates are set to one month before the current UTC time, in
                    // round-trip "o" format. At 2:00 UTC on the 15th, that gives the 15th of the
                    // previous month at 2:00 UTC.
                    if (string.IsNullOrEmpty(item.CreatedOn))
                        item.CreatedOn = DateTime.UtcNow.AddMonths(-1).ToString("o");
                    if (string.IsNullOrEmpty(item.AuthorizedOn))
                        item.AuthorizedOn = DateTime.UtcNow.AddMonths(-1).ToString("o");
                });
                // The whole list, including entries that were already complete, is serialized and
                // saved under the given user id.
                IntermediateDbDataMover mover = new IntermediateDbDataMover(builder);
                mover.UpdateOAuthDetails(userId,
                    JsonConvert.SerializeObject(credentials));
            }

        }

        /// <summary>
        /// Get report file for saving 
        /// </summary>
        /// <param name="id"></param>
        /// <param name="widgetData"></param>
        /// <param name="masterFilterInfo"></param>
        /// <param name="dashboardName"></param>
        /// <param name="dashboardDesc"></param>
        /// <returns></returns>
        private StreamCollection GetDashboardFileAsBytes(string id,
            string widgetData,
            string masterFilterInfo,
            string dashboardName,
            string dashboardDesc)
        {
            var entryId = id;
            // The Azure blob settings are passed to every file read, so the three JSON files come
            // from the same storage for this entry and user.
            var azureBlobSettings = GetAzureBlobSettings(_token);

            // Path.ChangeExtension("dashboard", "json") simply yields "dashboard.json"; the two
            // reads below follow the same pattern for widgetdata.json and filterdata.json.
            var jsonFileContent = FilePathHelper.ReadTextFile(Path.ChangeExtension(
                "dashboard",
                "json"), entryId, UserData?.UserId, azureBlobSettings);

            // Widget data supplied by the caller takes precedence; the stored file is read only
            // when the argument is null, empty or whitespace. The same rule applies to the master
            // filter info below.
            var widgetDataContent = string.IsNullOrWhiteSpace(widgetData)
                ? FilePathHelper.ReadTextFile(Path.ChangeExtension(
                    "widgetdata",
                    "json"), entryId, UserData?.UserId, azureBlobSettings)
                : widgetData;

            var masterFilterInfoContent = string.IsNullOrWhiteSpace(masterFilterInfo)
                ? FilePathHelper.ReadTextFile(
                    Path.ChangeExtension("filterdata",
                        "json"), entryId, UserData?.UserId, azureBlobSettings)
                : masterFilterInfo;

            // Replaces the shared DashboardObject. Later calls such as shouldCreateSchedule read
            // this instance, so it must be set before publishing.
            DashboardObject =
                CoreConfiguration.Instance.CoreRepository.LoadDashboardFromString(jsonFileContent);

            // The caller's name and description override whatever the stored JSON held, and the
            // empty or null values are copied as given.
            DashboardObject.Name = dashboardName;
            DashboardObject.Description = dashboardDesc;

            // Compares each connection's plugin UID against one fixed GUID string. A match on any
            // connection makes the serializer receive the user id and connection string, which
            // otherwise stay null.
            bool isWebBasedConnection = DashboardObject.Connections.Any(i => i.PluginUID.ToString() == "60da598b-b8f2-4d30-8615-b6f9b11a7d29");
            string userId = null;
            string connectionString = null;
            if (isWebBasedConnection)
            {
                // Unlike the other user id reads in this file, there is no null-conditional here,
                // so UserData must be set when a matching connection exists.
                userId = UserData.UserId;
                connectionString = GetConnectionString();
            }
            var serializer = new DashboardFileSerializer(DashboardObject,
                widgetDataContent, masterFilterInfoContent, userId, connectionString);
            return serializer.GetDashboardStreamCollection();
        }
        /// <summary>
        /// Publish datasource to syncfusion cloud api
        /// </summary>
        /// <param name="sydsfile"></param>
        /// <param name="name"></param>
        /// <param name="description"></param>
        /// <param name="dataSource"></param>
        /// <param name="dsId"></param>
        /// <param name="scheduleId"></param>
        /// <param name="isDraft"></param>
        /// <returns></returns>
        public ApiResponse PublishDataSourceToServer(byte[] sydsfile, string name, string description,
            Syncfusion.Dashboard.Web.Serialization.Model.DataSources.DataSource dataSource, string dsId, string scheduleId, bool isDraft = false)
        {
            ServerRequestHandler handler = new ServerRequestHandler(_token);
            // Collects the published and schedule ids. The catch blocks pass whatever it holds to
            // DeleteItem, so ids set before a failure are cleaned up together.
            PublishedIdHolder holder = new PublishedIdHolder();
            try
            {
                ItemRequest item = new ItemRequest()
                {
                    Name = name,
                    Description = description,
                    ItemContent = sydsfile,
                    IsDraft = isDraft
                };

                // A null or empty dsId asks the server to create a new item; a non-empty dsId
                // updates that existing item.
                var response = handler.CreateOrUpdateDatasource(item, dsId);

                if (response != null)
                {
                    // Succeeds when the server returned an id or when an existing id was supplied.
                    // For example, an update with dsId "abc" and an empty PublishedItemId keeps
                    // "abc" as the publish id.
                    if (!string.IsNullOrWhiteSpace(response.PublishedItemId) || !string.IsNullOrEmpty(dsId))
                    {
                        holder.PublishId = string.IsNullOrEmpty(response.PublishedItemId)
                            ? dsId
                            : response.PublishedItemId;
                        // A schedule is considered only for extracted data sources or web-type
                        // providers, and is then skipped when the refresh interval is Never.
                        if (shouldCreateSchedule(dataSource))
                        {
                            if (dataSource.RefreshIntervalEnum != RefreshInterval.Never)
                            {
                                // Passes any existing scheduleId so that a republish can update
                                // the schedule instead of adding a second one.
                                var scheduleResponse = CreateOrUpdateSchedule(item.Name,
                                    holder.PublishId,
                                    dataSource, scheduleId);
                                // A null response or an empty Guid counts as failure. The
                                // WebException thrown here is caught by the general handler below,
                                // which may delete the new data source.
                                if (scheduleResponse != null &&
                                    scheduleResponse.ScheduleId != Guid.Empty)
                                {
                                    holder.ScheduleId = scheduleResponse.ScheduleId.ToString();
                                }
                                else
                                    throw new WebException("Failed to add/update schedule for " + dataSource.Name +
                                                           " datasource. Please try again..");
                            }
                        }
                    }
                    else
                        throw new WebException(
                            "Failed to add/update dataSource for the current dashboard. Please try again..");
                }
                else
                    throw new WebException(
                        "Failed to add/update dataSource for the current dashboard. Please try again..");

                // On success both Status and ApiStatus are true, and Data is the holder with the
                // publish id and, if one was created, the schedule id.
                return new ApiResponse()
                {
                    Status = true,
                    ApiStatus = true,
                    Message = "DataSource published successfully",
                    Data = holder
                };
            }
            catch (DashboardServerException ex)
            {
                // The server error arrives as JSON in the exception message and is parsed into
                // code and text. Unparseable text would throw out of this handler.
                var message = JsonConvert.DeserializeObject<ErrorMessage>(ex.Message);
                // Cleanup runs only for items created in this call (no dsId). An existing data
                // source that was being updated is never deleted.
                if (message.StatusCode != "2005" && string.IsNullOrEmpty(dsId))
                {
                    //Delete created ds in case of error other than not authorize.
                    DeleteItem(holder.PublishId, holder.ScheduleId);
                }
                // Status stays true on every error path; the failure is signalled by ApiStatus
                // false, with the server's message and status code copied through.
                return new ApiResponse()
                {
                    Status = true,
                    ApiStatus = false,
                    Message = message.Message,
                    StatusCode = message.StatusCode
                };
            }

            catch (Exception ex)
            {
                BaseLogHandler.LogError(ex.Message, true, ex, MethodBase.GetCurrentMethod());

                //Delete created ds in case of error other.
                if (string.IsNullOrEmpty(dsId))
                    DeleteItem(holder.PublishId, holder.ScheduleId);
                // StatusMessage carries the full exception text, including the stack trace, while
                // Message holds only the short message.
                return new ApiResponse()
                {
                    Status = true,
                    ApiStatus = false,
                    Message = ex.Message,
                    StatusMessage = ex.ToString()
                };
            }
        }

        /// <summary>
        /// Checks if data source need to schedule refresh
        /// </summary>
        /// <param name="dataSource"></param>
        /// <returns></returns>
        private bool shouldCreateSchedule(Syncfusion.Dashboard.Web.Serialization.Model.DataSources.DataSource dataSource)
        {
            // The data source is looked up by Id in the currently loaded DashboardObject. With no
            // dashboard loaded, only the provider check below can return true.
            bool isExtracted = false;
            if (DashboardObject != null)
            {
                var ds = DashboardObject.DataSources.Get(dataSource.Id);
                if (ds != null && ds.OriginalDataSource != null)
                {
                    SourceConnection connection = ds.OriginalDataSource as SourceConnection;
                    if (connection?.ConnectionParameters != null)
                    {
                        // Mode is compared after ToLower, so "Extract" or "EXTRACT" also count. A
                        // missing ExtractionModeDetails gives null, which the "== true" treats as
                        // false.
                        if (connection.ConnectionParameters.ExtractionModeDetails?.Mode.ToLower()
                            .Equals("extract") ==
                            true)
                            isExtracted = true;
                    }
                }
            }

            // ConnectionProperties is dereferenced without a null check, so the passed data source
            // must carry connection properties.
            return isExtracted || IsWebBasedConnection(dataSource.ConnectionProperties.DataProviderType);
        }

        /// <summary>
        /// Check whether type is web/rest api
        /// </summary>
        /// <returns></returns>
        private bool IsWebBasedConnection(Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common.ProviderType providerType)
        {
            // WEB, OData and Google providers return true; every other provider type returns
            // false.
            switch (providerType)
            {
                case ProviderType.WEB:
                case ProviderType.OData:
                    return true;
                default:
                    return providerType == ProviderType.Google;
            }
        }
        /// <summary>
        /// Get list of shared datasources in the user's workspace.
        /// </summary>
        /// <returns></returns>
        public ApiResponse GetSharedDatasources()
        {
            ApiResponse apiResponse = new ApiResponse();
            try
            {
                ServerRequestHandler handler = new ServerRequestHandler(_token);
                List<ItemResponse> response = handler.GetSharedDataSources();
                // An empty list is not treated as an error: Status is still set true below, and
                // ApiStatus false together with code "4004" tells the caller there is nothing to
                // show.
                if (response == null || response.Count == 0)
                {
                    apiResponse.ApiStatus = false;
                    apiResponse.Message = "No Datasources";
                    apiResponse.StatusCode = @"4004";
                }
                else
                {
                    apiResponse.ApiStatus = true;
                    List<SharedDatasource> datasources = new List<SharedDatasource>();
                    // Copies each server item into the client-facing model; the server's CanWrite
                    // flag becomes CanEdit, which ImportDatasource later turns into the data
                    // source's write permission.
                    response.ForEach(item =>
                    {
                        datasources.Add(new SharedDatasource()
                        {
                            Name = item.Name,
                            Description = item.Description,
                            Id = item.Id,
                            CreatedUserName = item.CreatedByDisplayName,
                            UpdatedUserName = item.ModifiedByFullName,
                            CreatedDate = item.ItemCreatedDate,
                            UpdatedDate = item.ItemModifiedDate,
                            CreatedUserId = item.CreatedById,
                            UpdatedUserId = item.ModifiedById,
                            CanEdit = item.CanWrite,
                            CanSchedule = item.CanSchedule
                        });
                    });
                    apiResponse.Data = datasources;
                }
                // Reached only when no exception occurs. On any of the catch paths Status keeps
                // its default value.
                apiResponse.Status = true;
            }
            catch (WebException ex)
            {
                // When the server sent a response body, that body is read as the error text, so
                // the caller sees the server's own message rather than the generic WebException
                // text.
                var message = ex.Response != null
                    ? new StreamReader(ex.Response.GetResponseStream()).ReadToEnd()
                    : ex.Message;
                BaseLogHandler.LogError(message, true, ex, MethodBase.GetCurrentMethod());
                // Falls back to the exception message when the body is empty.
                apiResponse.Message = string.IsNullOrEmpty(message) ? ex.Message : message;
            }
            catch (DashboardServerException ex)
            {
                // The server error is parsed from JSON in the exception message; Status is not set
                // on this path.
                var message = JsonConvert.DeserializeObject<ErrorMessage>(ex.Message);
                apiResponse.Message = message.Message;
                apiResponse.ApiStatus = false;
            }
            catch (Exception ex)
            {
                BaseLogHandler.LogError(ex.ToString(), true, ex, MethodBase.GetCurrentMethod());
                apiResponse.Message = ex.Message;
            }

            return apiResponse;
        }
        /// <summary>
        /// Import datasource from syncfusion cloud.
        /// </summary>
        /// <param name="datasource"></param>
        /// <param name="dataSourceId"></param>
        /// <param name="versionId"></param>
        /// <returns></returns>
        public ApiResponse ImportDatasource(SharedDatasource datasource, string dataSourceId = null,
            string versionId = null)
        {
            // Status is true from the start, so failures are reported through Message and, in some
            // cases, ApiStatus.
            ApiResponse apiResponse = new ApiResponse();
            apiResponse.Status = true;
            // There are two ways to import. With dataSourceId, the data source is downloaded by
            // that id (and optionally a version). Without it, the SharedDatasource object must
            // carry an Id or a sample Path.
            if (string.IsNullOrEmpty(dataSourceId))
            {
                if (datasource == null || string.IsNullOrEmpty(datasource.Id))
                {
                    apiResponse.Message = "Datasource information is empty";
                    return apiResponse;
                }
            }
            try
            {
                if (string.IsNullOrEmpty(dataSourceId))
                {
                    // A shared entry with a Path is a local sample file. It is handed to
                    // LoadSampleDataSource, and the intermediate database and server are not used.
                    if (!string.IsNullOrEmpty(datasource?.Path))
                    {
                        LoadSampleDataSource(apiResponse, datasource);
                        return apiResponse;
                    }
                }
                #region Get DB Connection
                //Get Intermediate Db connection settings
                ApiResponse response = GetIntermediateDBConnectionData();
                // Any failed or empty settings response throws. The general catch then turns this
                // into the response message.
                if (!response.Status || !response.ApiStatus || response.Data == null)
                {
                    throw new Exception("Intermediate DB connection information is empty");
                }

                #endregion
                ServerRequestHandler handler = new ServerRequestHandler(_token);
                //Download datasource syds file as byte array
                var entryContent = handler.DownloadDataSource(string.IsNullOrEmpty(dataSourceId) ? datasource.Id: dataSourceId, versionId);
                if (entryContent == null)
                    apiResponse.Message = "An error occured while downloading the data source from server";
                else
                {
               
                    DashboardDeserializer deserializer = new DashboardDeserializer();
                    // The dashboard must be loaded from the cache before the data source is added;
                    // AddDataSourceToDashboardObject works on the loaded DashboardObject.
                    LoadDashboard(ClientId, false);//Load dashboard from memory cache
                    DashboardContainer container = DashboardContainer.New();
                    //Get datasource as DataSourceContainer from syds file
                    var xmlString =
                        deserializer.DeserializeDataSource(Encoding.UTF8.GetString(entryContent), container, false, string.IsNullOrEmpty(dataSourceId) ? datasource.Id : dataSourceId);
                    //Add datasource to dashboard object and save to cache
                    TokenCryptography cryptography = new TokenCryptography();
                    // Passes the decrypted intermediate database connection string, and a flag
                    // that is true only when importing by dataSourceId. A false return is reported
                    // as a duplicate data source name.
                    if (!AddDataSourceToDashboardObject(container,
                        cryptography.Decrypt(((ApiIntermediateDBSettings)response.Data).ConnectionString, EncryptionKeyLength.HashSize256), false, !string.IsNullOrEmpty(dataSourceId),
                        string.IsNullOrEmpty(dataSourceId) ? datasource.Id : dataSourceId))
                    {
                        apiResponse.ApiStatus = false;
                        apiResponse.Message = "A data source with the same name already exists in the dashboard.";
                    }
                    else
                    {
                   

                        DashboardInfo obj = new DashboardInfo();
                        //Assign published id so that user don't need to publish data source.
                        var ds = DashboardObject.DataSources.LastOrDefault();
                        if (ds.PublishId == null)
                        {
                            // An existing PublishId is kept. Otherwise it is set to the server id,
                            // so saving the dashboard later does not require publishing this data
                            // source again.
                            if (!string.IsNullOrEmpty(dataSourceId) || datasource?.Id != null)
                                ds.PublishId = string.IsNullOrEmpty(dataSourceId)? datasource.Id : dataSourceId;
                        }
                        //Check if user have write permission to edit or refresh the datasource
                        if (!string.IsNullOrEmpty(ds.PublishId))
                        {
                            // When importing by id alone there is no SharedDatasource carrying
                            // CanEdit, so the write permission is fetched from the server. If no
                            // details come back, CanWrite keeps its default value.
                            if (datasource == null)
                            {
                                var itemDetails = handler.GetItemDetail(new Guid(ds.PublishId));
                                ds.Permission = new DataSourcePermissionEntity();
                                if (itemDetails != null)
                                    ds.Permission.CanWrite = itemDetails.CanWrite;
                            }
                            else
                            {
                                ds.Permission = new DataSourcePermissionEntity()
                                { CanWrite = datasource.CanEdit };
                            }
                        }

                        PortDashboardContainerToDashboardInfo(obj, DashboardObject, xmlString);
                        // The response Data is the serialized dashboard info, not the raw data
                        // source, so the client receives the updated dashboard.
                        apiResponse.Data = _dbrdTypeSerializer.Serialize(obj);
                        apiResponse.ApiStatus = true;

                        // Saved only on success; on a duplicate name the cached dashboard is not
                        // auto-saved.
                        AutoSaveReport(ClientId, false);
                    }
                }
            }
            catch (DashboardServerException ex)
            {
                var message = JsonConvert.DeserializeObject<ErrorMessage>(ex.Message);
                apiResponse.Message = message.Message;
            }
            catch (WebException ex)
            {
                // Same body-reading rule as GetSharedDatasources, except that the body text is
                // used even when it is empty.
                var message = ex.Response != null
                    ? new StreamReader(ex.Response.GetResponseStream()).ReadToEnd()
                    : ex.Message;
                BaseLogHandler.LogError(message, true, ex, MethodBase.GetCurrentMethod());
                apiResponse.Message = message;
            }
            catch (Exception ex)
            {
                BaseLogHandler.LogError(ex.ToString(), true, ex, MethodBase.GetCurrentMethod());
                apiResponse.Message = ex.Message;
            }

            return apiResponse;
        }
        /// <summary>
        /// Import sample data sources.
        /// </summary>
        /// <param name="response"></param>
        /// <param name="datasource"></param>
        /// <returns></returns>
        public ApiResponse LoadSampleDataSource(ApiResponse response, SharedDatasource datasource)
        {
            response.Status = true;
            // The base directory is normalized to end with a separator. Without it, a base of
            // "app" would accept a sibling folder such as "app2" in the prefix check below.
            var baseDirectory = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory);
            if (!baseDirectory.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal) &&
                !baseDirectory.EndsWith(Path.AltDirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                baseDirectory += Path.DirectorySeparatorChar;
            }
            // The relative sample path is resolved to a full path and must remain under the base
            // directory. For base "C:\site\", the path "..\other\x.syds" resolves to
            // "C:\other\x.syds", fails the check, and returns the error message.
            var path = Path.GetFullPath(Path.Combine(baseDirectory, datasource.Path));
            if (!path.StartsWith(baseDirectory, StringComparison.OrdinalIgnoreCase))
            {
                response.Message = "An error occured while reading the data source file";
                return response;
            }
            byte[] entryContent = null;
            // The file is read as text and turned back into bytes with the encoding the reader
            // detected. It is decoded as UTF-8 below, so both agree only for UTF-8 or ASCII
            // content.
            using (StreamReader sr = new StreamReader(path))
            {
                entryContent = sr.CurrentEncoding.GetBytes(sr.ReadToEnd());
            }

            if (entryContent == null)
                response.Message = "An error occured while reading the data source file";
            else
            {

                DashboardDeserializer deserializer = new DashboardDeserializer();
                LoadDashboard(ClientId, false);//Load dashboard from memory cache
                DashboardContainer container = DashboardContainer.New();
                //Get datasource as DataSourceContainer from syds file
                var xmlString =
                    deserializer.DeserializeDataSource(Encoding.UTF8.GetString(entryContent), container, true, null);
                //Add datasource to dashboard object and save to cache
                AddDataSourceToDashboardObject(container, null, true, false);
                // The dashboard is auto-saved before the permissions loop, so those permissions
                // are set on the in-memory object after the save.
                AutoSaveReport(ClientId, false);
                DashboardInfo obj = new DashboardInfo();
                // Grants write permission to every data source in the dashboard, not only the
                // sample just added.
                foreach (var connection in DashboardObject.DataSources)
                {
                    connection.Permission = new DataSourcePermissionEntity() {CanWrite = true};
                }

                PortDashboardContainerToDashboardInfo(obj, DashboardObject, xmlString);
                response.Data = _dbrdTypeSerializer.Serialize(obj);
                response.ApiStatus = true;
            }

            return response;
        }

        /// <summary>
        /// Gets sample data sources
        /// </summary>
        /// <returns></returns>
        public ApiResponse GetSampleDatasources()
        {
            ApiResponse response = new ApiResponse() { Status = true, ApiStatus = true };
            // The list is read from App_Data\SampleDsList.xml under the application base
            // directory, and the file must exist or the reader throws.
            var file = Path.ChangeExtension(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "SampleDsList"), "xml");

            var serializer = new XmlSerializer(typeof(SampleDataSource));
            file = file ?? "";
            TextReader reader = new StreamReader(file);
            var dataSource = serializer.Deserialize(reader) as SampleDataSource;
            reader.Close();
            // Data is the SharedDatasources list, or null if the XML does not deserialize to
            // SampleDataSource. Each entry's Path is what ImportDatasource uses to route to
            // LoadSampleDataSource.
            response.Data = dataSource?.SharedDatasources;
            return response;
        }
        /// <summary>
        /// Gets dashboards preview feature list from server
        /// </summary>
        /// <returns></returns>
        public ApiResponse GetPreviewFeatures()
        {
            ApiResponse response = new ApiResponse();
            ServerRequestHandler handler = new ServerRequestHandler(_token);
            ApiResponse server = handler.DownloadPreviewFeatures();
            // A successful server response is returned unchanged. Otherwise a new response comes
            // back with Data "No Data", and its status flags keep their default values.
            if (server != null && server.ApiStatus)
            {
                return server;
            }
            response.Data = "No Data";
            return response;
        }
    }
}

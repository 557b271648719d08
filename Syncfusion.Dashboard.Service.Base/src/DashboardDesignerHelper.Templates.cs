/*
 * Handles several designer requests: preview data after a schema edit, creating or updating
 * dashboards from templates, listing and downloading files from a drive provider, refreshing a SQL
 * Server extract, and checking whether a file-type data source can be reconnected. The drive
 * methods and the OAuth branch of the reconnect share one sequence: read the intermediate DB
 * settings, decrypt their connection string with TokenCryptography, look up the user's OAuth
 * credentials for the provider, then call the remote service. The public methods catch their own
 * exceptions and return them as an ApiResponse with ApiStatus true and the error text in Message.
 * The reconnect method compares the dashboard's existing tables and fields with the new schema and
 * answers "False" when they do not match, or "True" with a tree view schema and a rebind flag.
 */
#region Configuration

#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Sql.Extraction;
using Syncfusion.Dashboard.Service.Base.Implementation.DataService;
using Syncfusion.Dashboard.Web.Data.Handler;
using Syncfusion.Dashboard.Web.Data.Handler.DataProviders;
using Syncfusion.Dashboard.CoreHelpers;
using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers;
using Syncfusion.Dashboard.Web.Serialization;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources;
using System.Web;
using Syncfusion.Dashboard.Sql.Extraction.Model;
using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model;
using System.Reflection;
using Syncfusion.Dashboard.Json.Base.Google_Analytics;
using Syncfusion.Dashboard.Service.Base.Implementation;
using Syncfusion.Dashboard.Service.Base.Implementation.ApiController;
using Syncfusion.Server.Base.Encryption;
using System.Net;
using System.IO;
using Newtonsoft.Json.Linq;
using Syncfusion.Dashboard.Web.OAuth;
using Syncfusion.Dashboard.Web.OAuth.Model;
using Syncfusion.Dashboard.Service.Base.Implementation.Model;
using ProviderType = Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common.ProviderType;
using DataFormat = Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common.DataFormat;

#endregion

#endregion

namespace Syncfusion.Dashboard.Service.Base {
    public partial class DashboardDesignerHelper
    {
        #region Methods

        //Get fields for new tables in shared script
        /// <summary>
        /// function to get the fields for the new tables in shared script
        /// </summary>
        /// <param name="jsonData">Json data</param>
        /// <param name="tables"> List of datasource tables</param>
        /// <param name="schemas">List of schema categories</param>
        /// <returns>List of fields</returns>
        private Object GetSharedTablesOnLoad(Dictionary<string, object> jsonData, List<DataSourceTable> tables, List<SchemaCategory> schemas)
        {
            // The shared schema is built only when at least one table is given; a null or empty
            // list returns null without calling GetSharedTableSchema.
            if (tables != null && tables.Count() != 0)
                return GetSharedTableSchema(jsonData, true, tables, schemas);
            return null;
        }

        //function to fetch data for preview table
        public Web.Data.Handler.DashboardServerHelpers.Model.ApiResponse GetPreviewDataforSchemaChange(Dictionary<string, Object> jsonData, string ClientId)
        {
            // jsonData must hold both "datasource" and "schemas" keys; the dictionary indexer
            // throws KeyNotFoundException when either is missing.
            Web.Serialization.Model.DataSources.DataSource dataSourceObj = Newtonsoft.Json.JsonConvert.DeserializeObject<Web.Serialization.Model.DataSources.DataSource>(jsonData["datasource"].ToString());
            object schemaObj = jsonData["schemas"];
            DataServiceHelper dataServiceHelper = new DataServiceHelper(ClientId);
            // When schemas are sent, they are ported to TableSchemaInfo and replace the data
            // source's SelectedTableSchema, so the preview runs against the edited schema rather
            // than the stored one.
            if (schemaObj != null)
            {
                List<Dashboard.Core.Connection.TableSchemaInfo> tableSchemaInfo = dataServiceHelper.PortTableSchema(Newtonsoft.Json.JsonConvert.DeserializeObject<List<Web.Data.Handler.SelectedTableSchema>>(schemaObj.ToString()));
                dataSourceObj.SelectedTableSchema = tableSchemaInfo;
            }
            OAuthUserCredential credentials = null;
            // Credentials are looked up only for OAuth data sources; for all others null is passed
            // to the connection builder.
            if (dataSourceObj.OAuthConnection != null)
            {
                credentials = FillOAuthDetails(dataSourceObj);
            }
            Web.Data.Handler.Model.ConnectionStringBuilder connection = dataServiceHelper.PortDataSourceToConnectionBuilder(dataSourceObj, credentials);
            Web.Data.Handler.Model.PopulateSchemaOperationResult queryData = new Web.Data.Handler.DataProviders.PreviewDataProvider(dataSourceObj, connection, dataServiceHelper.GetGoogleAnalyticsV3Settings()).GetPreviewData();
            // Data is filled only when the query succeeded and produced preview rows. A successful
            // query with no preview rows gives Status true, no Data and no Message, while a failed
            // query gives Status false and the error message.
            if (queryData.Result && queryData.HasPreviewData)
                return new Web.Data.Handler.DashboardServerHelpers.Model.ApiResponse() { ApiStatus = true, Status = true, Data = Newtonsoft.Json.JsonConvert.SerializeObject(queryData) };
            else
                return new Web.Data.Handler.DashboardServerHelpers.Model.ApiResponse() { ApiStatus = true, Status = queryData.Result, Data = null, Message = queryData.Result ? null : "Unable to fetch preview data" };
        }

        public Web.Data.Handler.DashboardServerHelpers.Model.ApiResponse CreateDashboardFromTemplate(TemplateRequest request)
        {
            ApiResponse apiResponse = new ApiResponse() { ApiStatus = true };
            // Required fields: CategoryId and FileContent always; Code unless the request is
            // sample data; Connection only for sample data. When a field is missing only Message
            // is set, and Status is left as created.
            if (request == null || string.IsNullOrEmpty(request.CategoryId) || (string.IsNullOrEmpty(request.Code) && !request.IsSampleData) || (request.FileContent == null || (request.IsSampleData && string.IsNullOrEmpty(request.Connection))))
            {
                apiResponse.Message = "Request does not contain the required parameters";
            }
            else
            {
                try
                {
                    ApiResponse response = new ApiResponse();
                    // Sample-data templates are saved straight to the server with the supplied
                    // connection. Other templates carry their connection in the encrypted Code and
                    // go through UpdateTemplateDashboardInfo.
                    if (request.IsSampleData)
                    {
                        response = SaveDashboardToServer(request.DashboardId, request.Name, request.Description, request.CategoryId, request.IsSampleData, request.Connection, request.FileContent, request.IsPublic, request.IsUnlisted);
                    }
                    else
                    {
                        var tokenCrypto = new TokenCryptography();
                        // Code holds encrypted JSON for a ConnectionModel; a decryption or JSON
                        // failure is caught by the general Exception handler below.
                        var model = Newtonsoft.Json.JsonConvert.DeserializeObject<ConnectionModel>(tokenCrypto.Decrypt(request.Code, EncryptionKeyLength.HashSize256));
                        response = this.UpdateTemplateDashboardInfo(request, model);
                    }
                    apiResponse.Status = response.Status;
                    if (response.Status)
                    {
                        // On success the caller receives the ItemId of the saved dashboard in
                        // Data.
                        apiResponse.Data = response.ItemId;
                    }  
                    else
                    {
                        apiResponse.Message = response.Message;
                    }                    
                }
                catch (WebException webEx)
                {
                    // When the remote server returned a body, that text becomes the message so the
                    // caller sees the server's own error; otherwise the exception message is used.
                    string errorMessage = webEx.Response != null ? new StreamReader(webEx.Response.GetResponseStream()).ReadToEnd() : webEx.Message;
                    BaseLogHandler.LogError(errorMessage, true, webEx, MethodBase.GetCurrentMethod());
                    apiResponse.Message = errorMessage;
                }
                catch (Exception ex)
                {
                    BaseLogHandler.LogError(ex.Message, true, ex, MethodBase.GetCurrentMethod());
                    apiResponse.Message = ex.Message;
                }
            }
            return apiResponse;
        }

        public Web.Data.Handler.DashboardServerHelpers.Model.ApiResponse DownloadFile(DriveFileRequest request)
        {
            try
            {
                // OAuth credentials are read through the intermediate DB, so missing settings
                // throw here and are reported through the generic catch with StatusCode
                // BadRequest.
                ApiResponse intermediateDbResponse = this.GetIntermediateDBConnectionData();
                if (!intermediateDbResponse.Status || !intermediateDbResponse.ApiStatus || intermediateDbResponse.Data == null)
                {
                    throw new Exception("Intermediate DB connection information is empty");
                }
                string connection = new TokenCryptography().Decrypt((intermediateDbResponse.Data as ApiIntermediateDBSettings).ConnectionString, EncryptionKeyLength.HashSize256);
                // Without user data the lookup uses "-1" as the user id; the service argument is
                // passed as an empty string.
                OAuthUserCredential credentials = this.GetOAuthUserDataForProvider(request.Provider, this.UserData?.UserId ?? "-1", "", request.ServiceId, connection, null);
                if(credentials != null)
                {
                    // FileDrivesHelper builds the provider API URL for the chosen service, and the
                    // request is posted with the user's access token. Data returns that URL, not
                    // the body of the response.
                    string apiUrl = new FileDrivesHelper(request.Service).DownloadFile(request);
                    ServerRequestHandler requestHandler = new ServerRequestHandler(credentials.AccessToken);
                    string response = requestHandler.MakeDesignerRequest(apiUrl, Web.Data.Handler.DashboardServerHelpers.Model.RequestType.POST);
                    return new ApiResponse() { Status = true, ApiStatus = true, Data = apiUrl, StatusCode = HttpStatusCode.OK.ToString(), StatusMessage = "File has been downloaded successfully" };
                }
                else
                {
                    // Missing credentials leave Status unset and report the failure in Message.
                    return new ApiResponse() { ApiStatus = true, Message = "Provider not found" };
                }
            
            }
            catch (WebException webEx)
            {
                string message = webEx.Response != null ? new StreamReader(webEx.Response.GetResponseStream()).ReadToEnd() : webEx.Message;
                BaseLogHandler.LogError(message, true, webEx, MethodBase.GetCurrentMethod());
                // Unlike the generic catch below, this path sets no StatusCode.
                return new ApiResponse() { Message = message, ApiStatus = true };
            }
            catch (Exception ex)
            {
                BaseLogHandler.LogError(ex.Message, true, ex, MethodBase.GetCurrentMethod());
                return new ApiResponse() { ApiStatus = true, StatusCode = HttpStatusCode.BadRequest.ToString(), Message = ex.Message };
            }
             
        }

        public Web.Data.Handler.DashboardServerHelpers.Model.ApiResponse GetFiles(DriveFileRequest request)
        {
            try
            {
                ApiResponse intermediateDbResponse = this.GetIntermediateDBConnectionData();
                if (!intermediateDbResponse.Status || !intermediateDbResponse.ApiStatus || intermediateDbResponse.Data == null)
                {
                    throw new Exception("Intermediate DB connection information is empty");
                }
                string connection = new TokenCryptography().Decrypt((intermediateDbResponse.Data as ApiIntermediateDBSettings).ConnectionString, EncryptionKeyLength.HashSize256);
                // Uses the same credential lookup as DownloadFile, also with an empty service
                // argument.
                OAuthUserCredential credentials = this.GetOAuthUserDataForProvider(request.Provider, this.UserData?.UserId ?? "-1", "", request.ServiceId, connection, null);
                if(credentials != null)
                {
                    FileDrivesHelper fileDrivesHelper = new FileDrivesHelper(request.Service);
                    string apiUrl = fileDrivesHelper.GetFiles(request);
                    ServerRequestHandler requestHandler = new ServerRequestHandler(credentials.AccessToken);
                    // The request object is sent as the POST body, and ProcessData turns the raw
                    // response into the file list returned in Data.
                    string apiResponse = requestHandler.MakeDesignerRequest(apiUrl, Web.Data.Handler.DashboardServerHelpers.Model.RequestType.POST, request);
                    return new ApiResponse() { Status = true, ApiStatus = true, Data = fileDrivesHelper.ProcessData(apiResponse), StatusCode = HttpStatusCode.OK.ToString(), StatusMessage = "List of Files has been retrieved successfully" }; 
                }
                else
                {
                    // Here the failure text goes to StatusMessage and Status is set to false
                    // explicitly, whereas DownloadFile puts it in Message.
                    return new ApiResponse() { Status = false, ApiStatus = true, StatusMessage = "Provider not found" };
                }

            }
            catch (WebException webEx)
            {
                string message = webEx.Response != null ? new StreamReader(webEx.Response.GetResponseStream()).ReadToEnd() : webEx.Message;
                // An empty response body falls back to the exception message, so this path never
                // returns a blank message.
                if (message == "") {
                    message = webEx.Message;
                }
                BaseLogHandler.LogError(message, true, webEx, MethodBase.GetCurrentMethod());
                return new ApiResponse() { Message = message, ApiStatus = true };
            }
            catch (Exception ex)
            {
                BaseLogHandler.LogError(ex.Message, true, ex, MethodBase.GetCurrentMethod());
                return new ApiResponse() { ApiStatus = true, StatusCode = HttpStatusCode.BadRequest.ToString(), Message = ex.Message };
            }

        }

        /// <summary>
        /// Refresh the SQL Server synchronization
        /// </summary>
        /// <param name="sourceConnectionBuilder">Source connection builder</param>
        /// <param name="destinationConnectionBuilder">Destination connection builder</param> 
        /// <param name="selectedTables">Datasource tables</param>
        /// <returns>List of fields</returns>
        private DataServiceResponse RefreshSqlServerSynchronization(ExtractConnectionBuilder sourceConnectionBuilder, ExtractConnectionBuilder destinationConnectionBuilder, List<SelectedTables> selectedTables)
        {
            // The synchronization runs through ExtractProvider. No catch is present, so any
            // exception reaches the caller, and success is reported whenever the call returns.
            ExtractProvider extractProvider = new ExtractProvider();
            extractProvider.RefreshSqlServerTableSynchronization(sourceConnectionBuilder, destinationConnectionBuilder, selectedTables);
            return new DataServiceResponse() { Status = true, Message = "Datasource has been refreshed successfully." };
        }

        public Web.Data.Handler.DashboardServerHelpers.Model.ApiResponse UpdateTemplateDashboard(TemplateRequest request)
        {
            ApiResponse apiResponse = new ApiResponse() { ApiStatus = true };
            // Only DashboardId and Code are required here; there is no sample-data path, so Code
            // is always decrypted.
            if (request == null || string.IsNullOrEmpty(request.DashboardId) || string.IsNullOrEmpty(request.Code))
            {
                apiResponse.Message = "Request does not contain the required parameters";
            }
            else
            {
                try
                {
                    var tokenCrypto = new TokenCryptography();
                    var model = Newtonsoft.Json.JsonConvert.DeserializeObject<ConnectionModel>(tokenCrypto.Decrypt(request.Code, EncryptionKeyLength.HashSize256));
                    // Uses the same UpdateTemplateDashboardInfo call as the non-sample branch of
                    // CreateDashboardFromTemplate, and maps its result the same way.
                    ApiResponse response = this.UpdateTemplateDashboardInfo(request, model);
                    apiResponse.Status = response.Status;
                    if (response.Status)
                    {
                        apiResponse.Data = response.ItemId;
                    }
                    else
                    {
                        apiResponse.Message = response.Message;
                    }
                   
                }
                catch (WebException webEx)
                {
                    // As in the other handlers, the remote response body is preferred over the
                    // exception text.
                    string errorMessage = webEx.Response != null ? new StreamReader(webEx.Response.GetResponseStream()).ReadToEnd() : webEx.Message;
                    BaseLogHandler.LogError(errorMessage, true, webEx, MethodBase.GetCurrentMethod());
                    apiResponse.Message = errorMessage;
                }
                catch (Exception ex)
                {
                    BaseLogHandler.LogError(ex.Message, true, ex, MethodBase.GetCurrentMethod());
                    apiResponse.Message = ex.Message;
                }
            }
            return apiResponse;
        }


        #region DataSource                  


        // Function to reconnect with File type data sources
        private object FileTypeReconnect(Dictionary<string, Object> jsonResult, Web.Serialization.Model.DataSources.DataSource datasource, string dsID, string isCodeView, CoreConfigurationHelper coreHelper)
        {
            // Every branch below replaces this placeholder result.
            Object result = new object();
            // The client id comes from the current HTTP request's ClientID header, so this method
            // needs HttpContext.Current. The same id builds each helper used below.
            string id = System.Web.HttpContext.Current.Request.Headers["ClientID"];
            Web.Serialization.Model.DataSources.DataSource dshDataSource = datasource;
            DataUpdateHelper dataUpdateHelper = new DataUpdateHelper(id);
            //Restore oauth credentials
            Web.OAuth.Model.OAuthUserCredential credentials = new Dashboard.Web.OAuth.Model.OAuthUserCredential();
            if (dshDataSource.OAuthConnection != null)
            {
                var response = this.GetIntermediateDBConnectionData();
                if (!response.Status || !response.ApiStatus || response.Data == null)
                {
                    throw new Exception("Intermediate DB connection information is empty");
                }
                string connection = new TokenCryptography().Decrypt((response.Data as ApiIntermediateDBSettings).ConnectionString, EncryptionKeyLength.HashSize256);
                credentials = this.GetOAuthUserDataForProvider(dshDataSource.OAuthConnection.Provider.ToString(), this.UserData?.UserId ?? "-1", dshDataSource.OAuthConnection.Service, dshDataSource.OAuthConnection.ServiceId, connection, null);
                if (credentials != null)
                {
                    // The bearer header is added only when a Headers list already exists. It reads
                    // "TokenType AccessToken", for example "Bearer abc123".
                    if (dshDataSource.Headers != null)
                    {
                        dshDataSource.Headers.Add(new System.Collections.Generic.KeyValuePair<string, string>("Authorization", $"{credentials.TokenType} {credentials.AccessToken}"));
                    }
                }
            }
            // Get the reconnected datasource object
            Dashboard.Core.DataSources.DataSource dataSource = this.DashboardObject?.DataSources?.FirstOrDefault(i => i.Id.Equals(dsID));
            // This collection holds the existing table names, and they are compared with the new
            // schema below.
            List<string> existingColumnCollection = dataSource.Tables?.Select(table => table.Name).ToList();

            // isCodeView is compared with the exact strings "False" and "True". Any other value,
            // or a data source with no tables, falls through to the empty-string result at the
            // end.
            if (existingColumnCollection.Count > 0 && isCodeView == "False")
            {
                // The "schemas" entry is the client's edited schema, ported to TableSchemaInfo the
                // same way as in the preview path.
                object schemaObj = jsonResult["schemas"];
                List<Dashboard.Core.Connection.TableSchemaInfo> tableSchemaInfo = this.PortTableSchema(Newtonsoft.Json.JsonConvert.DeserializeObject<List<Web.Data.Handler.SelectedTableSchema>>(schemaObj.ToString()));
                // Fetch newly configured datasource schema
                var apiResponse = new DataServiceHelper(id).ValidateAndGetSchema(datasource, credentials != null ? credentials : null);
                var data = apiResponse.Table;
                // For MongoDB and Salesforce, providers are compared case-insensitively. The
                // single table name is the first entry of the "Name" array in the serialized
                // response Data.
                if (datasource?.Provider.ToLowerInvariant() == ProviderType.MongoDB.ToString().ToLowerInvariant() || datasource?.Provider.ToLowerInvariant() == "salesforce")
                {
                    JArray json = Newtonsoft.Json.JsonConvert.DeserializeObject<JArray>(JObject.Parse(Newtonsoft.Json.JsonConvert.SerializeObject(apiResponse.Data))["Name"].ToString());
                    string tableName = (string)json[0];
                    DataServiceResponse dataServiceResposne = new DataServiceHelper(id).CreateTableInfo(datasource, tableSchemaInfo);
                    // Every existing table name must equal that single name. For example, existing
                    // ["Orders"] with new name "Orders" passes, while existing ["Orders","Items"]
                    // answers "False".
                    if (!existingColumnCollection.All(oldName => tableName.Equals(oldName)))
                    {
                        result = new ApiResponse<string>("False");
                    }
                    else
                    {
                        // Object-format data is checked against the client's schemas, and other
                        // formats against the table info built by CreateTableInfo.
                        if (datasource?.DataFormat == DataFormat.Object.ToString())
                        {
                            bool reBind = false;
                            foreach (DataSourceTable table in dataSource?.Tables)
                            {
                                // Each existing table is matched to its schema entry by name. A
                                // rebind is needed as soon as one field's SourceQueryField.Id is
                                // missing from that entry's columns; for example, a field with Id
                                // "Price" and new columns ["Id","Name"] sets reBind true.
                                TableSchemaInfo tableSchemaInfoResult = tableSchemaInfo.FirstOrDefault(j => j.ColumnName.Equals(table.Name));
                                List<TableSchemaInfo> updatedTableSchemas = tableSchemaInfoResult.ColumnSchemaInfoCollection;
                                if (table.Fields.Where(i => !updatedTableSchemas.Any(j => j.ColumnName == i.SourceQueryField.Id)).ToList().Count > 0)
                                {
                                    reBind = true;
                                    break;
                                }
                            }
                            result = coreHelper.GetTreeViewSchemaForFilesType(tableSchemaInfo);
                            // The answer is the triple "True", the tree view schema, and the
                            // rebind flag as "True" or "False".
                            result = new ApiResponse<string, Object, string>("True", result, reBind.ToString());
                        }
                        else
                        {
                            bool reBind = false;
                            List<TableSchemaInfo> rebindTableSchemaInfos = new List<TableSchemaInfo>();
                            // Only a single TableSchemaInfo result is used. For any other Table
                            // type the list stays empty, so no field is compared and reBind stays
                            // false.
                            if (dataServiceResposne.Table is TableSchemaInfo)
                            {
                                rebindTableSchemaInfos.Add((TableSchemaInfo)dataServiceResposne.Table);
                            }
                            foreach (DataSourceTable dataSourceTable in dataSource?.Tables)
                            {
                                foreach (var item in rebindTableSchemaInfos)
                                {
                                    if (dataSourceTable.Fields.Where(i => !item.ColumnSchemaInfoCollection.Any(j => j.ColumnName == i.SourceQueryField.Id)).ToList().Count > 0)
                                    {
                                        reBind = true;
                                        // This break leaves only the inner loop; the outer loop
                                        // goes on, but reBind cannot return to false.
                                        break;
                                    }
                                }
                                
                            }
                            result = coreHelper.GetTreeViewSchemaForFilesType(rebindTableSchemaInfos);
                            result = new ApiResponse<string, Object, string>("True", result, reBind.ToString());
                        }
                    }
                }
                else if (!existingColumnCollection.All(oldName => tableSchemaInfo.Any(newSchema => newSchema.ColumnName.Equals(oldName))))
                {
                    result = new ApiResponse<string>("False");
                }
                else
                {
                    bool reBind = false;
                    foreach (DataSourceTable table in dataSource?.Tables)
                    {
                        // The check above guarantees a schema entry with each table's name, so
                        // this lookup finds a match for every table.
                        TableSchemaInfo tableSchemaInfoResult = tableSchemaInfo.FirstOrDefault(j => j.ColumnName.Equals(table.Name));
                        List<TableSchemaInfo> updatedTableSchemas = tableSchemaInfoResult.ColumnSchemaInfoCollection;
                        if (table.Fields.Where(i => !updatedTableSchemas.Any(j => j.ColumnName == i.SourceQueryField.Id)).ToList().Count > 0)
                        {
                            reBind = true;
                            break;
                        }
                    }
                    result = coreHelper.GetTreeViewSchemaForFilesType(tableSchemaInfo);
                    result = new ApiResponse<string, Object, string>("True", result, reBind.ToString());
                }
            }
            else if (existingColumnCollection.Count > 0 && isCodeView == "True")
            {
                // In code view, the custom query of the data source's first table is validated by
                // the connection whose id equals dsID. The text form of that result is returned.
                Dashboard.Core.DataSources.DataSource newDataSource = this.DashboardObject?.DataSources?.Get(dsID);
                var isValidQuery = this.DashboardObject?.Connections?.FirstOrDefault(i => i.Id.Equals(dsID))?.IsValidQuery((newDataSource?.Tables?.FirstOrDefault() as DataSourceCustomQueryTable)?.CustomQuery);
                result = new ApiResponse<string>(isValidQuery.ToString());
            }
            else
            {
                // An empty string tells the caller that neither the schema check nor the query
                // check ran.
                result = new ApiResponse<string>("");
            }
            return result;
        }

        #endregion
        #endregion
    }
}

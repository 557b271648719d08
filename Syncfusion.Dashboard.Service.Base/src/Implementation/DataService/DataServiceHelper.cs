/*
 * Bridges dashboard data requests to the data layer: it turns incoming data source descriptions
 * (typed DataSource objects, JSON strings or XML-serialized models) into a
 * ConnectionStringBuilder, hands that to an IntermediateDbDataMover and wraps the outcome in a
 * DataServiceResponse. Schema requests read the source and flatten nested column trees for the
 * client. Table creation, data push and refresh pick an intermediate SQL Server or PostgreSQL
 * target from the IntermediateDatabaseType app setting. File and image uploads are stored under
 * folders keyed by the client id held from construction. Most public methods log failures and
 * return a response with Status false, while RefreshDataSource logs and rethrows.
 */
namespace Syncfusion.Dashboard.Service.Base.Implementation.DataService
{
    #region NameSpaces

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Data.SqlClient;
    using System.IO;
    using System.Net;
    using System.Reflection;
    using System.Security.Cryptography;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Xml.Serialization;
    using Syncfusion.Dashboard.Core.Connection;
    using Syncfusion.Dashboard.Core.Exceptions;
    using Syncfusion.Dashboard.Core.Helpers;
    using Syncfusion.Dashboard.Json.Base.Google_Analytics;
    using Syncfusion.Dashboard.Service.Base.CoreHelpers;
    using Syncfusion.Dashboard.Web.Data.Handler;
    using Syncfusion.Dashboard.Web.Data.Handler.ConnectionParameters;
    using Syncfusion.Dashboard.Web.Data.Handler.DataProviders;
    using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers;
    using Syncfusion.Dashboard.Service.Base.Implementation.CommonService;
    using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model;
    using Syncfusion.Dashboard.Web.Data.Handler.Model;
    using Syncfusion.Dashboard.Web.OAuth.Model;
    using Syncfusion.Dashboard.Web.Serialization.Model.DataSources;
    using Syncfusion.Server.Base.Encryption;
    using Newtonsoft.Json;
    using System.Configuration;
    using System.Linq;
    using Npgsql;
    using PostgreSqlConnectParameters = Syncfusion.Dashboard.Web.Data.Handler.ConnectionParameters.PostgreSqlConnectParameters;
    using Model = Syncfusion.Dashboard.Web.Data.Handler.Model;
    using RefreshInterval = Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common.RefreshInterval;
    using Dom = Syncfusion.Dashboard.Web.Serialization.Model;
    using Base = Syncfusion.Dashboard.Base;
    #endregion
    /// <summary>
    /// Provides common helper to service
    /// </summary>
    public class DataServiceHelper
    {
        #region Properties

        /// <summary>
        /// Gets or sets the client id to distinguish the files related to each client.
        /// </summary>
        private string clientId;
        #endregion

        /// <summary>
        /// Gets or sets GoogleAnalyticsV3 settings - List of GA Column that need to be ported as String Type instead of int or decimal.
        /// </summary>
        GaColumnCollection GaColumnCollection;


        #region Constructor
        /// <summary>
        /// Initializes a new instance of the ServiceHandlers class.
        /// </summary>
        /// <param name="clientId">The unique client id</param>
        public DataServiceHelper(string clientId)
        {
            // The client id scopes every file this helper reads or writes (uploaded files, images,
            // cached file paths) and is also stamped as UniqueId on intermediate database
            // connections, so one instance serves one client.
            this.clientId = clientId;
        }
        #endregion

        #region Public API
        /// <summary>
        /// Gets schema details from the data source connection
        /// </summary>
        /// <param name="jsonData">The serialized instance of the DataSource model from the json data</param>
        /// <param name="oAuthUserCredentials">OAuth2.0 Token for OAuth supported datasources</param>
        /// <returns>Schema details from the datasource</returns>
        public PopulateSchemaOperationResult GetSchema(object jsonData, object oAuthUserCredentials = null)
        {
            // The direct cast needs a DataSource instance; any other object type throws
            // InvalidCastException here, which ValidateAndGetSchema turns into a failed response
            // while a direct caller sees the exception.
            DataSource source = (DataSource)jsonData;
            // A null credentials object is passed through as null, which is fine for web, file and
            // MongoDB sources but not for Salesforce, whose builder reads the access token.
            ConnectionStringBuilder connection = this.PortDataSourceToConnectionBuilder(source, oAuthUserCredentials != null ? (OAuthUserCredential)oAuthUserCredentials : null);
            // The Google Analytics column settings may be null when no settings file exists; the
            // mover receives whatever GetGoogleAnalyticsV3Settings returns.
            IntermediateDbDataMover dataMover = new IntermediateDbDataMover(connection, GetGoogleAnalyticsV3Settings());
            PopulateSchemaOperationResult result = dataMover.PopulateSchemaFromSource();
            return result;
        }

        /// <summary>
        /// returns the serialized form of the result object that holds the schema details of the connection provided
        /// </summary>
        /// <param name="jsonData">The serialized instance of the DataSource model from the json data</param>
        /// <param name="oAuthUserCredentials">OAuth2.0 Token for OAuth supported datasources</param>
        /// <returns>Serialized schema details from the datasource.</returns>
        public DataServiceResponse ValidateAndGetSchema(object jsonData, object oAuthUserCredentials = null)
        {
            try
            {
                // A null input skips the try body and falls through to the "Invalid parameter"
                // response below instead of throwing.
                if (jsonData != null)
                {
                    PopulateSchemaOperationResult populateResult = GetSchema(jsonData, oAuthUserCredentials);
                    // The mover reports failure through Result and ErrorMessage rather than by
                    // throwing, so both branches must be handled here.
                    if (populateResult.Result)
                    {
                        // Both the flat TableSchemaInfo and the TableSchemaList are flattened into
                        // client tree nodes with an empty parent id, so top-level ids carry no
                        // prefix, while Table still carries the unflattened schema for callers
                        // that need the nested form.
                        return new DataServiceResponse { Status = true, Data = new { TableSchemaInfo = GetTableSchamas(populateResult.TableSchemaInfo, string.Empty), TableList = populateResult.TableList, EnablePreview = populateResult.HasPreviewData, PreviewDataList = populateResult.PreviewDataList, PreviewSchemaListInfo = populateResult.PreviewSchemaListInfo, TableSchemaList = GetTableSchamas(populateResult.TableSchemaList, string.Empty), EnableTreeView = populateResult.HasTreeView }, Table = populateResult.TableSchemaInfo };

                    }
                    else
                    {
                        return new DataServiceResponse { Status = false, Message = populateResult.ErrorMessage };
                    }
                }
            }
            catch (Exception e)
            {
                // The full exception text is the default message; it is replaced below only when
                // the failure came from an HTTP call that returned a response body.
                string message = e.ToString();
                var response = e as System.Net.WebException;
                if (response != null && response.Response != null)
                {
                    // For a WebException with a response, the server's response body usually says
                    // more than the exception text, so it becomes both the logged and the returned
                    // message.
                    message = new StreamReader(response.Response.GetResponseStream()).ReadToEnd();
                }
                BaseLogHandler.LogError(message, true, e, MethodBase.GetCurrentMethod());
                return new DataServiceResponse { Status = false, Message = message };
            }

            return new DataServiceResponse { Status = false, Message = "Invalid parameter" };
        }

        /// <summary>
        /// create table for providers like excel,web
        /// </summary>
        /// <param name="jsonData">The serialized instance of the DataSource model from the json data</param>
        /// <param name="schemaInfo">The collection of schema details of the connection.</param>
        /// <param name="oAuthUserCredentials">OAuth2.0 Token for OAuth supported datasources</param>
        /// <returns>the serialized form of the result object that holds the schema details of the connection provided</returns>
        public DataServiceResponse CreateTableInfo(object jsonData, List<TableSchemaInfo> schemaInfo, object oAuthUserCredentials = null)
        {
            try
            {
                // Both conditions must hold; a null schemaInfo throws NullReferenceException
                // inside the try and comes back as a failed response carrying the exception
                // message.
                if (jsonData != null && schemaInfo.Count > 0)
                {
                    DataSource source = (DataSource)jsonData;
                    ConnectionStringBuilder connection = this.PortDataSourceToConnectionBuilder(source, oAuthUserCredentials != null ? (OAuthUserCredential)oAuthUserCredentials : null);
                    IntermediateDbDataMover dataMover = new IntermediateDbDataMover(connection, GetGoogleAnalyticsV3Settings());
                    // Only the first-level schema list is passed; CreateTableForWeb builds and
                    // returns a single TableSchemaInfo describing the created table.
                    TableSchemaInfo tableInfo = dataMover.CreateTableForWeb(schemaInfo);

                    return new DataServiceResponse { Status = true, Table = tableInfo };
                }

                // Missing input gives Status false with no message, unlike most other methods here
                // which set one.
                return new DataServiceResponse { Status = false};
            }
            catch (Exception e)
            {
                BaseLogHandler.LogError(e.ToString(), true, e, MethodBase.GetCurrentMethod());
                return new DataServiceResponse { Status = false, Message = e.Message };
            }
        }

        /// <summary>
        /// Drop Table while delete dashboard in portable client
        /// </summary>
        /// <param name="tableConnectionInformation">connection string and tablename</param>
        /// <returns> for success or failure</returns>
        public DataServiceResponse DropTable(object tableConnectionInformation)
        {
            try
            {
                if (tableConnectionInformation != null)
                {
                    // The argument is turned into text with ToString and parsed as JSON, so it
                    // must be either a JSON string or an object whose ToString yields the JSON of
                    // a WebDataSourceTargetConnection.
                    WebDataSourceTargetConnection webConnectionString = JsonConvert.DeserializeObject<WebDataSourceTargetConnection>(tableConnectionInformation.ToString());
                    // An empty ConnectionStringBuilder is enough because the removal works only
                    // from the target connection string and schema name passed in the next call.
                    IntermediateDbDataMover dataMover = new IntermediateDbDataMover(new ConnectionStringBuilder(), GetGoogleAnalyticsV3Settings());
                    // The whole schema named in the request is removed from the target server, not
                    // single tables.
                    dataMover.RemoveSchemaFromTargetServer(webConnectionString.TargetConnectionString, webConnectionString.SchemaName);
                    return new DataServiceResponse { Status = true, Message = "Tables deleted successfully" };
                }

                // Success above is reported with a fixed message; the mover call returns nothing,
                // so any failure can only surface as an exception.
                return new DataServiceResponse { Status = false, Message = "Target source connection information is empty"};
            }
            catch (Exception e)
            {
                BaseLogHandler.LogError(e.ToString(), true, e, MethodBase.GetCurrentMethod());
                return new DataServiceResponse { Status = false, Message = e.Message };
            }
        }

        /// <summary>
        /// Save the file data to a temp location and returns the temp file path
        /// </summary>
        /// <param name="stream">The data stream to be saved to the temp location.</param>
        /// <param name="name">The name of the file.</param>
        /// <returns>The temp file path.</returns>
        public DataServiceResponse SaveFile(Stream stream, string name)
        {
            try
            {
                // The timestamp, down to ten-thousandths of a second, becomes the stored file
                // name, so the uploaded name never reaches the disk path.
                string uniqueid = DateTime.Now.ToString("yyyyMMddHHmmssffff");
                // The stored name keeps only the original extension, e.g. an upload named
                // "sales.xlsx" is written as "<18-digit timestamp>.xlsx" into the client's "files"
                // folder; no blob target is given, so the helper writes locally.
                FilePathHelper.WriteStreamToFile(stream, (AzureBlobResponse)null, this.clientId, "files", Path.ChangeExtension(uniqueid, Path.GetExtension(name)));
                // fileName is what later requests send back as DataSource.FileName, which
                // CombineCachedFilePath resolves inside the same "files" folder; originalFileName
                // is kept for display and for CSV parameters.
                return new DataServiceResponse { Status = true, Data = new { fileName = Path.ChangeExtension(uniqueid, Path.GetExtension(name)), originalFileName = name } };
            }
            catch (Exception e)
            {
                string message = e.ToString();
                var response = e as System.Net.WebException;
                if (response != null && response.Response != null)
                {
                    message = new StreamReader(response.Response.GetResponseStream()).ReadToEnd();
                }
                BaseLogHandler.LogError(message, true, e, MethodBase.GetCurrentMethod());
                // Failed uploads leave Status at its default and prepend "Upload Failed" to the
                // message with no separator.
                return new DataServiceResponse { Message = "Upload Failed" + message };
            }
        }

        /// <summary>
        /// Stores an uploaded image under the user's "Image" folder, local or blob depending on the
        /// response object, then reads it back and returns it as base64 along with the timestamp id
        /// the client uses to fetch or delete it later.
        /// </summary>
        public DataServiceResponse SaveImage(Stream stream, string name,string userid, AzureBlobResponse response)
        {
            try
            {
                string uniqueid = DateTime.Now.ToString("yyyyMMddHHmmssffff");
                // Writing and reading use the same client id, user id and "Image" category, so the
                // read below finds the file just written.
                FilePathHelper.WriteStreamToFile(stream, response, this.clientId, userid, Path.ChangeExtension(uniqueid, Path.GetExtension(name)), "Image");
                // The read path is built as uniqueid plus extension, which matches the name
                // written above when the upload name has an extension.
                var streamdata = FilePathHelper.ReadFileAsStream(response, this.clientId, userid, uniqueid + Path.GetExtension(name), "Image");
                var reader = new BinaryReader(streamdata);
                // The cast assumes ReadFileAsStream returns a MemoryStream; any other stream type
                // throws InvalidCastException, which the catch below reports as a failed upload.
                string bytearray = Convert.ToBase64String(((MemoryStream)streamdata).ToArray());

                // path holds the timestamp id without extension, while fileName is derived from
                // the original upload name.
                return new DataServiceResponse { Status = true, Data = new { fileName = Path.ChangeExtension(name, Path.GetExtension(name)), originalFileName = name, imagestream = bytearray, path = uniqueid } };
            }
            catch (Exception e)
            {
                string message = e.ToString();
                var response1 = e as System.Net.WebException;
                if (response1 != null && response1.Response != null)
                {
                    message = new StreamReader(response1.Response.GetResponseStream()).ReadToEnd();
                }
                BaseLogHandler.LogError(message, true, e, MethodBase.GetCurrentMethod());
                return new DataServiceResponse { Message = "Upload Failed" + message };
            }
        }
        /// <summary>
        /// Removes a stored image for the user from the "Image" category and reports the helper's
        /// boolean outcome as the response status.
        /// </summary>
        public DataServiceResponse DeleteImage(string name, string userid, AzureBlobResponse response)
        {
            try
            {
                // A false status from the helper is returned as a normal response; only exceptions
                // reach the "Delete Failed" branch.
                var status = FilePathHelper.DeleteImage(response, this.clientId, userid, name, "Image");
                
                return new DataServiceResponse { Status = status, Data = new { fileName = Path.ChangeExtension(name, Path.GetExtension(name)), originalFileName = name } };
            }
            catch (Exception e)
            {
                string message = e.ToString();
                var response1 = e as System.Net.WebException;
                if (response1 != null && response1.Response != null)
                {
                    message = new StreamReader(response1.Response.GetResponseStream()).ReadToEnd();
                }
                BaseLogHandler.LogError(message, true, e, MethodBase.GetCurrentMethod());
                return new DataServiceResponse { Message = "Delete Failed" + message };
            }
        }

        /// <summary>
        /// Reads a stored image by its stored file name and returns its bytes as base64 so the
        /// client can render it inline.
        /// </summary>
        public DataServiceResponse GetImage(string fileName, string userid, AzureBlobResponse response)
        {
            try
            {
                var streamdata = FilePathHelper.ReadFileAsStream(response, this.clientId, userid, fileName, "Image");
                // As in SaveImage, the stream must be a MemoryStream for ToArray; a missing file
                // or other stream type ends in the catch, whose message reuses the "Upload Failed"
                // prefix.
                string bytearray = Convert.ToBase64String(((MemoryStream)streamdata).ToArray());

                return new DataServiceResponse { Status = true, Data = new { fileName = Path.ChangeExtension(fileName, Path.GetExtension(fileName)), originalFileName = fileName, imagestream = bytearray,path  =fileName } };
            }
            catch (Exception e)
            {
                string message = e.ToString();
                var response1 = e as System.Net.WebException;
                if (response1 != null && response1.Response != null)
                {
                    message = new StreamReader(response1.Response.GetResponseStream()).ReadToEnd();
                }
                BaseLogHandler.LogError(message, true, e, MethodBase.GetCurrentMethod());
                return new DataServiceResponse { Message = "Upload Failed" + message };
            }
        }


        /// <summary>
        /// Converts the XML-serialized OAuth connection into the DOM form; the provider enum
        /// becomes its name string, and a null input maps to null so callers can pass optional data
        /// straight through.
        /// </summary>
        private Dom.DataSources.OAuthConnectionData PortOAuthInfoFromXml(Base.Serialization.OAuthConnectionData oAuthConnection)
        {
            if (oAuthConnection == null)
            {
                return null;
            }

            return new Dom.DataSources.OAuthConnectionData
            {
                Provider = oAuthConnection.Provider.ToString(),
                Service = oAuthConnection.Service,
                ServiceId = oAuthConnection.ServiceId
            };
        }

        /// <summary>
        /// Builds the DOM Salesforce model from the XML-serialized parameters; the query mode is
        /// carried across by enum name, case-insensitively, so both enums must share member names.
        /// </summary>
        private Dom.DataSources.SalesForceModel PortSalesForceConnectionToDom(Base.Serialization.SalesForceConnectParameters connection)
        {
            Dom.DataSources.SalesForceModel dom = new Dom.DataSources.SalesForceModel();

            dom.SoqlQuery = connection?.SalesForceConnection.SoqlQuery;
            dom.QueryMode = (Dom.DataSources.QueryMode)Enum.Parse(typeof(Dom.DataSources.QueryMode), connection?.SalesForceConnection.QueryMode.ToString(), true);
            dom.Object = PortSoqlObject(connection?.SalesForceConnection?.Object);
            dom.Fields = PortSoqlFields(connection?.SalesForceConnection?.Fields);
            dom.RefreshInterval = connection?.SalesForceConnection?.RefreshInterval.ToString();
            // A missing connection or missing flag maps to false instead of null, because the DOM
            // property is a plain bool.
            dom.IncrementalRefresh = connection?.SalesForceConnection?.IncrementalRefresh ?? false;
            dom.WebUrl = connection?.WebConnectionParameters?.Url;
            return dom;
        }

        /// <summary>
        /// Copies each Salesforce field's name and label in order into the DOM field type;
        /// duplicates are kept as they are.
        /// </summary>
        private List<Dom.DataSources.SalesForceFields> PortSoqlFields(List<Base.Serialization.SalesForceFields> salesForceFields)
        {
            List<Dom.DataSources.SalesForceFields> newFields = new List<Dom.DataSources.SalesForceFields>();
            salesForceFields.ForEach((item) =>
            {
                newFields.Add(new Dom.DataSources.SalesForceFields { FieldName = item.FieldName, Label = item.Label });
            });
            return newFields;
        }

        /// <summary>
        /// Null objects map to null so a connection without a selected object keeps that state in
        /// the DOM model.
        /// </summary>
        private Dom.DataSources.SalesForceObjects PortSoqlObject(Base.Serialization.SalesForceObjects salesForceObjects)
        {
            if (salesForceObjects != null)
            {
                return new Dom.DataSources.SalesForceObjects
                {
                    Label = salesForceObjects.Label,
                    ObjectName = salesForceObjects.ObjectName
                };
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// refresh datasource  
        /// </summary>
        /// <param name="jsonObj">The serialized data source and the optional OAuth information</param>
        /// <returns>returns bool should be true, if success</returns>
        public DataServiceResponse RefreshDataSource(Dictionary<string, object> jsonObj)
        {
            try
            {
                // The "dataSource" entry is required; without it the method returns early with
                // Status left at its default.
                if (jsonObj == null || !jsonObj.ContainsKey("dataSource")) { return new DataServiceResponse { Message = "Required Arguments are missing" }; }

                // Credentials default to an empty object rather than null, so builders that read
                // the access token, such as the Salesforce branch, do not fail when no "oAuthInfo"
                // entry is sent.
                OAuthUserCredential credentials = new OAuthUserCredential();

                Base.Serialization.DataSource refreshData = JsonConvert.DeserializeObject<Base.Serialization.DataSource>(jsonObj["dataSource"].ToString());

                if (jsonObj.ContainsKey("oAuthInfo"))
                {
                    credentials = (OAuthUserCredential)JsonConvert.DeserializeObject<OAuthUserCredential>(jsonObj["oAuthInfo"].ToString());
                }

                // The XML-serialized data source is rebuilt field by field into the DOM DataSource
                // that PortDataSourceToConnectionBuilder expects, starting from the provider type
                // name.
                DataSource ds = new DataSource();
                ds.Provider = refreshData.SourceConnectionParameters.ProviderType.ToString();

                // Web fields are copied only when web parameters exist and the provider is Web;
                // enum values are copied as their names so the builder can parse them back.
                if (refreshData.SourceConnectionParameters.WebConnectParameters != null && refreshData.SourceConnectionParameters.ProviderType == Base.Serialization.ProviderType.Web)
                {
                    ds.Username = refreshData.SourceConnectionParameters.WebConnectParameters?.UserName;
                    ds.Password= refreshData.SourceConnectionParameters.WebConnectParameters?.Password;
                    ds.WebUrl = refreshData.SourceConnectionParameters.WebConnectParameters?.Url;
                    ds.MethodType = refreshData.SourceConnectionParameters.WebConnectParameters?.MethodType.ToString();
                    ds.SecurityType = refreshData.SourceConnectionParameters.WebConnectParameters?.AuthenticationType.ToString();
                    ds.Parameters = PortXMLKeyValuePairToDOM(refreshData.SourceConnectionParameters.WebConnectParameters?.Parameters);
                    ds.Headers = PortXMLKeyValuePairToDOM(refreshData.SourceConnectionParameters.WebConnectParameters?.Headers);
                    ds.DataFormat = refreshData.SourceConnectionParameters.WebConnectParameters?.DataFormat.ToString();
                    ds.RefreshInterval = refreshData.SourceConnectionParameters.WebConnectParameters?.RefreshInterval.ToString();
                    ds.RawData = refreshData.SourceConnectionParameters.WebConnectParameters?.RawData;
                    // The body type is parsed by name using the XML enum type and then cast to the
                    // DOM enum before taking its name, so both enums must share member names and
                    // underlying values.
                    ds.BodyType = ((Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common.WebRequestBodyType)Enum.Parse(typeof(Base.Serialization.WebRequestBodyType), refreshData.SourceConnectionParameters.WebConnectParameters?.BodyType.ToString(), true)).ToString();
                    ds.SelectedTableSchema = refreshData.SourceConnectionParameters.WebConnectParameters?.SelectedTableSchema;
                    ds.Pages = refreshData.SourceConnectionParameters.WebConnectParameters.Pages;
                    ds.OAuthConnection = PortOAuthInfoFromXml(refreshData.SourceConnectionParameters.WebConnectParameters.OAuthConnection);
                    ds.DomainURL = refreshData.SourceConnectionParameters.WebConnectParameters.DomainURL;
                    ds.ProviderType = refreshData.SourceConnectionParameters.WebConnectParameters.ProviderType;
                    ds.IsJQL = refreshData.SourceConnectionParameters.WebConnectParameters.IsJQL;
                    ds.IsCSVFirstRowHeader = refreshData.SourceConnectionParameters.WebConnectParameters.IsCSVFirstRowHeader;
                    ds.JQLQuery = refreshData.SourceConnectionParameters.WebConnectParameters.JQLQuery;
                    ds.Rows = refreshData.SourceConnectionParameters.WebConnectParameters.Rows;
                    ds.IsCustomField = refreshData.SourceConnectionParameters.WebConnectParameters.IsCustomField;
                    ds.CustomField = refreshData.SourceConnectionParameters.WebConnectParameters.CustomField;
                    ds.FileName = refreshData.SourceConnectionParameters.WebConnectParameters.FileName;
                }

                // Salesforce reports are fetched over HTTP, so for the "salesforcereports"
                // provider type the web URL, method, provider type and format are copied as well
                // as the Salesforce model.
                if (refreshData.SourceConnectionParameters.SalesForceConnectParameters != null && refreshData.SourceConnectionParameters.ProviderType == Base.Serialization.ProviderType.SalesForce)
                {
                    if (refreshData.SourceConnectionParameters.SalesForceConnectParameters.WebConnectionParameters != null && refreshData.SourceConnectionParameters.SalesForceConnectParameters.WebConnectionParameters.ProviderType.ToLower() == "salesforcereports")
                    {
                        ds.WebUrl = refreshData.SourceConnectionParameters.SalesForceConnectParameters.WebConnectionParameters.Url;
                        ds.MethodType = refreshData.SourceConnectionParameters.SalesForceConnectParameters.WebConnectionParameters?.MethodType.ToString();
                        ds.ProviderType = refreshData.SourceConnectionParameters.SalesForceConnectParameters.WebConnectionParameters.ProviderType;
                        ds.DataFormat = refreshData.SourceConnectionParameters.SalesForceConnectParameters.WebConnectionParameters?.DataFormat.ToString();
                    }
                    ds.SalesForceConnection = PortSalesForceConnectionToDom(refreshData.SourceConnectionParameters.SalesForceConnectParameters);
                }

                // MongoDB and file sections are checked without testing the provider type, so any
                // section present in the XML is copied onto the same DataSource.
                if (refreshData.SourceConnectionParameters.MongoDBConnectionParameters != null)
                {
                    ds.ServerName = refreshData.SourceConnectionParameters.MongoDBConnectionParameters.ServerName;
                    ds.Port = refreshData.SourceConnectionParameters.MongoDBConnectionParameters.Port.ToString();
                    // The SCRAM authentication flag is carried in IsIntegrated, which the MongoDB
                    // builder case reads back as IsScaramAuthEnabled.
                    ds.IsIntegrated = refreshData.SourceConnectionParameters.MongoDBConnectionParameters.IsScramAuthEnabled;
                    ds.Database = refreshData.SourceConnectionParameters.MongoDBConnectionParameters.Database;
                    ds.AuthenticationDatabase = refreshData.SourceConnectionParameters.MongoDBConnectionParameters.AuthenticationDatabase;
                    ds.Username = refreshData.SourceConnectionParameters.MongoDBConnectionParameters.Username;
                    ds.Password = refreshData.SourceConnectionParameters.MongoDBConnectionParameters.Password;
                    ds.SelectedTableSchema = refreshData.SourceConnectionParameters.MongoDBConnectionParameters?.SelectedTableSchema;
                }

                if (refreshData.SourceConnectionParameters.File != null)
                {
                    ds.FileName = refreshData.SourceConnectionParameters.File?.FileName;
                    ds.OriginalFileName = refreshData.SourceConnectionParameters.File?.OriginalFileName;
                    // Separator and file type are parsed by name through the Core.Helpers enums
                    // and cast to the DOM enums, relying on matching names and values.
                    ds.SeparatorType = (Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common.SeparatorType)Enum.Parse(typeof(Core.Helpers.SeparatorType), refreshData.SourceConnectionParameters.File?.SeparatorType.ToString(), true);
                    ds.FileType = (Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common.FileType)Enum.Parse(typeof(Core.Helpers.FileType), refreshData.SourceConnectionParameters.File?.FileType.ToString(), true);
                }

                // The builder describes the source; the target intermediate database is attached
                // below.
                ConnectionStringBuilder connectionStringBuilder = this.PortDataSourceToConnectionBuilder(ds, credentials);
                // The app setting decides the target engine: "postgresql" in any letter case
                // selects PostgreSQL, and any other value or a missing setting selects SQL Server.
                string dbType = ConfigurationManager.AppSettings["IntermediateDatabaseType"] ?? string.Empty;
                // Only builders that received connection parameters get a target; a provider the
                // builder does not handle leaves ConnectionParametersInfo unset and the target
                // untouched.
                if(connectionStringBuilder.ConnectionParametersInfo != null)
                {
                    if (dbType.ToLower() == "postgresql")
                    {
                        connectionStringBuilder.TargetConnectionType = Model.ConnectionType.PostgreSql;
                        // The target connection string comes from the data source's
                        // TempConnectionString after DES decryption; a bad value throws, which the
                        // outer catch logs and rethrows.
                        connectionStringBuilder.ConnectionParametersInfo.PostgreSqlConnectParameters = new PostgreSqlConnectParameters()
                        {
                            ConnectionStringBuilder = new NpgsqlConnectionStringBuilder(DecryptPublishedDataSouceConnectionString(refreshData.TempConnectionString))
                        };
                    }
                    else
                    {
                        connectionStringBuilder.TargetConnectionType = Model.ConnectionType.SqlServer;
                        connectionStringBuilder.ConnectionParametersInfo.SqlConnectionParameters = new Syncfusion.Dashboard.Web.Data.Handler.ConnectionParameters.SqlConnectionParameters()
                        {
                            ConnectionStringBuilder = new SqlConnectionStringBuilder(DecryptPublishedDataSouceConnectionString(refreshData.TempConnectionString))
                        };
                    }
                }

                List<TableSchemaInfo> tableSchema = new List<TableSchemaInfo>();

                {
                    // Tree view schemas list tables with their field captions; each becomes a
                    // TableSchemaInfo whose ParentSchemaName starts as the schema name stored with
                    // the data source.
                    if (refreshData.TreeViewSchemaInfo.Count > 0)
                    {
                        refreshData.TreeViewSchemaInfo.ForEach(table =>
                        {
                            List<TableSchemaInfo> columnFields = new List<TableSchemaInfo>();
                            table.Fields.ForEach(i => { columnFields.Add(new TableSchemaInfo { ColumnName = i.Caption }); });
                            tableSchema.Add(new TableSchemaInfo { ColumnName = table.Caption, ColumnSchemaInfoCollection = columnFields, ParentSchemaName = table.SchemaName });
                        }
                        );
                        // Each table is looked up on the intermediate database to settle its
                        // schema name before refresh; lookup errors are handled per table so one
                        // failing table does not stop the others.
                        tableSchema.ForEach((table) =>
                        {
                            if (dbType.ToLower() == "postgresql")
                            {
                                if(connectionStringBuilder?.ConnectionParametersInfo?.PostgreSqlConnectParameters!=null)
                                {
                                    using NpgsqlConnection npgsql = new NpgsqlConnection(connectionStringBuilder.ConnectionParametersInfo.PostgreSqlConnectParameters.ConnectionStringBuilder.ConnectionString);
                                    try
                                    {
                                        npgsql.Open();
                                        // The four restrictions of the "Tables" schema collection
                                        // are catalog, schema, table name and table type, so only
                                        // the table name is filtered here.
                                        string[] Restrictions = { null, null, table.ColumnName, null };
                                        DataTable dtable = npgsql.GetSchema("Tables", Restrictions);
                                        foreach (DataRow dr in dtable.Rows)
                                        {
                                            if (table.ParentSchemaName.Equals(dr["TABLE_SCHEMA"].ToString()))
                                            {
                                                table.ParentSchemaName = dr["TABLE_SCHEMA"].ToString();
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        new DashboardException(DashboardErrorCode.None, ex.ToString(), true, ex, MethodBase.GetCurrentMethod());
                                    }
                                }
                            }

                            else if(connectionStringBuilder?.ConnectionParametersInfo?.SqlConnectionParameters != null)
                            {
                                try
                                {
                                    using SqlConnection sqldb = new SqlConnection(connectionStringBuilder.ConnectionParametersInfo.SqlConnectionParameters.ConnectionStringBuilder.ConnectionString);
                                    sqldb.Open();
                                    String[] Restrictions = { null, null, table.ColumnName, null };
                                    var dtable = sqldb.GetSchema("Tables", Restrictions);
                                    foreach (DataRow dr in dtable.Rows)
                                    {
                                        // For SQL Server the stored name is the quoted
                                        // "[schema].[table]" form; a match is replaced by the bare
                                        // schema, e.g. "[dbo].[Orders]" with a row schema of "dbo"
                                        // becomes "dbo".
                                        if (table.ParentSchemaName.Equals(SqlQuoteName(dr["TABLE_SCHEMA"].ToString()) + "." + SqlQuoteName(table.ColumnName)))
                                        {
                                            table.ParentSchemaName = dr["TABLE_SCHEMA"].ToString();
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Lookup failures are only logged, so the table keeps its
                                    // original ParentSchemaName and is still refreshed.
                                    BaseLogHandler.LogError(ex.ToString(), true, ex, MethodBase.GetCurrentMethod());
                                }
                            }
                        });
                    }
                }

                // The flag is true only when the web parameters carry an OAuth connection and
                // either that connection is Google with the "analytics" service or the Salesforce
                // parameters use the Salesforce provider.
                bool enableOAuthAndSchemeChange = refreshData.SourceConnectionParameters.WebConnectParameters?.OAuthConnection != null && ((refreshData.SourceConnectionParameters.WebConnectParameters?.OAuthConnection?.Provider == Base.Serialization.OAuthProviderType.Google && refreshData.SourceConnectionParameters.WebConnectParameters?.OAuthConnection.Service == "analytics") || refreshData.SourceConnectionParameters.SalesForceConnectParameters?.OAuthConnection.Provider == Base.Serialization.OAuthProviderType.Salesforce);
                IntermediateDbDataMover dataMover = new IntermediateDbDataMover(connectionStringBuilder, GetGoogleAnalyticsV3Settings());
                // The refresh receives the tree view tables, the selected table schema from the
                // web or MongoDB section, and the flag above.
                dataMover.RefreshTables(tableSchema, ds.SelectedTableSchema, enableOAuthAndSchemeChange);
                return new DataServiceResponse { Status = true, Message = "Datasource has been refreshed successfully." };
            }
            catch (Exception e)
            {
                BaseLogHandler.LogError(e.ToString(), true, e, MethodBase.GetCurrentMethod());
                // Unlike the other public methods, a refresh failure is logged and rethrown, so
                // the caller must handle the exception.
                throw;
            }
        }

        /// <summary>
        /// Port Custom headers from XML to DOM
        /// </summary>
        /// <param name="pairs">The key value pairs to port</param>
        /// <returns>The ported key value pairs</returns>
        private List<KeyValuePair<string, string>> PortXMLKeyValuePairToDOM(List<Base.Serialization.KeyValuePair<string, string>> pairs)
        {
            // Null lists stay null instead of becoming empty, so the web parameters can tell "no
            // headers or parameters" apart from an empty list.
            if (pairs == null)
            {
                return null;
            }

            List<KeyValuePair<string, string>> keyValuePairs = new List<KeyValuePair<string, string>>();
            // Pairs are copied in order and duplicate keys are kept, which matters for repeated
            // query parameters or headers.
            pairs.ForEach((p) => { keyValuePairs.Add(new KeyValuePair<string, string>(p.Key, p.Value)); });

            return keyValuePairs;
        }

        /// <summary>
        /// create table in target server, loads table schema to db which takes input and result from client.
        /// </summary>
        /// <param name="jsonData">The serialized instance of the DataSource model from the json data</param>
        /// <returns>Created Table Names</returns>
        public DataServiceResponse CreateTableFromSchema(Dictionary<string, object> jsonData)
        {
            DataServiceResponse response = new DataServiceResponse();
            if (jsonData != null)
            {
                // All four entries are required; "oAuthInfo" is optional.
                if (!jsonData.ContainsKey("schemas") || !jsonData.ContainsKey("datasource") || !jsonData.ContainsKey("intermediateDb") || !jsonData.ContainsKey("intermediateDbTotalRows"))
                {
                    return new DataServiceResponse { Status = false, Message = "Input data is not correct/ missing request data" };
                }

                object schema = jsonData["schemas"];
                // Client-selected schemas arrive as JSON and are converted recursively into
                // TableSchemaInfo trees, keeping nested child columns.
                List<TableSchemaInfo> schemas = this.PortTableSchema(JsonConvert.DeserializeObject<List<SelectedTableSchema>>(schema.ToString()));
                DataSource source = JsonConvert.DeserializeObject<DataSource>(jsonData["datasource"].ToString());
                // The credential entry is cast with as, so a value that is not already an
                // OAuthUserCredential instance becomes null.
                ConnectionStringBuilder connection = this.PortDataSourceToConnectionBuilder(source, jsonData.ContainsKey("oAuthInfo") ? jsonData["oAuthInfo"] as OAuthUserCredential : null);
                string connectionString = string.Empty; 
                string dbType = ConfigurationManager.AppSettings["IntermediateDatabaseType"] ?? string.Empty;
                if (dbType.ToLower().Equals("postgresql"))
                {
                    // With PostgreSQL the portable database connection string is used and the
                    // "intermediateDb" entry is ignored.
                    connectionString = DashboardDesignerHelper.GetConnectionStringOfPortablePostgreSQLDatabase(null);
                }
                else
                {
                    /*For publishing the dashboard in the Enterprise server*/
                    connectionString = new TokenCryptography().Decrypt(jsonData["intermediateDb"].ToString(), EncryptionKeyLength.HashSize256);
                }
                // The source builder must already hold ConnectionParametersInfo, which only
                // handled providers set; the intermediate target is written into that same object.
                this.SetConnectionStringBuilderInfoForIntermediateDb(connection, connectionString, dbType.ToLower().Equals("postgresql") ? Model.ConnectionType.PostgreSql : Model.ConnectionType.SqlServer);

                connection.UniqueId = this.clientId;
                // Convert.ToInt32 throws for a non-numeric row limit, and with no try block here
                // the exception reaches the caller.
                connection.TenantDbRowLimit = Convert.ToInt32(jsonData["intermediateDbTotalRows"]);
                /*Table will be created in the Portable client.*/
                CreateTableOperationResult createTableOperationResult = this.CreateTable(connection, schemas, source);
                response.Status = createTableOperationResult.Result;
                response.Message = createTableOperationResult.ErrorMessage;
                response.Data = createTableOperationResult.CreatedTableNames;
            }

            // A null input returns a response with every property at its default.
            return response;
        }

        /// <summary>
        /// Attaches the intermediate target to a source builder; a null builder or empty connection
        /// string throws ArgumentException, and connection types other than SQL Server and
        /// PostgreSQL leave the builder unchanged.
        /// </summary>
        private void SetConnectionStringBuilderInfoForIntermediateDb(ConnectionStringBuilder connection, string connectionString, ConnectionType targetConnectionType)
        {
            if (connection == null || string.IsNullOrEmpty(connectionString))
            {
                throw new ArgumentException();
            }

            switch (targetConnectionType)
            {
                case ConnectionType.SqlServer:
                    connection.TargetConnectionType = ConnectionType.SqlServer;
                    // The target parameters are written into the existing
                    // ConnectionParametersInfo, so that object must not be null.
                    connection.ConnectionParametersInfo.SqlConnectionParameters = new Syncfusion.Dashboard.Web.Data.Handler.ConnectionParameters.SqlConnectionParameters()
                    {
                        ConnectionStringBuilder = new SqlConnectionStringBuilder(connectionString)
                    };
                    break;
                case ConnectionType.PostgreSql:
                    connection.TargetConnectionType = ConnectionType.PostgreSql;
                    connection.ConnectionParametersInfo.PostgreSqlConnectParameters = new PostgreSqlConnectParameters()
                    {
                        ConnectionStringBuilder = new NpgsqlConnectionStringBuilder(connectionString)
                    };
                    break;
            }
        }

        /// <summary>
        /// Push data to target server on submit 
        /// </summary>
        /// <param name="jsonData">The data source, schemas and intermediate database information</param>
        /// <returns>Created Table Names</returns>
        public DataServiceResponse PushDataToDB(Dictionary<string, object> jsonData)
        {
            DataServiceResponse response = new DataServiceResponse();
            if (jsonData != null)
            {
                // The same four entries are required as for CreateTableFromSchema, but the schemas
                // entry is not read; the schema is taken from the source itself.
                if (!jsonData.ContainsKey("schemas") || !jsonData.ContainsKey("datasource") || !jsonData.ContainsKey("intermediateDb") || !jsonData.ContainsKey("intermediateDbTotalRows"))
                {
                    return new DataServiceResponse {Status =false,Message = "Input data is not correct/ missing request data" };
                }

                DataSource source = JsonConvert.DeserializeObject<DataSource>(jsonData["datasource"].ToString());
                // Unlike CreateTableFromSchema, the credential entry is parsed from JSON text, so
                // a JSON object is accepted.
                OAuthUserCredential credentials = jsonData.ContainsKey("oAuthInfo") && jsonData["oAuthInfo"] != null ? JsonConvert.DeserializeObject<OAuthUserCredential>(jsonData["oAuthInfo"].ToString()) : null;
                // Reading the schema first confirms the source is reachable and provides the
                // tables to create; exceptions here happen outside the try below and reach the
                // caller.
                PopulateSchemaOperationResult populateSchemaOperationResult = this.GetSchema(source, credentials);
                if (populateSchemaOperationResult.Result)
                {
                    try
                    {

                        // A fresh builder is made because the one GetSchema built internally is
                        // not returned.
                        ConnectionStringBuilder connection = this.PortDataSourceToConnectionBuilder(source, credentials);
                        string dbType = ConfigurationManager.AppSettings["IntermediateDatabaseType"] ?? string.Empty;
                        string connectionString = string.Empty;
                        if (dbType.ToLower().Equals("postgresql"))
                        {
                            connectionString = DashboardDesignerHelper.GetConnectionStringOfPortablePostgreSQLDatabase(null);
                            connection.TenantDbRowLimit = Convert.ToInt32(jsonData["intermediateDbTotalRows"]);
                        }
                        else
                        {
                            /*For Publishing the dashboard.*/
                            connectionString = new TokenCryptography().Decrypt(jsonData["intermediateDb"].ToString(), EncryptionKeyLength.HashSize256);
                            connection.TenantDbRowLimit = Convert.ToInt32(jsonData["intermediateDbTotalRows"]);

                        }
                        connection.UniqueId = this.clientId;
                        // The PostgreSQL check is repeated to choose the same target engine as the
                        // connection string picked above.
                        this.SetConnectionStringBuilderInfoForIntermediateDb(connection, connectionString, dbType.ToLower().Equals("postgresql") ? Model.ConnectionType.PostgreSql : Model.ConnectionType.SqlServer);
                        CreateTableOperationResult createTableOperationResult = this.CreateTable(connection, populateSchemaOperationResult.TableSchemaInfo, source);
                        response.Status = createTableOperationResult.Result;
                        response.Message = createTableOperationResult.ErrorMessage;
                        // Data always reports Status true and holds the created table names under
                        // Message, independent of the outer Status.
                        response.Data = new { Status = true, Message = createTableOperationResult.CreatedTableNames };

                    }
                    catch (Exception ex)
                    {
                        BaseLogHandler.LogError(ex.ToString(), true, ex, MethodBase.GetCurrentMethod());
                        response.Status = false;
                        response.Message = ex.Message;
                    }
                }
                else
                {
                    response.Status = false;
                    response.Message = populateSchemaOperationResult.ErrorMessage;
                }
            }

            return response;
        }

        /// <summary>
        /// Creates table in the target server 
        /// </summary>
        /// <param name="connection">The connestion builder reference which stores the target server connection details</param>
        /// <param name="tableSchemas">The schema details to create the database</param>
        /// <param name="dataSource">The data source reference for which the table needs to be created.</param>
        /// <returns>Creates and inserts the data in target source database</returns>
        private CreateTableOperationResult CreateTable(ConnectionStringBuilder connection, List<TableSchemaInfo> tableSchemas, DataSource dataSource)
        {
            // The mover's ParentSchemaName is set to the data source Id before
            // CreateAndInsertDataInTargetServer runs, so created tables are tied to that data
            // source.
            return new IntermediateDbDataMover(connection, GetGoogleAnalyticsV3Settings())
            {
                ParentSchemaName = dataSource.Id
            }.CreateAndInsertDataInTargetServer(tableSchemas);
        }

        /// <summary>
        /// Creates connection string builder instances for the provided dbType(Source type server)
        /// </summary>
        /// <param name="dataSource">THe instance of the Datasource model</param>
        /// <param name="credentials">The oAuth 2.0 credentials</param>
        /// <returns>Returns connection string builder for the data source provided</returns>
        internal ConnectionStringBuilder PortDataSourceToConnectionBuilder(DataSource dataSource, OAuthUserCredential credentials = null)
        {
            if (dataSource != null)
            {
                ConnectionStringBuilder connection = new ConnectionStringBuilder();

                // The provider name is matched in lower case; a null Provider throws, and an
                // unlisted provider returns a builder with no source type or parameters set.
                switch (dataSource.Provider.ToLower())
                {
                    case "web":
                        connection.SourceConnectionType = Model.ConnectionType.Web;
                        connection.ConnectionParametersInfo = new ConnectionParametersInfo
                        {
                            WebConnectionParameters = new WebConnectionParameters
                            {
                                AuthenticationType = (AuthenticationType)Enum.Parse(typeof(AuthenticationType), Convert.ToString(dataSource.SecurityType), true),
                                Url = dataSource.WebUrl,
                                MethodType = (MethodType)Enum.Parse(typeof(MethodType), dataSource.MethodType.ToString(), true),
                                Parameters = dataSource.Parameters,
                                Password = dataSource.Password,
                                UserName = dataSource.Username,
                                SeparatorType = (Syncfusion.Dashboard.Web.Data.Handler.DataProviders.SeparatorType)Enum.Parse(typeof(Syncfusion.Dashboard.Web.Data.Handler.DataProviders.SeparatorType), dataSource.SeparatorType.ToString(), true),
                                IsCSVFirstRowHeader = dataSource.IsCSVFirstRowHeader,
                                RefreshInterval = (RefreshInterval)Enum.Parse(typeof(RefreshInterval), dataSource.RefreshInterval, true),
                                DataFormat = (DataFormat)Enum.Parse(typeof(DataFormat), dataSource.DataFormat.ToString(), true),
                                Headers = dataSource.Headers,
                                BodyType = (Model.WebRequestBodyType)Enum.Parse(typeof(Model.WebRequestBodyType), dataSource.BodyType.ToString(), true),
                                RawData = dataSource.RawData,
                                JsonHandlerConnectionType = DBServiceHelper.GetJsonHandlerConnectionType(dataSource.OAuthConnection),
                                Pages = dataSource.Pages,
                                ProviderType = dataSource.ProviderType,
                                MaxRecordLimit = dataSource.Rows,
                                IsJQL = dataSource.IsJQL,
                                JQLQuery = dataSource.JQLQuery,
                                IsCustomField = dataSource.IsCustomField,
                                CustomField = dataSource.CustomField,
                                FileName = dataSource.FileName

                            }
                        };
                        break;

                    case "file":
                        string fileExtn = dataSource.FileType.ToString();
                        // The file type name doubles as a ConnectionType name, so every file type
                        // must also exist as a ConnectionType member or this parse throws.
                        connection.SourceConnectionType = (Model.ConnectionType)Enum.Parse(typeof(Model.ConnectionType), fileExtn, true);
                        if (fileExtn.ToLower() == "excel")
                        {
                            connection.ConnectionParametersInfo = new ConnectionParametersInfo
                            {
                                ExcelConnectionParameters = new Syncfusion.Dashboard.Web.Data.Handler.ConnectionParameters.ExcelConnectionParameters
                                {
                                    FilePath = this.CombineCachedFilePath(dataSource.FileName)
                                }
                            };
                        }
                        else if (fileExtn.ToLower() == "csv")
                        {
                            connection.ConnectionParametersInfo = new ConnectionParametersInfo
                            {
                                CsvConnectionParameters = new Syncfusion.Dashboard.Web.Data.Handler.ConnectionParameters.CsvConnectionParameters
                                {
                                    FilePath = this.CombineCachedFilePath(dataSource.FileName),
                                    SeparatorType = (Syncfusion.Dashboard.Web.Data.Handler.DataProviders.SeparatorType)Enum.Parse(typeof(Syncfusion.Dashboard.Web.Data.Handler.DataProviders.SeparatorType), dataSource.SeparatorType.ToString(), true),
                                    FileName = dataSource.OriginalFileName
                                }
                            };
                        }
                        else if (fileExtn.ToLower() == "json")
                        {
                            connection.ConnectionParametersInfo = new ConnectionParametersInfo
                            {
                                JsonConnectionParameters = new Syncfusion.Dashboard.Web.Data.Handler.ConnectionParameters.JsonConnectionParameters
                                {
                                    FilePath = this.CombineCachedFilePath(dataSource.FileName)
                                }
                            };
                        }

                        break;

                    case "salesforce":
                        connection.SourceConnectionType = Model.ConnectionType.SalesForce;
                        connection.ConnectionParametersInfo = new ConnectionParametersInfo
                        {
                            SalesForceConnectionParameters = new Syncfusion.Dashboard.Web.Data.Handler.ConnectionParameters.SalesForceConnectionParameters
                            {
                                Query = dataSource.SalesForceConnection.SoqlQuery,
                                ObjectName = dataSource.SalesForceConnection?.Object?.ObjectName,
                                OAuthUserCredential = credentials,
                                SalesForceConnection = dataSource.SalesForceConnection,
                                RefreshInterval = (RefreshInterval)Enum.Parse(typeof(RefreshInterval), dataSource.SalesForceConnection.RefreshInterval, true),
                                WebConnectionParameters = new WebConnectionParameters
                                {
                                    MethodType = (MethodType)Enum.Parse(typeof(MethodType), dataSource.MethodType.ToString(), true),
                                    DataFormat = (DataFormat)Enum.Parse(typeof(DataFormat), dataSource.DataFormat.ToString(), true),
                                    Url = dataSource.SalesForceConnection?.WebUrl ?? null,
                                    ProviderType = dataSource.ProviderType,
                                    FileName = dataSource.FileName,
                                    Headers = new List<KeyValuePair<string, string>>() { new KeyValuePair<string, string>("Authorization", "Bearer " + credentials.AccessToken) }
                                }
                            }
                        };
                        break;

                    case "mongodb":
                        connection.SourceConnectionType = Model.ConnectionType.Mongo;
                        connection.ConnectionParametersInfo = new ConnectionParametersInfo
                        {
                            MongoDBConnectionParameters = new MongoDBConnectionParameters
                            {
                                ServerName = dataSource.ServerName,
                                Port = int.Parse(dataSource.Port),
                                AuthenticationDatabase = dataSource.AuthenticationDatabase,
                                Database = dataSource.Database,
                                IsScaramAuthEnabled = dataSource.IsIntegrated,
                                Password = dataSource.Password,
                                Username = dataSource.Username,
                            }
                        };
                        break;
                }

                return connection;
            }

            return null;
        }

        /// <summary>
        /// Port SchemaList to Client comptable schema
        /// </summary>
        /// <param name="list">The TableSchemaInfo collection to port</param>
        /// <param name="parentId">THe parent table name</param>
        /// <returns>ported Table as client comptable list.</returns>
        private List<object> GetTableSchamas(List<TableSchemaInfo> list, string parentId)
        {
            // An empty list returns null rather than an empty list, so callers and the recursion
            // below must allow for null.
            if (list.Count > 0)
            {
                List<object> schemas = new List<object>();

                list.ForEach((item) =>
                {
                    // Ids strip characters other than letters, digits and underscore, join parent
                    // and child with "_", lower-case, and trim leading underscores, e.g. parent ""
                    // and column "Order Details" give "orderdetails", and its child "Unit Price"
                    // gives "orderdetails_unitprice".
                    string id = string.Format("{0}_{1}", Regex.Replace(parentId, @"[^0-9a-zA-Z_]+", ""), Regex.Replace(item.ColumnName, @"[^0-9a-zA-Z_]+", "")).ToLowerInvariant().TrimStart('_');
                    // Child names show their parent id, e.g. "Unit Price (orderdetails)", while
                    // top-level names appear as they are.
                    string displayName = string.IsNullOrEmpty(parentId) ? item.ColumnName : item.ColumnName + " (" + parentId + ")";
                    // classInfo marks anonymous schemas with the hidden tree node class so the
                    // client can hide them, and refId links each node to its parent's cleaned id.
                    schemas.Add(new { id, name = item.ColumnName, displayName, text = displayName, refId = Regex.Replace(parentId, @"[^0-9a-zA-Z_]+", "").ToLowerInvariant(), dataType = item.DataType, finiteArraySchemaType = item.FiniteArraySchemaType, hasChild = item.HasChild, innerArrayCount = item.InnerArrayCount, isAnonymousSchema = item.IsAnonymousSchema, parentSchemaName = item.ParentSchemaName, schemaType = item.SchemaType, valueType = item.ValueType, isAnonymousSchema1 = item.IsAnonymousSchema, classInfo = item.IsAnonymousSchema ? new { classList = "e-designer-schema-tree-node-hidden", id = displayName } : new { classList = "e-designer-schema-tree-node-visible", id = displayName }, schemaTemplate = "ellipsisWithTooltip" });

                    // Recursion uses this node's id as the parent, so the result is a flat list in
                    // depth-first order with each node followed by its descendants.
                    List<object> items = this.GetTableSchamas(item.ColumnSchemaInfoCollection, id);
                    // The count check prevents adding the null that an empty child list returns.
                    if (item.ColumnSchemaInfoCollection.Count > 0)
                    {
                        schemas.AddRange(items);
                    }
                }
                );
                return schemas;
            }

            return null;
        }

        /// <summary>
        /// To Decrypt the connection string used in desktop
        /// </summary>
        /// <param name="encryptedString">The encrypted connection string</param>
        /// <returns>The decrypted connection string</returns>
        string DecryptPublishedDataSouceConnectionString(string encryptedString)
        {
            DESCryptoServiceProvider descsp = new DESCryptoServiceProvider();

            // The input must be valid base64, or FromBase64String throws FormatException before
            // any decryption.
            using (MemoryStream memStream = new MemoryStream(System.Convert.FromBase64String(encryptedString)))
            {
                // A DES decryptor built from fixed ASCII key and IV bytes is streamed over the
                // decoded bytes, and the whole decrypted text is read back as the connection
                // string.
                CryptoStream crptStream = new CryptoStream(memStream, descsp.CreateDecryptor(Encoding.ASCII.GetBytes("64BitKey"), Encoding.ASCII.GetBytes("InitVector")), CryptoStreamMode.Read);

                StreamReader stmrdr = new StreamReader(crptStream);

                string decrypted = stmrdr.ReadToEnd();

                return decrypted;
            }
        }

        /// <summary>
        ///  Copies the schema collection to a new instance
        /// </summary>
        /// <param name="schemas">The schemas that has to be copied.</param>
        /// <returns>List of table schemas in the target client</returns>
        internal List<TableSchemaInfo> PortTableSchema(List<SelectedTableSchema> schemas)
        {
            // A null input yields an empty list, unlike GetTableSchamas, which returns null for
            // empty input.
            List<TableSchemaInfo> tableSchemas = new List<TableSchemaInfo>();
            if (schemas != null)
            {
                schemas.ForEach((item) =>
                {
                    // Each selected schema is copied with its child Items converted by the same
                    // method, so the whole nested tree is carried across.
                    tableSchemas.Add(new TableSchemaInfo { ColumnName = item.Name, DataType = item.DataType, FiniteArraySchemaType = item.FiniteArraySchemaType, InnerArrayCount = item.InnerArrayCount, IsAnonymousSchema = item.IsAnonymousSchema, ParentSchemaName = item.ParentSchemaName, SchemaType = item.SchemaType, ValueType = item.ValueType, HasChild = item.HasChild, ColumnSchemaInfoCollection = this.PortTableSchema(item.Items) });
                }
                );
            }

            return tableSchemas;
        }

        /// <summary>
        /// Combines the file name with the cached files folder of the client and ensures the result stays inside that folder.
        /// </summary>
        /// <param name="fileName">The stored file name</param>
        /// <returns>The file path inside the cached files folder</returns>
        private string CombineCachedFilePath(string fileName)
        {
            // The base folder is the client's cached "files" folder, the same place SaveFile
            // writes uploads.
            string baseFolder = FilePathHelper.GetCachedFilePath(this.clientId, "files");
            string filePath = Path.Combine(baseFolder, fileName);
            string fullBase = string.IsNullOrEmpty(baseFolder) ? Environment.CurrentDirectory : Path.GetFullPath(baseFolder);
            // The trailing separator keeps a sibling folder that shares the prefix, such as
            // "files2", from passing the check below.
            if (!fullBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                fullBase += Path.DirectorySeparatorChar;
            }

            // GetFullPath resolves ".." parts, so a name such as "..\other\data.csv" resolves
            // outside the base folder; an empty base folder is resolved against the current
            // directory.
            string fullPath = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? Path.Combine(fullBase, fileName) : filePath);
            // The comparison ignores case, matching case-insensitive file systems; a path outside
            // the base folder throws ArgumentException before any file is opened.
            if (!fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Invalid file name.", nameof(fileName));
            }

            // The combined path is returned unresolved; when the base folder is empty it is just
            // the file name, relative to the current directory.
            return filePath;
        }

        private string SqlQuoteName(string name)
        {

            // The bracketed form matches how SQL Server table names are stored in
            // ParentSchemaName, which RefreshDataSource compares against.
            return "[" + name + "]";
        }

        /// <summary>
        /// Serialize Google Analytics V3 Setting- List of GA Column that need to be ported as String Type instead of int or decimal.
        /// </summary>
        /// <returns>List of GA Column</returns>
        internal Collection<GaColumn> GetGoogleAnalyticsV3Settings()
        {
            // A preset collection on the field is returned directly; otherwise the settings file
            // is read.
            if (GaColumnCollection != null && GaColumnCollection.GaColumns != null)
            {
                return GaColumnCollection.GaColumns;
            }
            else
            {
                // Under a web request the App_Data folder is found through MapPath, and outside
                // one it is taken from the application base directory.
                string filePathGoogleAnalyticsV3Settings= Path.Combine(HttpContext.Current != null ? HttpContext.Current.Server.MapPath("~/App_Data") : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data"), "GASettingsV3.xml");
                if (File.Exists(filePathGoogleAnalyticsV3Settings))
                {
                    try
                    {
                        XmlSerializer deserializer = new XmlSerializer(typeof(GaColumnCollection));
                        using (StreamReader reader = new StreamReader(filePathGoogleAnalyticsV3Settings))
                        {
                            // The deserialized collection is returned without being stored in the
                            // field, so each call without a preset field reads the file again.
                            GaColumnCollection gaColumnCollection = (GaColumnCollection)deserializer.Deserialize(reader);
                            if (gaColumnCollection != null)
                            {
                                return gaColumnCollection.GaColumns;
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        // A malformed settings file is logged and the method falls through to
                        // return null instead of failing the caller.
                        BaseLogHandler.LogError(err.ToString(), true, err, MethodBase.GetCurrentMethod());

                    }
                }
               
                // A missing file or failed read returns null, which is passed as is to
                // IntermediateDbDataMover.
                return null;
            }
        }
        #endregion
    }
}

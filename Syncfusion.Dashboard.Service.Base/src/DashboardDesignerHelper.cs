/*
 * Runs server-side designer operations for one dashboard session, bound to a token whose cached
 * user data may be present. It fetches SharePoint site and Salesforce report listings through
 * OAuth tokens that are found with the decrypted intermediate-database connection string. It also
 * turns a template dashboard into a live one. For each template data source it applies the
 * caller's credentials and gives the data source a fresh id, then rewires tables, widgets and
 * filters to that id. It then validates the schema, creates the remote tables, saves the source
 * connection, and publishes before the dashboard itself is saved. Most steps work on
 * `DashboardObject`, so it must be loaded before those steps run.
 */
#region Using namespaces

using Newtonsoft.Json;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Designer.Logger;
using Syncfusion.Dashboard.Json.Base.Google_Analytics;
using Syncfusion.Dashboard.Service.Base.Cache;
using Syncfusion.Dashboard.Service.Base.CoreHelpers;
using Syncfusion.Dashboard.Service.Base.Implementation;
using Syncfusion.Dashboard.Service.Base.Implementation.DataService;
using Syncfusion.Dashboard.Service.Base.Implementation.Model;
using Syncfusion.Dashboard.Web.Data.Handler;
using Syncfusion.Dashboard.Web.Data.Handler.ConnectionParameters;
using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model;
using Syncfusion.Dashboard.Web.Data.Handler.Model;
using Syncfusion.Dashboard.Web.OAuth;
using Syncfusion.Dashboard.Web.OAuth.Model;
using Syncfusion.Dashboard.Web.Serialization;
using Syncfusion.Dashboard.Web.Serialization.Model;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Data;
using Syncfusion.Dashboard.Web.Serialization.Utility;
using Syncfusion.Server.Base.Encryption;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using SelectedTableSchema = Syncfusion.Dashboard.Web.Data.Handler.SelectedTableSchema;
using DataSource = Syncfusion.Dashboard.Web.Serialization.Model.DataSources.DataSource;
using System.Diagnostics;
#endregion
namespace Syncfusion.Dashboard.Service.Base
{
    /// <summary>
    /// DashboardDesignerHelper
    ///     Dashboard Designer Server Operations
    /// </summary>
    public partial class DashboardDesignerHelper  
    {
        /// <summary>
        /// Static, so every helper instance in the process shares one controller reference.
        /// </summary>
        internal static IDashboardDesignerController designerInstance = null;
        #region Private declarations
        /// <summary>
        /// Contains the token information
        /// </summary>
        private string _token = string.Empty;

        /// <summary>
        /// Contains the base url
        /// </summary>
        private string _baseUrl = string.Empty;

        /// <summary>
        /// Contains client id
        /// </summary>
        private string _clientId;

        /// <summary>
        /// Contains JSON Serializer
        /// </summary>
        private JavaScriptSerializer _serializer = new JavaScriptSerializer() { MaxJsonLength = Int32.MaxValue }; 

        /// <summary>
        /// Contains DBRD JSON Serializer
        /// </summary>
        private JavaScriptSerializer _dbrdTypeSerializer = new JavaScriptSerializer(new DBRDTypeResolver()) { MaxJsonLength = Int32.MaxValue };

        ApiResponse _intermediateDbInfo = null;

        public SampleDataSource sampleDataSource = null;
        #endregion

        #region Properties        

        /// <summary>
        /// CacheModel
        /// </summary>
        public CacheModel UserData { get; private set; }

        public static string SaveReportName
        {
            get
            {
                // Builds a per-process cache path from the application base directory. For process
                // id 1234 this is `<base>\DesignTimeCache\1234\dashboard.json`; `ChangeExtension`
                // adds ".json" because "dashboard" has no extension.
                return Path.ChangeExtension(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,"DesignTimeCache", Process.GetCurrentProcess().Id.ToString(), "dashboard"), "json");
            }
        }

        /// <summary>
        /// CacheManager
        /// </summary>
        internal Cache.CacheManager CacheManager { get; private set; }

        /// <summary>
        /// DashboardObject
        /// </summary>
        public DashboardContainer DashboardObject { get; set; }

        /// <summary>
        /// ClientId
        /// </summary>
        public string ClientId
        {
            // Session key passed to `LoadDashboard`, `AutoSaveReport` and the save and publish
            // calls, so it must be set before the template flow runs.
            get { return _clientId; }
            set { _clientId = value; }
        }
        #endregion

        #region Constructor       
        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardDesignerHelper"/> class.
        /// </summary>
        public DashboardDesignerHelper()
        {
            // The token comes from the request header; when it is empty or not cached, `UserData`
            // stays null and later calls fall back to the user id "-1".
            _token = GetAuthTokenFromHeader();
            CacheManager = new CacheManager();
            if (!string.IsNullOrEmpty(_token) && CacheManager.IsInCache(_token))
            {
                UserData = CacheManager.GetFromCache(_token) as CacheModel;                
            }
        }

        /// <summary>
        /// Serializes the current `DashboardObject` through the core repository and writes it as
        /// "dashboard.json" under the given id, so `DashboardObject` must already be loaded;
        /// `isTemp` is passed straight to the file writer.
        /// </summary>
        public void AutoSaveReport(string id,bool isTemp = false)
        {        
            FilePathHelper.WriteTextFile(CoreConfiguration.Instance.CoreRepository.Save(DashboardObject), GetAzureBlobSettings(_token), id, Path.ChangeExtension("dashboard", "json"), UserData?.UserId, null, isTemp);            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardDesignerHelper"/> class.
        /// </summary>
        /// <param name="token">The token.</param>
        public DashboardDesignerHelper(string token)
        {
            // Same as the header-based constructor, but the caller supplies the token, so this one
            // can be used when no header is available.
            _token = token;
            CacheManager = new Cache.CacheManager();
            if (!string.IsNullOrEmpty(_token) && CacheManager.IsInCache(_token))
            {
                UserData = CacheManager.GetFromCache(_token) as CacheModel;
            }
        }
        #endregion

        #region Private methods        
        /// <summary>
        /// Changes the widget id.
        /// </summary>
        /// <param name="widgetsInfo">The widgets information.</param>
        /// <param name="oldDsId">The old ds identifier.</param>
        /// <param name="newDsId">The new ds identifier.</param>
        /// <returns></returns>
        private List<object> UpdateWidgetId(List<object> widgetsInfo, string oldDsId, string newDsId, string newDsName)
        {
            // Mutates the matching widgets in place and returns the same list. Every entry is cast
            // to `WidgetProperties`, so a list holding any other type throws an
            // `InvalidCastException`.
            var currentWidgets = widgetsInfo.FindAll(widget => ((WidgetProperties)widget).Data.Id == oldDsId).ToList();
            if (currentWidgets != null)
            {
                currentWidgets.ForEach(widget => ((WidgetProperties)widget).Data.Id = newDsId);
                currentWidgets.ForEach(widget => ((WidgetProperties)widget).Data.DataSetName = newDsName);
            }
            return widgetsInfo;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Get Sites Information
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Exception">Intermediate DB connection information is empty</exception>
        public ApiResponse GetSitesList(DriveFileRequest request)
        {
            try
            {
                // The intermediate-database settings must be present, because their decrypted
                // connection string is needed to look up the stored OAuth token. The exception
                // thrown here is caught below, so callers receive `Status = false` instead of an
                // exception.
                ApiResponse intermediateDbInfo = GetIntermediateDBConnectionData();
                if (!intermediateDbInfo.Status || !intermediateDbInfo.ApiStatus || intermediateDbInfo.Data == null)
                {
                    throw new Exception("Intermediate DB connection information is empty");
                }

                // The stored intermediate connection string is decrypted and
                // passed along to look up the user's SharePoint OAuth token.
                var oAuthUserData = GetOAuthUserDataForProvider(OAuthProviderType.SharePoint.ToString(), UserData?.UserId ?? "-1", "sharepoint", request.ServiceId, new TokenCryptography().Decrypt((intermediateDbInfo.Data as ApiIntermediateDBSettings).ConnectionString, EncryptionKeyLength.HashSize256));
                // Searches all sites visible to the user; the body is returned unparsed as the raw
                // JSON string.
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create("https://graph.microsoft.com/v1.0/sites?search=*");
                //Add Authorization Header with AccessToken.
                httpWebRequest.Headers.Add("Authorization", "Bearer " + oAuthUserData.AccessToken);
                // `GetResponse` throws a `WebException` for error status codes, which the catch
                // block turns into a failed response.
                HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                // The response is read as UTF-8, so non-ASCII characters in site names survive the
                // read.
                Encoding encoding = Encoding.UTF8;
                using (System.IO.StreamReader streamReader = new System.IO.StreamReader(httpWebResponse.GetResponseStream(), encoding))
                {
                    var sitesInformation = streamReader.ReadToEnd();
                    return new ApiResponse
                    {
                        Status = true,
                        Data = sitesInformation
                    };
                }
            }
            catch (Exception ex)
            {
                // When the server sent an error body, that body replaces the exception message, so
                // the caller sees the service's own error text.
                var error = ex.Message;
                if (ex is WebException exp && exp.Response != null)
                {
                    error = new StreamReader(exp.Response.GetResponseStream()).ReadToEnd();
                }
                BaseLogHandler.LogError(error, true, ex, MethodInfo.GetCurrentMethod());
                return new ApiResponse { Status = false, Message = error };
            }
        }

        /// <summary>
        /// Gets the reports list.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="System.Exception">Intermediate DB connection information is empty</exception>
        public ApiResponse GetReportsList(string serviceId)
        {
            try
            {                
                // Follows the same pattern as `GetSitesList`: it needs intermediate-database
                // settings, then looks up a Salesforce OAuth token for this service id.
                ApiResponse intermediateDbInfo = GetIntermediateDBConnectionData();
                if (!intermediateDbInfo.Status || !intermediateDbInfo.ApiStatus || intermediateDbInfo.Data == null)
                {
                    throw new Exception("Intermediate DB connection information is empty");
                }
                var oAuthUserData = GetOAuthUserDataForProvider(OAuthProviderType.Salesforce.ToString(), UserData?.UserId ?? "-1", "salesforce", serviceId, new TokenCryptography().Decrypt((intermediateDbInfo.Data as ApiIntermediateDBSettings).ConnectionString, EncryptionKeyLength.HashSize256));
                
                // The instance URL stored with the OAuth credential forms the host, so each org is
                // queried at its own address.
                var request = (HttpWebRequest)WebRequest.Create($"{oAuthUserData.InstanceUrl}/services/data/v43.0/analytics/reports/");
                //Add Authorization Header with AccessToken.
                request.Headers.Add("Authorization", "Bearer " + oAuthUserData.AccessToken);
                HttpWebResponse httpWebResponse = (HttpWebResponse)request.GetResponse();
                Encoding encoding = Encoding.UTF8;

                using (System.IO.StreamReader streamReader = new System.IO.StreamReader(httpWebResponse.GetResponseStream(), encoding))
                {
                    // Returns both the raw report JSON and the instance URL, so the caller can
                    // build further requests against the same org.
                    dynamic data = new {reportData = streamReader.ReadToEnd(), instanceUrl = oAuthUserData.InstanceUrl } ;
                    return new ApiResponse
                    {
                        Status = true,
                        Data = data
                    };
                }
            }
            catch (Exception ex)
            {
                var error = ex.Message;
                if (ex is WebException exp && exp.Response != null)
                {
                    error = new StreamReader(exp.Response.GetResponseStream()).ReadToEnd();
                }                
                BaseLogHandler.LogError(error, true, ex, MethodInfo.GetCurrentMethod());
                return new ApiResponse { Status = false, Message= error };
            }
        }

        /// <summary>
        /// Updates the dashboard information.
        /// </summary>
        /// <param name="dashboardInfo">The dashboard information.</param>
        /// <param name="oldDsId">The old ds identifier.</param>
        /// <param name="newDsId">The new ds identifier.</param>
        /// <returns></returns>
        private DashboardInfo UpdateDashhboardInfo(DashboardInfo dashboardInfo, string oldDsId, string newDsId, string newDsName)
        {
            // Only the first data set with the old id is renamed. The widget and filter rewiring
            // below still runs when no data set matches.
            var dataSet = dashboardInfo.DataSets.FirstOrDefault(dataSet => dataSet.Id == oldDsId);
            if (dataSet != null)
            {
                dataSet.Id = newDsId;
                dataSet.Name = newDsName;
            }    

            dashboardInfo.Widgets = UpdateWidgetId(dashboardInfo.Widgets, oldDsId, newDsId, newDsName);
            // The name must be updated before the id on the next line, because both lines test
            // `TargetDataSource == oldDsId`. Once the ids are replaced, no filter case would match
            // for the name update.
            dashboardInfo?.MasterFilterInfo?.MasterSlaveFilterActions?.ForEach(filter => filter.FilterActions.ForEach(i => i.FilterCases.ForEach(j => j.TargetDataSourceName = j.TargetDataSource == oldDsId ? newDsName : j.TargetDataSourceName)));
            dashboardInfo?.MasterFilterInfo?.MasterSlaveFilterActions?.ForEach(filter => filter.FilterActions.ForEach(i => i.FilterCases.ForEach(j => j.TargetDataSource = j.TargetDataSource == oldDsId ? newDsId : j.TargetDataSource)));
            return dashboardInfo;
        }

        /// <summary>
        /// Updates the information of the template dashboard.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="model">The connection model.</param>
        /// <returns></returns>
        public ApiResponse UpdateTemplateDashboardInfo(TemplateRequest request,ConnectionModel model)
        {
            // Opens the template either by id and version or from uploaded bytes. If that fails,
            // the method returns `ApiStatus = true` and `Status = false` with the open error, and
            // nothing else runs.
            OpenDashboardResponse templateDashboardInfo = GetTemplteDashboardInfo(request);
            if (templateDashboardInfo.Status)
            {
                // There is no try block here, so this and every later exception reaches the
                // caller. Data sources handled in earlier loop passes keep their new ids, tables
                // and publish state.
                ApiResponse intermediateDbInfo = GetIntermediateDBConnectionData();
                if (!intermediateDbInfo.Status || !intermediateDbInfo.ApiStatus || intermediateDbInfo.Data == null)
                {
                    throw new Exception("Intermediate DB connection information is empty");
                }

                TokenCryptography cryptography = new TokenCryptography();
                // The decrypted intermediate connection string is used later as a SQL Server
                // connection to record publish status.
                string oldIntermediateConnectionString = cryptography.Decrypt((intermediateDbInfo.Data as ApiIntermediateDBSettings).ConnectionString, EncryptionKeyLength.HashSize256);
                var dashboardInfoEntity = (DashboardInfo)templateDashboardInfo.Data;
                // Fills `DashboardObject` for this session, which the loop below changes in place.
                LoadDashboard(ClientId);
                // Null name or description in the request keeps the template's values, and the new
                // name also prefixes every data source name.
                DashboardObject.Name = request.Name ?? DashboardObject.Name;
                DashboardObject.Description = request.Description ?? DashboardObject.Description;
                foreach (var datasource in dashboardInfoEntity.DataSources)
                {
                    UpdateDataSourceConnectionDetails(model, datasource);
                    var oldDsId = datasource.Id;                    
                    // For example, dashboard "Sales" and template source "Orders" give "Sales -
                    // Orders".
                    var dbrdDsName = $"{DashboardObject.Name} - {datasource.Name}";
                    var baseDs = DashboardObject?.DataSources?.FirstOrDefault(requiredDS => requiredDS.Id == oldDsId);
                    var connection = DashboardObject?.Connections?.FirstOrDefault(connection => connection.Id == oldDsId);
                    // Cloned after the user's credentials are applied but before the id changes.
                    // The clone therefore keeps the template id and is the copy used for schema
                    // validation and remote table creation.
                    var dsDetailClone = datasource.Clone() as DataSource;
                    // The connection and the dashboard data source share one new
                    // "Datasource_<guid>" id. Both lookups above match by the template id, so they
                    // find the entries loaded from the template.
                    connection.Id = baseDs.Id = $"Datasource_{Guid.NewGuid()}";
                    datasource.Id = connection.Id;                    
                    baseDs?.Tables?.ForEach(table => { table.ConnectionId = table.Schema = datasource.Id; });
                    // Field identifiers take the form "<connection id>.<table id>". For example,
                    // table "T1" becomes "Datasource_abc.T1".
                    baseDs?.Tables?.ForEach(table => table.Fields.ForEach(field => field.TableIdentifier = $"{datasource.Id}.{table.Id}")); 
                    // Only the last dot-separated part of the old identifier is kept. For example,
                    // "Datasource_old.T1" becomes "Datasource_new.T1".
                    baseDs?.MainFilters?.ForEach(filter => filter.TableIdentifier = string.Join(".", datasource.Id, filter.TableIdentifier.Split('.').LastOrDefault()));
                    // Both sides of every join point at the new connection id, because all tables
                    // of this data source now live under it.
                    baseDs?.TableRelations?.ForEach(tableRelation => tableRelation.JoinOn.Elements.ForEach(element => element.Element.Field1.ConnectionId = element.Element.Field2.ConnectionId = datasource.Id)); 
                    // Widgets and master filters in the template info are moved from the template
                    // id to the new id and name.
                    dashboardInfoEntity = UpdateDashhboardInfo(dashboardInfoEntity, oldDsId, datasource.Id, dbrdDsName);                                                           
                    baseDs.OriginalDataSource = PortToSourceConnection(datasource);
                    OAuthUserCredential oAuthUserData = null;
                    // OAuth credentials are resolved only for sources that carry an OAuth
                    // connection; otherwise null is passed to validation.
                    if (dsDetailClone.OAuthConnection != null)
                    {
                        oAuthUserData = FillOAuthDetails(dsDetailClone);
                    }                    
                    var dsHelper = new DataServiceHelper(ClientId);
                    // Connects with the filled-in credentials and returns the source's table
                    // schema. A failed status aborts the whole template update with its message.
                    var response = dsHelper.ValidateAndGetSchema(dsDetailClone, oAuthUserData);
                    if (response.Status)
                    {
                        var parametersDictionary = new Dictionary<string, object>();
                        // The schema is converted to the selected-table shape and sent as JSON,
                        // together with the connection details and the new id under which the
                        // tables are created.
                        parametersDictionary.Add("schemas", JsonConvert.SerializeObject(PortTableSchemaToSelectedTableSchema((List<TableSchemaInfo>)response.Table)));
                        parametersDictionary.Add("datasource", dsDetailClone);
                        parametersDictionary.Add("connectionid", datasource.Id);
                        var createTableResponse = CreateTablesInRemoteServer(parametersDictionary, ClientId);
                        if (createTableResponse.Status)
                        {
                            SaveSourceConnection(datasource, ClientId);
                            // After the connection is saved, the stored copy replaces the ported
                            // one assigned above, so the data source refers to what was persisted.
                            baseDs.OriginalDataSource = LoadSavedSourceConnection(ClientId, datasource);
                            baseDs.Name = dbrdDsName;
                            AutoSaveReport(ClientId);
                            // The dashboard is auto-saved first so that the published data source
                            // file is generated against the updated state.
                            var status = PublishDataSourceToServer(GenerateSydsFile(dbrdDsName, datasource.Id), dbrdDsName, "", datasource, null, null);

                            if (status.ApiStatus)
                            {
                                // The intermediate database is reached as SQL Server, using the
                                // connection string decrypted before the loop.
                                var builder = new ConnectionStringBuilder
                                {
                                    TargetConnectionType = ConnectionType.SqlServer,

                                    ConnectionParametersInfo = new ConnectionParametersInfo
                                    {
                                        SqlConnectionParameters = new SqlConnectionParameters
                                        {
                                            ConnectionStringBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder(oldIntermediateConnectionString)
                                        }
                                    }
                                };
                                var dataMover = new IntermediateDbDataMover(builder);
                                // Publish and schedule ids are recorded only when the publish call
                                // reports success at the API level. Otherwise the data source
                                // stays unpublished and the loop goes on.
                                dataMover.SavePublishStatus(ClientId, datasource.Id, (status.Data as PublishedIdHolder).PublishId, (status.Data as PublishedIdHolder).ScheduleId);                          
                                baseDs.PublishId = datasource.PublishId = (status.Data as PublishedIdHolder).PublishId;
                            }
                        }
                        else
                        {
                            // Reached when remote table creation fails; the target's message is
                            // appended.
                            throw new Exception($"An error occured while updating data to intemediate DB.{createTableResponse.Message}");
                        }
                    }
                    else
                    {
                        throw new Exception(response.Message);
                    }
                }
                // Widgets and filters are stored with the type-resolving serializer after every
                // data source has been renamed, so they carry the final ids.
                SaveWidgetInformation(_dbrdTypeSerializer.Serialize(dashboardInfoEntity.Widgets), ClientId);
                SaveFilterInformation(_dbrdTypeSerializer.Serialize(dashboardInfoEntity.MasterFilterInfo), ClientId);
                AutoSaveReport(ClientId);
                // The final save uses the possibly renamed name and description, together with the
                // category and visibility flags from the request.
                return SaveDashboardToServer(request.DashboardId, DashboardObject.Name, DashboardObject.Description, request.CategoryId, null, null, ClientId, request.IsPublic, request.IsUnlisted);
                
            }
            return new ApiResponse() { ApiStatus = true, Status = false ,Message = templateDashboardInfo.Message };
        }

        /// <summary>
        /// Ports the table schema to selected table schema.
        /// </summary>
        /// <param name="tableSchemas">The table schemas.</param>
        /// <returns></returns>
        private List<SelectedTableSchema> PortTableSchemaToSelectedTableSchema(List<TableSchemaInfo> tableSchemas)
        {
            // Converts the schema tree recursively: `ColumnName` becomes `Name`, and each child
            // collection becomes `Items`. Leaf columns end up with an empty `Items` list.
            List<SelectedTableSchema> list = new List<SelectedTableSchema>();
            foreach(var schema in tableSchemas)
            {
                SelectedTableSchema tableSchema = new SelectedTableSchema();
                tableSchema.DataType = schema.DataType;
                tableSchema.FiniteArraySchemaType = schema.FiniteArraySchemaType;
                tableSchema.HasChild = schema.HasChild;
                tableSchema.InnerArrayCount = schema.InnerArrayCount;
                tableSchema.IsAnonymousSchema = schema.IsAnonymousSchema;
                tableSchema.Name = schema.ColumnName;
                tableSchema.ParentSchemaName = schema.ParentSchemaName;
                tableSchema.SchemaType = schema.SchemaType;
                tableSchema.ValueType = schema.ValueType;
                tableSchema.Items = PortTableSchemaToSelectedTableSchema(schema.ColumnSchemaInfoCollection);
                list.Add(tableSchema);
            }
            return list;
        }

        /// <summary>
        /// Gets the template dashboard information.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        private OpenDashboardResponse GetTemplteDashboardInfo(TemplateRequest request)
        {
            // The stored version is used only when an id and a version are given and no file bytes
            // were uploaded. Every other case reads `FileContent`, which must then be present.
            if (!string.IsNullOrEmpty(request.DashboardId) && !string.IsNullOrEmpty(request.Version) && request.FileContent == null)
                return OpenDashboard($"{request.DashboardId}/{request.Version}", ClientId);
            else
                return OpenDashboard(string.Empty, ClientId, sydxStream: new MemoryStream(request.FileContent));
        }

        /// <summary>
        /// Updates the data source connection details.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="ds">The ds.</param>
        /// <exception cref="System.Exception">Connection information is empty</exception>
        /// <exception cref="System.Exception">OAuth details not found</exception>
        private void UpdateDataSourceConnectionDetails(ConnectionModel model, DataSource ds)
        {
            // Without connection data no provider can be configured, so the template update stops
            // here.
            if(model == null || string.IsNullOrEmpty(model.Data))
            {
                throw new Exception("Connection information is empty");
            }
            var connection = JsonConvert.DeserializeObject<ConnectionData>(model.Data);
            // Matching is case-insensitive. A null or unlisted provider matches no case and leaves
            // the data source unchanged.
            var provider = model.Provider?.ToLowerInvariant();
            switch (provider)
            {
                case "jira":
                    ds.DomainURL = connection.Url;
                    ds.Username = connection.UserName;
                    ds.Password = connection.Password;
                    ds.Provider = "Web";
                    // `WebUrl` is a format template, and `{0}` receives the user's site URL.
                    ds.WebUrl = string.Format(ds.WebUrl, connection.Url);
                    break;
                case "zendesk":
                    ds.Username = connection.UserName;
                    ds.Password = connection.Password;
                    ds.Provider = "Web";
                    ds.WebUrl = string.Format(ds.WebUrl, connection.Url);
                    break;
                case "mailchimp":
                    ds.Username = connection.UserName;
                    ds.Password = connection.Password;
                    ds.Provider = "Web";
                    // The password must contain a hyphen, and the part after the first hyphen
                    // fills the URL placeholder. For example, "abc-xyz" yields "xyz".
                    var words = connection.Password.Split('-');
                    ds.WebUrl = string.Format(ds.WebUrl, words[1]);
                    break;
                case "twilio":
                    ds.Username = connection.UserName;
                    ds.Password = connection.Password;
                    ds.Provider = "Web";
                    ds.WebUrl = string.Format(ds.WebUrl, connection.UserName);
                    break;
                case "sendgrid":
                    ds.Username = connection.UserName;
                    ds.Password = connection.Password;
                    ds.Provider = "Web";
                    // The placeholder receives the first day of the current local month in
                    // yyyy-MM-dd form.
                    ds.WebUrl = string.Format(ds.WebUrl, new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).ToString("yyyy-MM-dd"));
                    break;
                case "github":
                    ds.Username = connection.UserName;
                    ds.Password = connection.Password;
                    ds.Provider = "Web";
                    // This template takes two placeholders: `{0}` is the user name and `{1}` is
                    // the repository URL.
                    ds.WebUrl = string.Format(ds.WebUrl, connection.UserName, connection.repositoryURL);
                    break;
                // OAuth sources only receive the caller's service id. A template without OAuth
                // details cannot be bound to this provider.
                case "salesforce":
                    ds.Provider = "salesforce";
                    if (ds.OAuthConnection != null)
                    {
                        ds.OAuthConnection.ServiceId = connection.ServiceId;
                    }else
                    {
                        throw new Exception("OAuth details not found");
                    }
                    
                    break;
                case "google":
                    ds.Provider = "Web";
                    if (ds.OAuthConnection != null)
                    {
                        ds.OAuthConnection.ServiceId = connection.ServiceId;
                    }
                    else
                    {
                        throw new Exception("OAuth details not found");
                    }
                    // Only the analytics service with a view id fills the URL placeholder. Other
                    // Google sources keep their `WebUrl` template unchanged.
                    if (model.Service == "analytics" && !string.IsNullOrEmpty(connection.ViewId))
                    {
                        ds.WebUrl = string.Format(ds.WebUrl, connection.ViewId);
                    }
                    break;
            }
        }       
        #endregion      
    }
}

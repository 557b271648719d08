using Syncfusion.Dashboard.Service.Base.Implementation.DataService;
using Syncfusion.Dashboard.Service.Base.Implementation.Model;
using Syncfusion.Dashboard.Service.Base.OAuth;
using Syncfusion.Dashboard.Sql.Extraction.Model;
using Syncfusion.Dashboard.Web.Data.Handler;
using Syncfusion.Dashboard.Web.Data.Handler.CustomExceptions;
using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers;
using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model;
using Syncfusion.Dashboard.Web.OAuth;
using Syncfusion.Dashboard.Web.OAuth.Model;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common;
using Syncfusion.Server.Base.Encryption;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Xml.Serialization;
using Newtonsoft.Json;
using System.IO;
using System.Web.Configuration;
using System.Configuration;
using System.Reflection;
using Syncfusion.Dashboard.Base.Serialization;
using ApiResponse = Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model.ApiResponse;
using RefreshInterval = Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common.RefreshInterval;
using ProviderType = Syncfusion.Dashboard.Base.Serialization.ProviderType;
using OAuthProviderType = Syncfusion.Dashboard.Base.Serialization.OAuthProviderType;

namespace Syncfusion.Dashboard.Service.Base
{
    public partial class DashboardDesignerHelper
    {
        /// <summary>
        /// ProcessOAuthToken
        /// </summary>
        /// <returns>OAuthValidationResponse</returns>
        public OAuthValidationResponse ProcessOAuthToken(string queryString, string redirectUrl, string accountId = null) {
            // Failures never propagate: the catch block logs them and returns Status false with
            // the exception text in Data. On success, Data holds the credential id.
            OAuthValidationResponse response = new OAuthValidationResponse();
            try {
                OAuth2RequestParams paramsModel = new OAuth2RequestParams();
                // Fills paramsModel from the query string. If that validation fails, or the later
                // response validation fails, the response comes back with neither Status nor Data
                // assigned.
                if (Utility.ValidateQueryStringForRequestModel(ref paramsModel, queryString)) {
                    _baseUrl = Utility.GetValueFromQueryString(queryString, "baseurl");
                    var oAuthClientId = Utility.GetValueFromQueryString(queryString, "clientid");
                    paramsModel.BaseUrl = _baseUrl;
                    paramsModel.ClientId = oAuthClientId;
                    OAuth2Helper helper = new OAuth2Helper(paramsModel);
                    OAuthTokenResponse tResponse = null;
                    // The caller's accountId is reused so an existing stored credential can be
                    // found and updated. Without one, a new id is made from a GUID and a
                    // local-time suffix in the form -yyyyMMdd-hhmmssff.
                    var id = string.IsNullOrEmpty(accountId) ? Guid.NewGuid().ToString()  + System.DateTime.Now.ToString("-yyyyMMdd-hhmmssff") : accountId;
                    paramsModel.RedirectUrl = redirectUrl;
                    // Validation uses the URL-decoded query string of the live HTTP request, not
                    // the queryString argument. HttpContext.Current must therefore be available
                    // when this method runs.
                    if (helper.ValidateAuthenticationResponse(HttpUtility.UrlDecode(System.Web.HttpContext.Current.Request.QueryString.ToString()))) {
                        OAuthUserCredential credential = null;
                        // _token must be set before GetIntermediateDBConnectionData runs, because
                        // that method builds its ServerRequestHandler from _token.
                        _token = Utility.GetValueFromQueryString(queryString, "token");
                        string server = Utility.GetValueFromQueryString(queryString, "server");
                        if (!string.IsNullOrWhiteSpace(server)) {
                            // The server value is added to the current request as a Caller header,
                            // so it is present on the request before the intermediate database
                            // lookup runs.
                            System.Web.HttpContext.Current.Request.Headers.Add("Caller", server);
                        }
                        var intermediateDbInfo = GetIntermediateDBConnectionData();
                        // All three checks must pass. Otherwise the decryption on the next step
                        // would work on missing data, so an exception is thrown here and caught
                        // below.
                        if (!intermediateDbInfo.ApiStatus || !intermediateDbInfo.Status || intermediateDbInfo.Data == null) {
                            throw new Exception("Intermediate Db connection details is empty");
                        }
                        // The stored connection string is encrypted and is decrypted before use.
                        var dbConnectionString = new TokenCryptography().Decrypt((intermediateDbInfo.Data as Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model.ApiIntermediateDBSettings).ConnectionString, EncryptionKeyLength.HashSize256);
                        // Loads the user's saved OAuth credentials from the intermediate SQL store
                        // and picks the one matching id. A null result means no credential exists
                        // yet, and a new one is built below.
                        credential = helper.GetOAuthUserCredential(new OAuthSettingsWriter().GetOAuthUserCredentials(UserData?.UserId, dbConnectionString, "sql"), id);
                        // Exchanges the authorization response in the request query string for an
                        // access token.
                        tResponse = helper.GetAccessToken(HttpUtility.UrlDecode(System.Web.HttpContext.Current.Request.QueryString.ToString()));
                        // Existing credential: only the access token always changes. The refresh
                        // token, instance id and instance URL are replaced only when the provider
                        // sent a non-empty value, so earlier values survive a partial response.
                        if (credential != null) {
                            credential.AccessToken = tResponse.AccessToken;
                            if (!string.IsNullOrEmpty(tResponse.RefreshToken)) {
                                credential.RefreshToken = tResponse.RefreshToken;
                            }
                            if (!string.IsNullOrEmpty(paramsModel.Service)) {
                                credential.Services.Add(paramsModel.Service);
                                // Distinct keeps Services free of duplicates when the same service
                                // is authorized again. For example, adding "sheets" to ["sheets"]
                                // still leaves one entry.
                                credential.Services = credential.Services.Distinct().ToList();
                            }
                            if (!string.IsNullOrEmpty(tResponse.Id)) {
                                credential.InstanceId = tResponse.Id;
                            }
                            if (!string.IsNullOrEmpty(tResponse.InstanceUrl)) {
                                credential.InstanceUrl = tResponse.InstanceUrl;
                            }
                        }
                        else {
                            // New credential: FullName combines the provider's user name, or else
                            // the signed-in user name, or else "User", with the provider. For
                            // example, a missing name with no UserData gives "User @ " followed by
                            // the provider name.
                            credential = new OAuthUserCredential() {
                                AccessToken = tResponse.AccessToken,
                                RefreshToken = tResponse.RefreshToken,
                                Id = id,
                                Provider = paramsModel.Provider,
                                Services = new List<string> { paramsModel.Service },
                                TokenType = tResponse.TokenType,
                                InstanceUrl = tResponse.ApiUrl,
                                InstanceId = tResponse.Id,
                                FullName = string.Format("{0} @ {1}", string.IsNullOrEmpty(tResponse.FullName) ? (UserData != null ? UserData?.UserName : "User") : tResponse.FullName, paramsModel.Provider.ToString()),
                                UserId = tResponse.UserId,
                                BaseUrl = paramsModel.BaseUrl,
                                ClientId = paramsModel.ClientId,
                                CreatedOn = DateTime.UtcNow.ToString("o")
                            };
                            // Name and ApiUrl are returned only for a newly created credential; an
                            // updated one leaves them unset.
                            response.Name = credential.FullName;
                            response.ApiUrl = tResponse.ApiUrl;
                        }

                        // ExpiresIn is taken as a count of seconds from now. For example, "3600"
                        // sets an expiry one hour ahead, written with a 12-hour clock and an AM/PM
                        // marker. int.Parse throws on a non-numeric value, which lands in the
                        // catch block.
                        credential.ExpiresOn = tResponse.ExpiresIn != null ? DateTime.Now.AddSeconds(int.Parse(tResponse.ExpiresIn)).ToString("yyyyMMddhhmmsstt") : null;
                        credential.Email = tResponse.Email;
                        credential.AuthorizedOn = DateTime.UtcNow.ToString("o");

                        // The credential is saved whether it was new or updated, so it persists
                        // under the same user and connection string used to load it.
                        new OAuthSettingsWriter().SaveOAuthCredentials(credential, UserData?.UserId, dbConnectionString, "sql");
                        response.Status = true;
                        response.Data = id;
                    }
                }
            }
            catch (Exception ex) {
                BaseLogHandler.LogError(ex.ToString(), true, ex, MethodBase.GetCurrentMethod());
                response.Status = false;
                response.Data = ex.ToString();
            }
            return response;
        }
        /// <summary>
        /// HourlyScheduleInfo
        /// </summary>
        /// <returns>HourlySchedule</returns>
        public HourlySchedule HourlyScheduleInfo(int scheduleInterval, bool isMinutues = false)
        {
            // For minutes the result is "00:" plus the value, and only 5 gets a leading zero: 5
            // gives "00:05", 15 gives "00:15". For hours the value comes first: 6 gives "6:00" and
            // 12 gives "12:00".
            if (isMinutues)
                return new HourlySchedule
                {
                    ScheduleInterval = scheduleInterval == 5 ? "00:0" + scheduleInterval : "00:" + scheduleInterval
                };
            else
                return new HourlySchedule
                {
                    ScheduleInterval = scheduleInterval + ":00"
                };
        }
        /// <summary>
        /// DailyScheduleInfo
        /// </summary>
        /// <returns>DailySchedule</returns>
        public DailySchedule DailyScheduleInfo()
        {
            // Default daily recurrence: every 1 day.
            return new DailySchedule
            {
                RecurrenceType = DailyScheduleRecurrenceType.Every.ToString(),
                EveryNdays = 1
            };
        }
        /// <summary>
        /// WeeklyScheduleInfo
        /// </summary>
        /// <returns>WeeklySchedule</returns>
        public WeeklySchedule WeeklyScheduleInfo()
        {
            // Default weekly recurrence: every week, on Monday only.
            return new WeeklySchedule
            {
                RecurrenceWeeks = 1,
                RecurrenceDays = new List<string>() { DayOfTheWeek.Monday.ToString() }
            };
        }
        /// <summary>
        /// MonthlyScheduleInfo
        /// </summary>
        /// <returns>MonthlySchedule</returns>
        public MonthlySchedule MonthlyScheduleInfo()
        {
            // Default monthly recurrence: calendar day 1 of every month.
            return new MonthlySchedule
            {
                RecurrenceType = MonthlyScheduleRecurrenceType.CalendarDay.ToString(),
                DayRecurrence = new MonthlyScheduleDayRecurrence
                {
                    DayInterval = 1,
                    MonthInterval = 1
                }
            };
        }
        /// <summary>
        /// YearlyScheduleInfo
        /// </summary>
        /// <returns>YearlySchedule</returns>
        public YearlySchedule YearlyScheduleInfo()
        {
            // Default yearly recurrence: January 1 of every year.
            return new YearlySchedule
            {
                RecurrenceType = ApiYearlyScheduleRecurrenceType.DayOfTheMonth.ToString(),
                YearInterval = 1,
                MonthRecurrence = new YearlyScheduleMonthRecurrence
                {
                    DayOfMonth = 1,
                    MonthOfYear = MonthOfTheYear.January.ToString()
                }
            };
        }

        /// <summary>
        /// Returns the cached intermediate database settings. It calls the server again only when
        /// nothing is cached yet or the cached reply had Status false, so a successful reply is
        /// reused for the instance's lifetime.
        /// </summary>
        public Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model.ApiResponse GetIntermediateDBConnectionData()
        {
            if(_intermediateDbInfo == null || !(_intermediateDbInfo.Status))
            {
                ServerRequestHandler handler = new ServerRequestHandler(_token);
                _intermediateDbInfo = handler.IntermediateDbConnector();
            }
            return _intermediateDbInfo;
        }
        /// <summary>
        /// CreateOrUpdateSchedule
        /// </summary>
        /// <returns>ScheduleResponse</returns>
        public ScheduleResponse CreateOrUpdateSchedule(string name, string dsId, Syncfusion.Dashboard.Web.Serialization.Model.DataSources.DataSource dataSource, string scheduleId = null)
        {
            try {
                // The schedule starts now in UTC and has no end date. Guid.Parse throws
                // FormatException for an invalid dsId; the catch below handles only
                // DashboardServerException, so that error reaches the caller.
                ScheduleRequest schedule = new ScheduleRequest
                {
                    Name = "Schedule for" + name,
                    ItemId = Guid.Parse(dsId),
                    StartTime = System.DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ"),
                    NeverEnd = true,
                    ItemType = "Datasource",
                    ExportType = "Refresh"
                };
                // When shouldCreateSchedule returns false, or the interval matches no case, no
                // ScheduleType or recurrence is set. The request is still sent below without them.
                if(shouldCreateSchedule(dataSource))
                switch (dataSource.RefreshIntervalEnum)
                {
                    // Sub-hour intervals use the hourly schedule type with an "00:mm" interval, so
                    // five minutes becomes "00:05".
                    case RefreshInterval.FiveMinutes:
                        schedule.ScheduleType = RecurrenceType.Hourly.ToString();
                        schedule.HourlySchedule = HourlyScheduleInfo(5, true);
                        break;
                    case RefreshInterval.FifteenMinutes:
                        schedule.ScheduleType = RecurrenceType.Hourly.ToString();
                        schedule.HourlySchedule = HourlyScheduleInfo(15, true);
                        break;
                    case RefreshInterval.ThirtyMinutes:
                        schedule.ScheduleType = RecurrenceType.Hourly.ToString();
                        schedule.HourlySchedule = HourlyScheduleInfo(30, true);
                        break;
                    // Intervals of one, six and twelve hours use the hourly type with an "h:00"
                    // interval. TwentyFourHours switches to the daily type instead.
                    case RefreshInterval.OneHours:
                        schedule.ScheduleType = RecurrenceType.Hourly.ToString();
                        schedule.HourlySchedule = HourlyScheduleInfo(1);
                        break;
                    case RefreshInterval.SixHours:
                        schedule.ScheduleType = RecurrenceType.Hourly.ToString();
                        schedule.HourlySchedule = HourlyScheduleInfo(6);
                        break;
                    case RefreshInterval.TwelveHours:
                        schedule.ScheduleType = RecurrenceType.Hourly.ToString();
                        schedule.HourlySchedule = HourlyScheduleInfo(12);
                        break;
                    case RefreshInterval.TwentyFourHours:
                        schedule.ScheduleType = RecurrenceType.Daily.ToString();
                        schedule.DailySchedule = DailyScheduleInfo();
                        break;
                    case RefreshInterval.OneWeek:
                        schedule.ScheduleType = RecurrenceType.Weekly.ToString();
                        schedule.WeeklySchedule = WeeklyScheduleInfo();
                        break;
                    case RefreshInterval.OneMonth:
                        schedule.ScheduleType = RecurrenceType.Monthly.ToString();
                        schedule.MonthlySchedule = MonthlyScheduleInfo();
                        break;
                    default:
                        break;
                }
                ServerRequestHandler handler = new ServerRequestHandler(_token);
                ScheduleResponse res = null;
                // A missing schedule id creates a new schedule; otherwise the id is parsed and the
                // existing schedule is updated.
                if (string.IsNullOrWhiteSpace(scheduleId))
                {
                    res = handler.CreateScheduleDatasource(schedule);
                }
                else
                {
                    schedule.ScheduleId = Guid.Parse(scheduleId);
                    res = handler.UpdateScheduleDatasource(schedule);
                }
                // A null server reply becomes a ScheduleResponse carrying only an error message,
                // so callers always receive a non-null object unless an exception is thrown.
                if (res != null)
                {
                    return res;
                }
                else
                {
                    return new ScheduleResponse { StatusMessage = "Error occured" };
                }
            }
            catch(DashboardServerException ex) {
                // The exception message is expected to be a JSON ErrorMessage. Server code "2021"
                // is rethrown as "0001"; any other code is rethrown with the original message
                // unchanged.
                var errorMessage = JsonConvert.DeserializeObject<ErrorMessage>(ex.Message);
                if (errorMessage.StatusCode == "2021") {
                    errorMessage.StatusCode = "0001";
                    throw new DashboardServerException(JsonConvert.SerializeObject(errorMessage));
                }
                throw new DashboardServerException(ex.Message);
            }
        }
        
        /// <summary>
        /// RefreshDatasources
        /// </summary>
        /// <returns>ApiResponse</returns>
        public ApiResponse RefreshDatasources(RefreshDataSourceRequest request)
        {
            try
            {
                if (request != null)
                {
                    // Reads the machineKey section from configuration; the keys sent by the caller
                    // must match its values exactly.
                    var machineKey = (MachineKeySection)ConfigurationManager.GetSection("system.web/machineKey");

                    if (string.IsNullOrWhiteSpace(request.EncryptedString))
                    {
                        return new ApiResponse { Status = false, StatusMessage = "Encrypted string is empty" };
                    }
                    // The decrypted EncryptedString must be a JSON object of strings. A missing
                    // validationKey or decryptionKey becomes an empty string, which the check
                    // below rejects.
                    var credentailsDictionary = JsonConvert.DeserializeObject<Dictionary<string, string>>(new TokenCryptography().Decrypt(request.EncryptedString));
                    var validationKey = credentailsDictionary.ContainsKey("validationKey") ? credentailsDictionary["validationKey"] : string.Empty;
                    var decryptionKey = credentailsDictionary.ContainsKey("decryptionKey") ? credentailsDictionary["decryptionKey"] : string.Empty;
                    // The optional connection string is decrypted and used as the target for SQL
                    // synchronization and the OAuth credential lookups. A failed decryption yields
                    // an empty string.
                    var connectionStringDecrypted = !string.IsNullOrEmpty(new TokenCryptography().Decrypt(request?.ConnectionString)) ? new TokenCryptography().Decrypt(request?.ConnectionString) : string.Empty;
                    if (string.IsNullOrWhiteSpace(validationKey) || string.IsNullOrWhiteSpace(decryptionKey))
                    {
                        return new ApiResponse { Status = false, StatusMessage = "Validation or Decryption key is empty." };
                    }
                    if (machineKey.ValidationKey != validationKey || machineKey.DecryptionKey != decryptionKey)
                    {
                        return new ApiResponse { Status = false, StatusMessage = "Machine key or Decryption key not valid" };
                    }
                    if (request.ItemContent == null)
                    {
                        return new ApiResponse { Status = false, StatusMessage = "Datasource File is empty" };
                    }
                    // ItemContent holds UTF-8 XML, either a whole DataSourceCollection or a single
                    // DataSource; a single one is wrapped in a one-item collection so the loop
                    // handles both alike.
                    string itemContentDecode = Encoding.UTF8.GetString(request.ItemContent);
                    var dsCollection = new DataSourceCollection();
                    if (this.IsDataSourceCollection(itemContentDecode.ToString()))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(DataSourceCollection));
                        dsCollection = serializer.Deserialize(new StringReader(itemContentDecode.ToString())) as DataSourceCollection;
                    }
                    else
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(DataSource));
                        TextReader textReader = new StringReader(itemContentDecode.ToString());
                        dsCollection.Add(serializer.Deserialize(textReader) as DataSource);
                    }
                    // Each data source of the collection is refreshed in turn; the first failure is
                    // returned at once. An empty collection falls through to the "Request is empty"
                    // response.
                    ApiResponse refreshed = null;
                    foreach (var publisheddataSource in dsCollection)
                    {
                        #region Setting Parameter for Refresh DataSources
                        Dictionary<string, object> parameterDictionary = new Dictionary<string, object>();
                        #region SQL Server refreshment
                        // The published user id is checked inside the loop, so an empty collection
                        // never reaches this check.
                        if (request.PublishedUserId == 0)
                        {
                            return new ApiResponse { Status = false, StatusMessage = "Published userId is empty" };
                        }
                        // Supported providers are synchronized straight into the intermediate SQL
                        // database and skip the data service call below. A successful run leaves a
                        // success response, and the continue moves on to the next source.
                        if (IsSupportedProviderType(publisheddataSource))
                        {
                            var connectionString = publisheddataSource.SourceConnectionParameters.ConnectionParameters.ConnectionString;
                            var refreshDetails = publisheddataSource.SourceConnectionParameters.ConnectionParameters.ExtractionModeDetails;
                            var connection = new ExtractConnectionBuilder
                            {
                                ConnectionString = connectionString,
                                ProviderType = publisheddataSource.SourceConnectionParameters.ProviderType
                            };
                            // The target uses the decrypted request connection string with the SQL
                            // provider. The schema comes from the first TreeViewSchemaInfo entry,
                            // so that list must not be empty.
                            var connectionBuilder = new ExtractConnectionBuilder
                            {
                                ConnectionString = connectionStringDecrypted,
                                ParentSchemaName = publisheddataSource.TreeViewSchemaInfo[0].SchemaName,
                                ProviderType = ProviderType.SQL
                            };
                            RefreshSqlServerSynchronization(connection, connectionBuilder, refreshDetails.SelectedTables);
                            refreshed = new ApiResponse { Status = true, Message = "DataSources successfully refreshed on " + System.DateTime.UtcNow };
                            continue;
                        }
                        #endregion
                        #region Web datasource refreshment
                        else if (publisheddataSource.SourceConnectionParameters.ProviderType == ProviderType.Web)
                        {
                            // Web sources need the decrypted connection string to look up stored
                            // OAuth credentials.
                            if (string.IsNullOrWhiteSpace(connectionStringDecrypted)) {
                                return new ApiResponse { Status = false, StatusMessage = "Connection string is empty" };
                            }
                            if (publisheddataSource.SourceConnectionParameters.WebConnectParameters.Headers.Any(i => string.IsNullOrEmpty(i.Key)))
                            {
                                // Headers with empty keys are removed before the source is
                                // serialized for the data service, so only named headers are sent.
                                publisheddataSource.SourceConnectionParameters.WebConnectParameters.Headers.Where(i => string.IsNullOrEmpty(i.Key)).ToList().ForEach(item => { publisheddataSource.SourceConnectionParameters.WebConnectParameters.Headers.Remove(item); });
                            }
                            if (publisheddataSource.SourceConnectionParameters.WebConnectParameters.OAuthConnection != null)
                            {
                                var provider = publisheddataSource.SourceConnectionParameters.WebConnectParameters.OAuthConnection.Provider.ToString();
                                // Looks up the publishing user's saved credential for this
                                // provider, service and service id.
                                var credentials = GetOAuthUserDataForProvider(provider, request.PublishedUserId.ToString(), publisheddataSource.SourceConnectionParameters.WebConnectParameters.OAuthConnection.Service, publisheddataSource.SourceConnectionParameters.WebConnectParameters.OAuthConnection.ServiceId, connectionStringDecrypted);

                                #region For custom refresh script
                                // For the internal dashboard provider whose service equals the
                                // provider name in lowercase, the credential is also passed to the
                                // data service as serialized oAuthInfo.
                                if (publisheddataSource.SourceConnectionParameters.WebConnectParameters.OAuthConnection.Provider == OAuthProviderType.InternalDashboard)
                                {
                                    if (publisheddataSource.SourceConnectionParameters.WebConnectParameters.OAuthConnection.Service == OAuthProviderType.InternalDashboard.ToString().ToLower())
                                    {
                                        var oAuthInfo = GetOAuthUserDataForProvider(provider, request.PublishedUserId.ToString(), publisheddataSource.SourceConnectionParameters.WebConnectParameters.OAuthConnection.Service, publisheddataSource.SourceConnectionParameters.WebConnectParameters.OAuthConnection.ServiceId, connectionStringDecrypted);
                                        parameterDictionary.Add("oAuthInfo", JsonConvert.SerializeObject(oAuthInfo));
                                    }
                                }
                                #endregion
                                if (credentials != null)
                                {
                                    // Only one Authorization header is kept: it is replaced in
                                    // place if present, or added otherwise. Its value is the token
                                    // type and access token joined by a space, such as "Bearer
                                    // abc".
                                    var index = publisheddataSource.SourceConnectionParameters.WebConnectParameters.Headers.FindIndex(i => i.Key == "Authorization");
                                    if (index == -1)
                                    {
                                        publisheddataSource.SourceConnectionParameters.WebConnectParameters.Headers.Add(new Syncfusion.Dashboard.Base.Serialization.KeyValuePair<string, string>("Authorization", string.Format("{0} {1}", credentials.TokenType, credentials.AccessToken)));
                                    }
                                    else
                                    {
                                        publisheddataSource.SourceConnectionParameters.WebConnectParameters.Headers[index] = new Syncfusion.Dashboard.Base.Serialization.KeyValuePair<string, string>("Authorization", string.Format("{0} {1}", credentials.TokenType, credentials.AccessToken));
                                    }
                                }
                            }
                        }
                        #endregion
                        #region SalesForce datasource refreshment
                        else if (publisheddataSource.SourceConnectionParameters.ProviderType == ProviderType.SalesForce)
                        {
                            if (publisheddataSource.SourceConnectionParameters.SalesForceConnectParameters.OAuthConnection != null)
                            {
                                var provider = publisheddataSource.SourceConnectionParameters.SalesForceConnectParameters.OAuthConnection.Provider.ToString();
                                var credentials = GetOAuthUserDataForProvider(provider, request.PublishedUserId.ToString(), publisheddataSource.SourceConnectionParameters.SalesForceConnectParameters.OAuthConnection.Service, publisheddataSource.SourceConnectionParameters.SalesForceConnectParameters.OAuthConnection.ServiceId, connectionStringDecrypted);
                                // SalesForce sources always pass their looked-up credentials as
                                // oAuthInfo; a null credential is serialized as the JSON text
                                // null.
                                parameterDictionary.Add("oAuthInfo", JsonConvert.SerializeObject(credentials));
                            }
                        }
                        #endregion
                        // The data source is serialized after the header changes above, so the
                        // data service receives the cleaned headers and the Authorization header.
                        parameterDictionary.Add("dataSource", JsonConvert.SerializeObject(publisheddataSource));
                        var dataServiceResponse = new DataServiceHelper(ClientId).RefreshDataSource(parameterDictionary);
                        #endregion

                        if (dataServiceResponse != null)
                        {
                            // A success only records the response and the loop continues; the
                            // first failure or null reply ends the whole request.
                            if (dataServiceResponse.Status)
                            {
                                refreshed = new ApiResponse { Status = true, StatusMessage = "DataSources successfully refreshed on" + System.DateTime.UtcNow };
                            }
                            else
                            {
                                return new ApiResponse { Status = false, StatusMessage = dataServiceResponse.Message };
                            }
                        }
                        else
                        {
                            return new ApiResponse { Status = false, StatusMessage = "DataSources failed to refresh" };
                        }
                    }                    
                    // A non-null result means every source in the collection refreshed without
                    // error.
                    if (refreshed != null)
                    {
                        return refreshed;
                    }
                }

                // Reached when the request is null or the deserialized collection is empty.
                return new ApiResponse { Status = false, StatusMessage = "Request is empty" };
            }
            catch (Exception ex)
            {
                // Any exception, including bad XML, failed decryption or malformed JSON, is logged
                // and turned into a generic failure response.
                BaseLogHandler.LogError(ex.ToString(), true, ex, MethodBase.GetCurrentMethod());
                return new ApiResponse { Status = false, StatusMessage = "An error occurred in refreshing datasources." };                
            }
        }

        private bool IsSupportedProviderType(DataSource publisheddataSource)
        {
            // Accepts enum values 0 to 3 and 7 to 12 by their numeric value. Reordering or
            // renumbering ProviderType would change which sources take the direct SQL
            // synchronization path.
            var providerType = (int)publisheddataSource.SourceConnectionParameters.ProviderType;
            return (providerType >= 0 && providerType <= 3) || (providerType >= 7 && providerType <= 12);
        }
    }
}

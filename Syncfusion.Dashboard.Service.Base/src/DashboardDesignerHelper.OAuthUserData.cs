/*
 * Looks up a user's stored OAuth credential for a service and renews its access token when it is
 * missing or near expiry, and uses that credential to fetch analytics accounts, properties and
 * views from the provider. GetOAuthUserDataForProvider reads credentials through
 * OAuthSettingsWriter. IsAccessTokenExpired decides when a refresh is due, and UpdatedTokenInfo
 * merges the refreshed tokens into the credential. The three analytics methods share one flow:
 * read the encrypted intermediate database connection, decrypt it, get the credential, then make a
 * GET request with its access token. The remaining methods register or delete data sources, save a
 * loaded draft dashboard to the server, and fetch an entity schema and list its entity names.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Web;
using System.Xml;
using System.Xml.Schema;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Core.Exceptions;
using Syncfusion.Dashboard.Json.Base;
using Syncfusion.Dashboard.Service.Base.Implementation;
using Syncfusion.Dashboard.Service.Base.Implementation.ApiController;
using Syncfusion.Dashboard.Service.Base.Implementation.Model;
using Syncfusion.Dashboard.Service.Base.OAuth;
using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers;
using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model;
using Syncfusion.Dashboard.Web.OAuth;
using Syncfusion.Dashboard.Web.OAuth.Model;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources;
using Syncfusion.Server.Base.Encryption;
 
namespace Syncfusion.Dashboard.Service.Base
{
    public partial class DashboardDesignerHelper
	{
        /// <summary>
        /// Picks one of three paths depending on which token arguments are non-empty. The provider
        /// name is parsed case-insensitively, so an unknown name makes Enum.Parse throw before any
        /// credential is read. When no stored credential matches serviceId, null is returned at the
        /// end. If the arguments fit none of the three conditions, for example only
        /// jalritiaAccessToken is set, the stored credential is returned unchanged.
        /// </summary>
        public OAuthUserCredential GetOAuthUserDataForProvider(string provider, string userId, string service, string serviceId,
            string connectionString, string jalritiaAccessToken = null, string jalritiaRefreshToken = null,
            string modifiedAccessToken = null, string modifiedRefreshToken = null, string modifiedTime = null)
        {
            // This helper has no BaseUrl or ClientId because it only selects the stored
            // credential. Each refresh builds a new helper that carries those two values from the
            // credential.
            var oAuth2Helper = new OAuth2Helper(new OAuth2RequestParams()
            {
                Provider = (OAuthProviderType) Enum.Parse(typeof (OAuthProviderType), provider, true),
                Service = service
            });

            var writer = new OAuthSettingsWriter();
            // Credentials are read from the store behind connectionString. They are read again
            // after every invalid_grant failure.
            var userCredentials = writer.GetOAuthUserCredentials(userId, connectionString);
            var userInfo = oAuth2Helper.GetOAuthUserCredential(userCredentials, serviceId);

            if (userInfo != null)
            {
                // First path: both jalritia tokens are given and neither modified token is. The
                // given tokens replace the stored ones and a refresh is made whatever the expiry.
                // The result is not written back to the store.
                if (!string.IsNullOrEmpty(jalritiaAccessToken) && !string.IsNullOrEmpty(jalritiaRefreshToken) &&
                    string.IsNullOrEmpty(modifiedAccessToken) && string.IsNullOrEmpty(modifiedRefreshToken))
                {
                    userInfo.AccessToken = jalritiaAccessToken;
                    userInfo.RefreshToken = jalritiaRefreshToken;

                    var response = new OAuth2Helper(new OAuth2RequestParams()
                    {
                        Provider = (OAuthProviderType)Enum.Parse(typeof(OAuthProviderType), provider, true),
                        Service = service,
						BaseUrl = userInfo.BaseUrl,
						ClientId = userInfo.ClientId
                    }).RefreshAccessToken(userInfo.RefreshToken, userInfo);

                    // Only non-empty response fields overwrite the credential, so a provider that
                    // sends no new refresh token leaves the old one in place.
                    if (!string.IsNullOrEmpty(response.AccessToken))
                    {
                        userInfo.AccessToken = modifiedAccessToken = response.AccessToken;
                    }
                    if (!string.IsNullOrEmpty(response.RefreshToken))
                    {
                        userInfo.RefreshToken = modifiedRefreshToken = response.RefreshToken;
                    }
                    if (!string.IsNullOrEmpty(response.ExpiresIn))
                    {
                        // Expiry is now plus ExpiresIn seconds, written with a 12-hour clock and
                        // an AM/PM designator. For example, ExpiresIn "3600" at 14:30:00 gives a
                        // string ending in 033000PM. A non-numeric value makes int.Parse throw
                        // FormatException.
                        userInfo.ExpiresOn = modifiedTime = DateTime.Now.AddSeconds(int.Parse(response.ExpiresIn)).ToString(@"yyyyMMddhhmmsstt", CultureInfo.InvariantCulture);
                    }

                    return userInfo;
                }
                else if (!string.IsNullOrEmpty(modifiedAccessToken) && !string.IsNullOrEmpty(modifiedRefreshToken))
                {
                    userInfo.AccessToken = modifiedAccessToken;
                    userInfo.RefreshToken = modifiedRefreshToken;
                    userInfo.ExpiresOn = modifiedTime;
                    // retry for max 5 times
                    for (int attempt = 0; attempt < 5; attempt++)
                    {
                        if (IsAccessTokenExpired(userInfo.ExpiresOn))
                        {
                            try
                            {
                                var val = new OAuth2Helper(new OAuth2RequestParams()
                                {
                                    Provider = (OAuthProviderType)Enum.Parse(typeof(OAuthProviderType), provider, true),
                                    Service = service,
                                    BaseUrl = userInfo.BaseUrl,
                                    ClientId = userInfo.ClientId
                                }).RefreshAccessToken(userInfo.RefreshToken, userInfo);

                                if (!string.IsNullOrEmpty(val.AccessToken))
                                {
                                    userInfo.AccessToken = modifiedAccessToken = val.AccessToken;
                                }
                                if (!string.IsNullOrEmpty(val.RefreshToken))
                                {
                                    userInfo.RefreshToken = modifiedRefreshToken = val.RefreshToken;
                                }
                                if (!string.IsNullOrEmpty(val.ExpiresIn))
                                {
                                    userInfo.ExpiresOn = modifiedTime = DateTime.Now.AddSeconds(int.Parse(val.ExpiresIn)).ToString(@"yyyyMMddhhmmsstt", CultureInfo.InvariantCulture);
                                }
                                return userInfo;
                            }
                            catch (Exception ex)
                            {
                                // A failure is retried only when the exception message equals this
                                // exact JSON text. Any other failure is logged and rethrown to the
                                // caller.
                                if (ex.Message.Equals("{\"error\":\"invalid_grant\"}"))
                                {
                                    BaseLogHandler.LogInfo("Invalid grant occurred while renewal of token. Retrying..." + attempt);
                                    // Sleep blocks the calling thread for 3 seconds, so five
                                    // invalid_grant failures add about 15 seconds.
                                    System.Threading.Thread.Sleep(3000);
                                    userCredentials = writer.GetOAuthUserCredentials(userId, connectionString);
                                    userInfo = oAuth2Helper.GetOAuthUserCredential(userCredentials, serviceId);
                                }
                                else
                                {
                                    BaseLogHandler.LogError("Retry attempt: " + attempt + ". Error occurred while renewal of token", true);
                                    throw;
                                }
                            }
                        }
                        else
                        {
                            BaseLogHandler.LogInfo("Retry attempt: " + attempt + ". Token not yet expired.");
                            return userInfo;
                        }
                    }
                }
                else if (string.IsNullOrEmpty(jalritiaAccessToken) && string.IsNullOrEmpty(jalritiaRefreshToken) &&
                         string.IsNullOrEmpty(modifiedAccessToken) && string.IsNullOrEmpty(modifiedRefreshToken))
                {
                    // retry for max 5 times
                    for (int attempt = 0; attempt < 5; attempt++)
                    {
                        if (IsAccessTokenExpired(userInfo.ExpiresOn))
                        {
                            try
                            {
                                var response = new OAuth2Helper(new OAuth2RequestParams()
                                {
                                    Provider = (OAuthProviderType)Enum.Parse(typeof(OAuthProviderType), provider, true),
                                    Service = service,
                                    BaseUrl = userInfo.BaseUrl,
                                    ClientId = userInfo.ClientId
                                }).RefreshAccessToken(userInfo.RefreshToken, userInfo);

                                // UpdatedTokenInfo applies the same non-empty-field rule as the
                                // first path.
                                UpdatedTokenInfo(userInfo, response);

                                // The renewed tokens are saved before returning so that later
                                // calls read them. If the save throws, that exception goes to the
                                // catch below and is rethrown unless its message is invalid_grant.
                                writer.SaveOAuthCredentials(userInfo, userId, connectionString, "sql");

                                BaseLogHandler.LogInfo("Renewed token successfully. Retry attempt: " + attempt);
                                return userInfo;
                            }
                            catch (Exception ex)
                            {
                                if (ex.Message.Equals("{\"error\":\"invalid_grant\"}"))
                                {
                                    BaseLogHandler.LogInfo("Invalid grant occurred while renewal of token. Retrying..." + attempt);
                                    System.Threading.Thread.Sleep(3000);
                                    userCredentials = writer.GetOAuthUserCredentials(userId, connectionString);
                                    userInfo = oAuth2Helper.GetOAuthUserCredential(userCredentials, serviceId);
                                }
                                else
                                {
                                    BaseLogHandler.LogError("Retry attempt: " + attempt + ". Error occurred while renewal of token", true);
                                    throw;
                                }
                            }
                        }
                        else
                        {
                            BaseLogHandler.LogInfo("Retry attempt: " + attempt + ". Token not yet expired.");
                            return userInfo;
                        }
                    }
                    // Reached only after five invalid_grant failures in a row.
                    throw new Exception("Error occurred while renewing token. Please reauthorize.");
                }
            }
            return userInfo;
        }

        /// <summary>
        /// Counts a token as expired when it has under five minutes left, which leaves a margin
        /// before real expiry. Null or empty input returns true, which forces a refresh. For
        /// example, an expiry 3 minutes ahead gives 3 &lt; 5, so true; 10 minutes ahead gives
        /// false.
        /// </summary>
        private bool IsAccessTokenExpired(string expiresOn)
        {
            if (!string.IsNullOrEmpty(expiresOn))
            {
                DateTime expiryTime;
                // The two formats are tried in turn. A value that matches neither is treated as
                // one hour ago, so it always counts as expired.
                if (!DateTime.TryParseExact(expiresOn, new[] {"yyyyMMddhhmmsstt", "yyyymmddhhMMss"}, CultureInfo.InvariantCulture, DateTimeStyles.None, out expiryTime))
                    expiryTime = DateTime.Now.AddHours(-1);
                return (expiryTime - DateTime.Now).TotalMinutes < 5;
            }
            return true;
        }

        /// <summary>
        /// Copies each non-empty field of the token response onto the credential. ExpiresOn uses
        /// the same format that IsAccessTokenExpired parses first.
        /// </summary>
        private void UpdatedTokenInfo(OAuthUserCredential providerInfo, OAuthTokenResponse response)
        {
            if (!string.IsNullOrEmpty(response.AccessToken))
            {
                providerInfo.AccessToken = response.AccessToken;
            }
            if (!string.IsNullOrEmpty(response.RefreshToken))
            {
                providerInfo.RefreshToken = response.RefreshToken;
            }
            if (!string.IsNullOrEmpty(response.ExpiresIn))
            {
                providerInfo.ExpiresOn = DateTime.Now.AddSeconds(int.Parse(response.ExpiresIn)).ToString(@"yyyyMMddhhmmsstt", CultureInfo.InvariantCulture);
            }
        }

		/// <summary>
		/// Adds the data source with this Id to DashboardObject, reusing an existing instance or
		/// making a new one bound to the dashboard. OriginalDataSource is loaded only when not
		/// already set, so an existing instance keeps its connection. The name is copied from the
		/// serialized model after the add.
		/// </summary>
		private void AddDataSourceForServerMode(string clientID, Syncfusion.Dashboard.Web.Serialization.Model.DataSources.DataSource datasource)
		{
			Syncfusion.Dashboard.Core.DataSources.DataSource dataSet = DashboardObject.DataSources.Get(datasource.Id);

			if (dataSet == null)
			{
				dataSet = new Syncfusion.Dashboard.Core.DataSources.DataSource(DashboardObject) { Id = datasource.Id };
			}

			// Removing before adding leaves the collection with one entry for this Id rather than
			// a duplicate.
			if (DashboardObject.DataSources.Any(i => i.Id.Equals(dataSet.Id)))
			{
				DashboardObject.DataSources.Remove(dataSet.Id);
			}

			if (dataSet.OriginalDataSource == null)
			{
                dataSet.OriginalDataSource = LoadSavedSourceConnection(clientID, datasource);
			}

			DashboardObject.DataSources.Add(dataSet);

			// The lookup by Id returns the instance just added, so the name change applies to the
			// stored entry.
			Syncfusion.Dashboard.Core.DataSources.DataSource existingDataSource = DashboardObject.DataSources.Get(datasource.Id);

			if (existingDataSource != null)
			{
				existingDataSource.Name = datasource.Name;
			}
        }

		/// <summary>
		/// Deletes a data source through the server and reports the outcome in Status and
		/// ApiStatus. Every exception is caught, so a response is always returned. An empty id
		/// makes no server call and yields false. A missing "datasourceId" key throws
		/// KeyNotFoundException, which lands in the general catch with both flags left at their
		/// defaults.
		/// </summary>
		public ApiResponse DeleteDataSource(Dictionary<string, object> jsonData)
		{
			var jsonResponse = new ApiResponse();
			bool deletionStatus = false;
			try
			{
				string dataSourceId = jsonData["datasourceId"].ToString();
				var serverRequestHandler = new ServerRequestHandler(_token);

				if (!string.IsNullOrEmpty(dataSourceId))
				{
					deletionStatus = serverRequestHandler.DeleteDatasourceItem(dataSourceId);
				}

				if (deletionStatus)
				{
					jsonResponse.ApiStatus = jsonResponse.Status = true;
				}
				else
				{
					jsonResponse.ApiStatus = jsonResponse.Status = false;
				}
			}
			catch (DashboardException ex)
			{
				jsonResponse.Message = ex.Message;
				BaseLogHandler.LogError(ex.Message, true, ex, MethodBase.GetCurrentMethod());
			}
			catch (WebException exception)
			{
				// The server's error response body is preferred over the exception text, so the
				// caller sees the server's own message.
				jsonResponse.Message = exception.Response != null
					? new StreamReader(exception.Response.GetResponseStream()).ReadToEnd()
					: exception.Message;

				BaseLogHandler.LogError(exception.Message, true, exception, MethodBase.GetCurrentMethod());
			}
			catch (Exception ex)
			{
				jsonResponse.Message = ex.Message;
				BaseLogHandler.LogError(ex.Message, true, ex, MethodBase.GetCurrentMethod());
			}

			return jsonResponse;
		}

		/// <summary>
		/// Returns true when the root DataSources element has at least one DataSource child.
		/// Malformed XML makes LoadXml throw.
		/// </summary>
		private bool IsDataSourceCollection(string datasourceXml)
		{
			var document = new XmlDocument();
			document.LoadXml(datasourceXml);
			return document.SelectSingleNode("/DataSources/DataSource") != null;
		}

		/// <summary>
		/// Lists the analytics accounts for the provider's stored credential. Every failure is
		/// returned as a BadRequest response with ApiStatus true rather than thrown.
		/// </summary>
		public ApiResponse GetAnalyticsAccounts(AnalyticsAccountSettings request)
		{
			try
			{
			    string serviceId = request.ServiceId;

			    // If any of the three checks fails, the exception raised below is caught by the
			    // general catch and returned as BadRequest.
			    var intermediateDBRes = GetIntermediateDBConnectionData();
                if (!intermediateDBRes.Status || !intermediateDBRes.ApiStatus || intermediateDBRes.Data == null)
                {
                    throw new Exception("Intermediate DB connection information is empty");
                }
                // The connection string is stored encrypted and must be decrypted before the
                // writer can use it.
                string decryptedConnectionInfo = new TokenCryptography().Decrypt((intermediateDBRes.Data as ApiIntermediateDBSettings).ConnectionString, EncryptionKeyLength.HashSize256);

                // Passing an empty service and no token arguments selects the third path, so the
                // stored credential may be refreshed and saved here. Without a user, "-1" is used
                // as the user id.
                var providerdata = GetOAuthUserDataForProvider(request.Provider, UserData?.UserId ?? "-1", string.Empty, serviceId, decryptedConnectionInfo);
				if (providerdata != null)
				{
					var accountSettingsHelper = new AnalyticsAccountSettingsHelper(providerdata.Provider);
					string url = accountSettingsHelper.AccountURL();
					var serverHandler = new ServerRequestHandler(providerdata.AccessToken);
					// The request object is sent along with the GET, and the raw result becomes
					// Data.
					var result = serverHandler.MakeDesignerRequest(url, RequestType.GET, request);
					return new ApiResponse
					{
						Status = true,
						ApiStatus = true,
						Data = result,
						StatusCode = HttpStatusCode.OK.ToString(),
						StatusMessage = "List of Accounts has been retrieved successfully"
					};
				}
				else
				{
					// ApiStatus true with Status false reports that the call ran but found no
					// credential for this serviceId.
					return new ApiResponse
					{
						Status = false,
						ApiStatus = true,
						StatusMessage = "Provider not found"
					};
				}
			}
			catch (WebException exception)
			{
				// Covers failures of the provider request and of the token refresh. The server's
				// response body, when present, becomes both the logged text and the returned
				// Message.
				var reader = exception.Response != null?
					new StreamReader(exception.Response.GetResponseStream()).ReadToEnd() : exception.Message;
				BaseLogHandler.LogError(reader, true, exception, MethodBase.GetCurrentMethod());
				return new ApiResponse
				{
					Message = reader, StatusCode = HttpStatusCode.BadRequest.ToString(), ApiStatus = true
				};
			}
			catch (Exception e)
			{
				BaseLogHandler.LogError(e.Message, true, e, MethodBase.GetCurrentMethod());
				return new ApiResponse { ApiStatus = true, StatusCode = HttpStatusCode.BadRequest.ToString(), Message = e.Message };
			}
		}

		/// <summary>
		/// Same flow as GetAnalyticsAccounts. The URL is built from the request by PropertyURL.
		/// </summary>
		public ApiResponse GetAnalyticsProperties(AnalyticsAccountSettings request)
		{
			try
			{
			    string serviceId = request.ServiceId;

			    var intermediateDBRes = GetIntermediateDBConnectionData();
                if (!intermediateDBRes.Status || !intermediateDBRes.ApiStatus || intermediateDBRes.Data == null)
                {
                    throw new Exception("Intermediate DB connection information is empty");
                }
                string decryptedConnectionInfo = new TokenCryptography().Decrypt((intermediateDBRes.Data as ApiIntermediateDBSettings).ConnectionString, EncryptionKeyLength.HashSize256);

                var providerdata = GetOAuthUserDataForProvider(request.Provider, UserData?.UserId ?? "-1", string.Empty, serviceId, decryptedConnectionInfo);
				if (providerdata != null)
				{
					var accountSettingsHelper = new AnalyticsAccountSettingsHelper(providerdata.Provider);
					// Unlike AccountURL, this URL depends on the request's values.
					string url = accountSettingsHelper.PropertyURL(request);
					var serverHandler = new ServerRequestHandler(providerdata.AccessToken);
					var result = serverHandler.MakeDesignerRequest(url, RequestType.GET, request);
					return new ApiResponse
					{
						Status = true,
						ApiStatus = true,
						Data = result,
						StatusCode = HttpStatusCode.OK.ToString(),
						StatusMessage = "List of Properties has been retrieved successfully"
					};
				}
				else
				{
					return new ApiResponse
					{
						Status = false,
						ApiStatus = true,
						StatusMessage = "Provider not found"
					};
				}
			}
			catch (WebException exception)
			{
				var reader = exception.Response != null ?
					new StreamReader(exception.Response.GetResponseStream()).ReadToEnd() : exception.Message;
				BaseLogHandler.LogError(reader, true, exception, MethodBase.GetCurrentMethod());
				return new ApiResponse
				{
					Message = reader,
					StatusCode = HttpStatusCode.BadRequest.ToString(),
					ApiStatus = true
				};
			}
			catch (Exception e)
			{
				BaseLogHandler.LogError(e.Message, true, e, MethodBase.GetCurrentMethod());
				return new ApiResponse { ApiStatus = true, StatusCode = HttpStatusCode.BadRequest.ToString(), Message = e.Message };
			}
		}

		/// <summary>
		/// Same flow as GetAnalyticsAccounts. The URL is built from the request by ViewsURL.
		/// </summary>
		public ApiResponse GetAnalyticsViews(AnalyticsAccountSettings request)
		{
			try
			{
			    string serviceId = request.ServiceId;

			    var intermediateDBRes = GetIntermediateDBConnectionData();
                if (!intermediateDBRes.Status || !intermediateDBRes.ApiStatus || intermediateDBRes.Data == null)
                {
                    throw new Exception("Intermediate DB connection information is empty");
                }
                string decryptedConnectionInfo = new TokenCryptography().Decrypt((intermediateDBRes.Data as ApiIntermediateDBSettings).ConnectionString, EncryptionKeyLength.HashSize256);

                var providerdata = GetOAuthUserDataForProvider(request.Provider, UserData?.UserId ?? "-1", string.Empty, serviceId, decryptedConnectionInfo);
				if (providerdata != null)
				{
					var accountSettingsHelper = new AnalyticsAccountSettingsHelper(providerdata.Provider);
					string url = accountSettingsHelper.ViewsURL(request);
					var serverHandler = new ServerRequestHandler(providerdata.AccessToken);
					var result = serverHandler.MakeDesignerRequest(url, RequestType.GET, request);
					return new ApiResponse
					{
						Status = true,
						ApiStatus = true,
						Data = result,
						StatusCode = HttpStatusCode.OK.ToString(),
						StatusMessage = "List of Views has been retrieved successfully"
					};
				}
				else
				{
					return new ApiResponse
					{
						Status = false, ApiStatus = true, StatusMessage = "Provider not found"
					};
				}
			}
			catch (WebException exception)
			{
				var reader = exception.Response != null
					? new StreamReader(exception.Response.GetResponseStream()).ReadToEnd()
					: exception.Message;
				BaseLogHandler.LogError(reader, true, exception, MethodBase.GetCurrentMethod());
				return new ApiResponse
				{
					Message = reader,
					StatusCode = HttpStatusCode.BadRequest.ToString(),
					ApiStatus = true
				};
			}
			catch (Exception e)
			{
				BaseLogHandler.LogError(e.Message, true, e, MethodBase.GetCurrentMethod());
				return new ApiResponse
				{
					ApiStatus = true,
					StatusCode = HttpStatusCode.BadRequest.ToString(),
					Message = e.Message
				};
			}
		}

        /// <summary>
        /// Loads the dashboard, replaces its name and description with the request's values, then
        /// saves it to the server. Every catch sets ApiStatus to true, so callers read Message and
        /// Status to tell success from failure. When loading leaves DashboardObject null, the
        /// response has ApiStatus true and no message.
        /// </summary>
        public ApiResponse SaveDashboardFromDraftToServer(TemplateRequest request)
        {
            var apiResponse = new ApiResponse();
            try
            {
                // LoadDashboard sets DashboardObject, which the null check and the save below both
                // depend on.
                LoadDashboard(request.DashboardId, false);
                if (DashboardObject != null)
                {
                    DashboardObject.Name = request?.Name;
                    DashboardObject.Description = request?.Description;

                    // The category, public and unlisted flags come from the request. ClientId
                    // comes from this helper's own state.
                    apiResponse = SaveDashboardToServer(request.DashboardId, DashboardObject.Name, DashboardObject.Description, request.CategoryId, null, null, ClientId, request.IsPublic, request.IsUnlisted, false);
                }
                else
                {
                    apiResponse.ApiStatus = true;
                }
            }
            catch (DashboardException ex)
            {
                apiResponse.Message = ex.Message;
                apiResponse.ApiStatus = true;
                BaseLogHandler.LogError(ex.Message, true, ex, MethodBase.GetCurrentMethod());
            }
            catch (WebException exception)
            {
                // As in DeleteDataSource, the server's response body is preferred over the
                // exception text.
                apiResponse.Message = exception.Response != null
                                          ? new StreamReader(exception.Response.GetResponseStream()).ReadToEnd()
                                          : exception.Message;
                apiResponse.ApiStatus = true;
                BaseLogHandler.LogError(exception.Message, true, exception, MethodBase.GetCurrentMethod());
            }
            catch (Exception ex)
            {
                apiResponse.Message = ex.Message;
                apiResponse.ApiStatus = true;
                BaseLogHandler.LogError(ex.Message, true, ex, MethodBase.GetCurrentMethod());
            }
            return apiResponse;
        }

        /// <summary>
        /// Fetches the schema JSON and deserializes it into JalritiaEntitySchemaModel. A non-success
        /// HTTP status throws a WebException from GetResponse.
        /// </summary>
        private JalritiaEntitySchemaModel GetJalritiaSchema(string url)
        {
            // Stays empty only until the body is read.
            string _response = string.Empty;

            // The schema URL is requested as given.
            var _request = (HttpWebRequest)WebRequest.Create(url); HttpWebResponse _httpResponse = (HttpWebResponse)_request.GetResponse();
            // The response is decoded as UTF-8, so non-ASCII characters survive the read.
            System.Text.Encoding _encode = System.Text.Encoding.UTF8;
            // The whole body is read before deserializing, and the reader is disposed when the
            // block ends.
            using (var _stream = new StreamReader(_httpResponse.GetResponseStream(), _encode))
            {
                _response = _stream.ReadToEnd();
            }
            // The JSON is mapped onto JalritiaEntitySchemaModel. Malformed JSON makes the
            // deserializer throw.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<JalritiaEntitySchemaModel>(_response);
        }

        /// <summary>
        /// Builds a comma-separated list from the second '/'-separated segment of each reference's
        /// _self. For example, "entities/Customer" and "entities/Order" give "Customer,Order". Null
        /// or empty lists are skipped, duplicates are kept, and an empty dictionary gives an empty
        /// string.
        /// </summary>
        private string GetEntitySchema(Dictionary<string, List<JalritiaEntityReference>> entities)
        {
            string _entities = string.Empty;
            foreach (var entitylist in entities)
            {
                if (entitylist.Value != null && entitylist.Value.Count > 0)
                {
                    foreach (var entityItem in entitylist.Value)
                    {
                        // A _self with no '/' has no index 1, so Split throws
                        // IndexOutOfRangeException. A leading '/' makes index 1 the first real
                        // segment, for example "/Customer/1" gives "Customer".
                        _entities = _entities + entityItem._self.Split('/')[1] + ",";
                    }
                }
            }
            // Removes the comma left after the last name, so "A,B," becomes "A,B".
            return _entities.TrimEnd(',');
        }
	}
}

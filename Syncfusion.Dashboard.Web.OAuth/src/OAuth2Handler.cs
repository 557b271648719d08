/*
 * Four IOAuth2Handler implementations run the OAuth 2 code flow for Basecamp, Facebook, FreshBooks
 * and Google. Each one reads the RequestParams and ProviderConfiguration given to its constructor.
 * GetAuthenticationUrl builds the consent URL. GetAccessToken exchanges the returned code through
 * Utility.SendRequest and then calls GetUserDetails, which asks MeUrl for the user's email and
 * name, and for the user id everywhere except Google, and writes them onto the same token object.
 * RefreshToken and RevokeAccessToken later work from a stored OAuthUserCredential. Scopes come
 * from per-handler tables keyed by service name.
 */
using Newtonsoft.Json;
using Syncfusion.Dashboard.Web.OAuth.Configuration;
using Syncfusion.Dashboard.Web.OAuth.Model;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Net.Security;
using System.Linq;

namespace Syncfusion.Dashboard.Web.OAuth
{
    #region BaseCamp2
    /// <summary>
    /// Basecamp flow: it uses no scopes, sends type=web_server on both the authorization URL and
    /// the code exchange, and its revoke step makes no request.
    /// </summary>
    public class Basecamp2OAuth2Handler : IOAuth2Handler
    {
        public OAuth2RequestParams RequestParams { get; set; }

        public OAuthConfigurationModel ProviderConfiguration { get; set; }
        private Dictionary<string, string[]> _scope;
        public Basecamp2OAuth2Handler(OAuth2RequestParams requestParams, OAuthConfigurationModel config)
        {
            RequestParams = requestParams;
            ProviderConfiguration = config;
        }

        public string GetAuthenticationUrl()
        {
            // Only RequestParams is checked here. The parameters follow the authorization URL in
            // the order redirect_uri, type, client_id, state, and a null State is sent as an empty
            // value.
            if (RequestParams == null)
            {
                throw new Exception("Required parameters are not set.");
            }
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"{ProviderConfiguration?.AuthorizationUrl}");
            stringBuilder.Append(Utility.GenerateQueryString("redirect_uri", RequestParams.RedirectUrl));
            stringBuilder.Append(Utility.GenerateQueryString("type", "web_server"));
            stringBuilder.Append(Utility.GenerateQueryString("client_id", ProviderConfiguration.ClientId));
            stringBuilder.Append(Utility.GenerateQueryString("state", RequestParams.State ?? ""));
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Builds the code-exchange URL with every parameter in the query string; GetAccessToken
        /// does not use it and posts a form body instead. A null, empty or whitespace code throws
        /// before anything is built.
        /// </summary>
        public string GetTokenUrl(string responseCode)
        {
            if (this.RequestParams == null || string.IsNullOrWhiteSpace(responseCode))
            {
                throw new Exception("Required parameters are not set.");
            }
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"{ProviderConfiguration?.TokenUrl}");
            stringBuilder.Append(Utility.GenerateQueryString("code", responseCode));
            stringBuilder.Append(Utility.GenerateQueryString("client_id", ProviderConfiguration.ClientId));
            stringBuilder.Append(Utility.GenerateQueryString("client_secret", ProviderConfiguration.ClientSecret));
            stringBuilder.Append(Utility.GenerateQueryString("redirect_uri", RequestParams.RedirectUrl));
            stringBuilder.Append(Utility.GenerateQueryString("grant_type", "authorization_code"));
            return stringBuilder.ToString();
        }

        public string GetScope(string service)
        {
            // Basecamp's authorization URL carries no scope, so this handler has none to give.
            throw new NotSupportedException();
        }

        public OAuthTokenResponse GetAccessToken(string responseCode)
        {
            // The token request repeats type=web_server from the authorization URL, together with
            // the same redirect URL.
            var requestBodyParamsModel = new
            {
                code = responseCode,
                client_id = this.ProviderConfiguration.ClientId,
                client_secret = this.ProviderConfiguration.ClientSecret,
                type = "web_server",
                redirect_uri = this.RequestParams.RedirectUrl
            };
            var responseContent = Utility.SendRequest(ProviderConfiguration.TokenUrl, "POST", requestBodyParamsModel, "application/x-www-form-urlencoded");
            var oAuthTokenResponse = Utility.GetTokenResponse(responseContent);
            // TokenType is set to Bearer rather than taken from the response.
            oAuthTokenResponse.TokenType = "Bearer";
            // GetUserDetails writes Email, FullName and UserId onto this same object, so its
            // return value is not needed.
            this.GetUserDetails(oAuthTokenResponse);
            return oAuthTokenResponse;
        }

        public OAuthTokenResponse RefreshToken(string refreshToken, OAuthUserCredential userCredential)
        {
            // Refresh sends type=refresh to TokenRefreshUrl. Unlike GetAccessToken, the result is
            // returned without a TokenType and without user details.
            var requestParams = new
            {
                refresh_token = refreshToken,
                client_id = this.ProviderConfiguration.ClientId,
                client_secret = this.ProviderConfiguration.ClientSecret,
                type = "refresh",
                redirect_uri = this.RequestParams.RedirectUrl
            };

            var responseContent = Utility.SendRequest(ProviderConfiguration.TokenRefreshUrl, "POST", requestParams, "application/x-www-form-urlencoded");
            return Utility.GetTokenResponse(responseContent);
        }

        public OAuthTokenResponse GetUserDetails(OAuthTokenResponse oAuthToken)
        {
            // The new access token is sent as a Bearer header. An empty reply leaves the token
            // object unchanged.
            var headerParams = new List<KeyValuePair<string, string>>();
            headerParams.Add(new KeyValuePair<string, string>("Authorization", $"{"Bearer"} {oAuthToken.AccessToken}"));
            var responseContent = Utility.SendRequest(ProviderConfiguration.MeUrl, "GET", null, headerParams, "application/json");
            if (!string.IsNullOrEmpty(responseContent))
            {
                // Each returned item is matched against these exact strings below, so a key
                // changed here must also change there. FullName gets only the first name.
                var key = new string[] { "identity{.}first_name", "identity{.}id", "identity{.}email_address" };
                List<KeyValuePair<string, string>> userDetails = Utility.GetDataFromJson(key, responseContent);
                userDetails.ForEach(item => {
                    if (item.Key == "identity{.}email_address")
                    {
                        oAuthToken.Email = item.Value;
                    }

                    if (item.Key == "identity{.}first_name")
                    {
                        oAuthToken.FullName = item.Value;
                    }

                    if (item.Key == "identity{.}id")
                    {
                        oAuthToken.UserId = item.Value;
                    }

                });
            }
            return oAuthToken;
        }

        public OAuthValidationResponse RevokeAccessToken(OAuthUserCredential credential)
        {
            // No request is made; revoking always reports success.
            return new OAuthValidationResponse { Status = true };
        }
    }
    #endregion
    #region Facebook
    /// <summary>
    /// Facebook flow: tokens get a fixed two-month expiry instead of a real refresh, and insights
    /// requests can swap the user token for a page token.
    /// </summary>
    public class FacebookOAuth2Handler : IOAuth2Handler
    {
        public OAuth2RequestParams RequestParams { get; set; }

        public OAuthConfigurationModel ProviderConfiguration { get; set; }
        private Dictionary<string, string[]> _scopes;
        public FacebookOAuth2Handler(OAuth2RequestParams requestParams, OAuthConfigurationModel config)
        {
            RequestParams = requestParams;
            ProviderConfiguration = config;
            // Scope table keyed by service name. Lookups use the default case-sensitive comparer,
            // so a service name that differs only in case gets an empty scope.
            _scopes = new Dictionary<string, string[]>();
            _scopes.Add("facebook", new string[] { "email", "user_friends", "user_posts", "user_photos", "user_tagged_places", "user_likes", "user_events", "manage_pages", "read_insights", "pages_show_list" });
            _scopes.Add("instagram", new string[] { "instagram_basic", "instagram_manage_comments", "instagram_manage_insights" });
            _scopes.Add("instagrambusiness", new string[] { "instagram_basic", "instagram_manage_comments", "instagram_manage_insights" });
            _scopes.Add("facebookads", new string[] { "ads_read", "leads_retrieval", "pages_show_list", "read_audience_network_insights", "read_insights", "read_page_mailboxes" });
        }

        public OAuthTokenResponse GetAccessToken(string responseCode)
        {
            var parameters = new OAuthClientRequestModel
            {
                Code = responseCode,
                ClientId = this.ProviderConfiguration.ClientId,
                ClientSecret = this.ProviderConfiguration.ClientSecret,
                GrantType = "authorization_code",
                RedirectUri = this.RequestParams.RedirectUrl
            };
            // The code exchange goes out as a GET with the request model, unlike the POST the
            // other handlers use.
            var responseContent = Utility.SendRequest(ProviderConfiguration.TokenUrl, "GET", parameters, "application/json");
            var oAuthTokenResponse = Utility.GetTokenResponse(responseContent);
            // Title-cases the provider's token type, so bearer becomes Bearer. A null TokenType
            // makes ToTitleCase throw ArgumentNullException.
            oAuthTokenResponse.TokenType = CultureInfo.InvariantCulture.TextInfo.ToTitleCase(oAuthTokenResponse.TokenType);
            this.GetUserDetails(oAuthTokenResponse);
            return oAuthTokenResponse;
        }

        /// <summary>
        /// Takes the page id from the path segment just before an insights segment. If one is
        /// found, it asks the Graph API for that page's own access token, using the user's token to
        /// authorize. For a path /12345/insights/page_views the segments are /, 12345/, insights/
        /// and page_views, so the page id is 12345.
        /// </summary>
        public OAuthTokenResponse GetPageAccessToken(OAuthUserCredential userCredential, string requestUrl)
        {
            // A requestUrl that is not an absolute URI makes the Uri constructor throw
            // UriFormatException.
            var arr = new Uri(requestUrl).Segments;
            string pageId = "";

            for(int i = 0; i < arr.Length; i++)
            {
                // Both spellings are needed because Uri.Segments keeps the trailing slash on every
                // segment except the last, so insights at the end of the path has none.
                if(arr[i] == "insights/" || arr[i] == "insights")
                {
                    // Strips the trailing slash from the previous segment. For the path /insights
                    // that segment is the root /, which leaves an empty id and takes the fallback
                    // below.
                    pageId = arr[i-1].Substring(0, arr[i-1].Length - 1);
                    break;
                }
            }

            if (pageId == "")
            {
                // With no page id, the user's own token is returned as a Bearer token and no
                // request is made.
                return new OAuthTokenResponse { AccessToken = userCredential.AccessToken, TokenType = "Bearer" };
            }

            // Only the access_token field is requested, and the reply is parsed with the same
            // GetTokenResponse used for a code exchange.
            var apiUrl = $"https://graph.facebook.com/{pageId}?fields=access_token";

            var headerParams = new List<KeyValuePair<string, string>>();
            headerParams.Add(new KeyValuePair<string, string>("Authorization", $"{"Bearer"} {userCredential.AccessToken}"));

            var responseContent = Utility.SendRequest(apiUrl, "GET", null, headerParams, "application/json");
            var oAuthTokenResponse = Utility.GetTokenResponse(responseContent);
            oAuthTokenResponse.TokenType = "Bearer";

            return oAuthTokenResponse;
        }

        public string GetAuthenticationUrl()
        {
            if (RequestParams == null)
            {
                throw new Exception("Required parameters are not set.");
            }
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"{ProviderConfiguration?.AuthorizationUrl}");
            // GetScope gets Service unchecked, so a null Service throws ArgumentNullException from
            // ContainsKey. An unknown service sends an empty scope.
            stringBuilder.Append(Utility.GenerateQueryString("scope", GetScope(RequestParams.Service)));
            stringBuilder.Append(Utility.GenerateQueryString("response_type", "code"));
            stringBuilder.Append(Utility.GenerateQueryString("client_id", this.ProviderConfiguration.ClientId));
            stringBuilder.Append(Utility.GenerateQueryString("redirect_uri", RequestParams.RedirectUrl));
            // rerequest asks Facebook to show the dialog again for permissions the user declined
            // earlier.
            stringBuilder.Append(Utility.GenerateQueryString("auth_type", "rerequest"));
            if (!string.IsNullOrEmpty(RequestParams.LoginAs))
            {
                // login_hint is sent only when LoginAs has a value.
                stringBuilder.Append(Utility.GenerateQueryString("login_hint", RequestParams.LoginAs));
            }
            stringBuilder.Append(Utility.GenerateQueryString("state", RequestParams.State ?? ""));
            return stringBuilder.ToString();
        }

        public string GetScope(string service)
        {
            // The scopes for one service are joined with single spaces; a service that is not in
            // the table yields an empty string.
            return _scopes.ContainsKey(service) ? string.Join(" ", _scopes[service]) : "";
        }
        public OAuthTokenResponse GetUserDetails(OAuthTokenResponse oAuthToken)
        {
            var headerParams = new List<KeyValuePair<string, string>>();
            headerParams.Add(new KeyValuePair<string, string>("Authorization", $"{"Bearer"} {oAuthToken.AccessToken}"));
            var responseContent = Utility.SendRequest(ProviderConfiguration.MeUrl, "GET", null, headerParams, "application/json");
            if (!string.IsNullOrEmpty(responseContent))
            {
                // These keys are top-level fields of the MeUrl reply and are compared verbatim
                // below.
                var key = new string[] { "email", "name", "id" };
                List<KeyValuePair<string, string>> userDetails = Utility.GetDataFromJson(key, responseContent);
                userDetails.ForEach(item =>
                {
                    if (item.Key == "email")
                    {
                        oAuthToken.Email = item.Value;
                    }

                    if (item.Key == "name")
                    {
                        oAuthToken.FullName = item.Value;
                    }

                    if (item.Key == "id")
                    {
                        oAuthToken.UserId = item.Value;
                    }

                });
            }
            // ExpiresIn is not read from the provider. It is set to the number of seconds in the
            // next two calendar months: 59 days gives 5097600 and 62 days gives 5356800.
            // Math.Round removes the sub-second gap between the two DateTime.Now calls.
            oAuthToken.ExpiresIn = Math.Round((DateTime.Now.AddMonths(2) - DateTime.Now).TotalSeconds).ToString();
            return oAuthToken;
        }

        public OAuthTokenResponse RefreshToken(string refreshToken, OAuthUserCredential userCredential)
        {
            // No request is made. The stored access token is handed back with a fresh two-month
            // ExpiresIn and with no TokenType or RefreshToken.
            var oAuthTokenResponse = new OAuthTokenResponse
            {
                AccessToken = userCredential.AccessToken,
                ExpiresIn = Math.Round((DateTime.Now.AddMonths(2) - DateTime.Now).TotalSeconds).ToString()
            };

            return oAuthTokenResponse;
        }

        public OAuthValidationResponse RevokeAccessToken(OAuthUserCredential credential)
        {
            var validationResult = new OAuthValidationResponse();
            try
            {
                var headerParams = new List<KeyValuePair<string, string>>();
                headerParams.Add(new KeyValuePair<string, string>("Authorization", $"{"Bearer"} {credential.AccessToken}"));
                // TokenRevokeUrl is a format string filled with the stored UserId, which
                // GetUserDetails set from the id field. The stored access token authorizes the
                // DELETE.
                var responseContent = Utility.SendRequest(string.Format(ProviderConfiguration.TokenRevokeUrl, credential.UserId), "DELETE", null, headerParams, "application/json");
                validationResult.Status = true;
                validationResult.Data = "Successfully revoked";
            }
            catch (WebException webException)
            {
                // Any failure is returned in Data instead of being thrown, and Status keeps its
                // default.
                validationResult.Data = webException.Message;
            }
            catch (Exception exception)
            {
                validationResult.Data = exception.Message;
            }
            return validationResult;
        }
    }
    #endregion
    #region FreshBooks
    /// <summary>
    /// FreshBooks flow: JSON token requests carry an Api-Version header, one fixed scope is used,
    /// and a refresh writes the new refresh token back into the caller's credential.
    /// </summary>
    public class FreshBooksOAuth2Handler : IOAuth2Handler
    {
        private string[] _scopes;

        public OAuth2RequestParams RequestParams { get; set; }

        public OAuthConfigurationModel ProviderConfiguration { get; set; }
        public FreshBooksOAuth2Handler(OAuth2RequestParams requestParams, OAuthConfigurationModel config)
        {
            RequestParams = requestParams;
            ProviderConfiguration = config;
            // The single scope used for every service.
            _scopes = new string[] { "profile:write" };
        }

        public OAuthTokenResponse GetAccessToken(string responseCode)
        {
            var parameters = new OAuthClientRequestModel()
            {
                Code = responseCode,
                RedirectUri = RequestParams.RedirectUrl,
                ClientId = this.ProviderConfiguration.ClientId,
                ClientSecret = this.ProviderConfiguration.ClientSecret,
                GrantType = "authorization_code"
            };
            var headerParams = new List<KeyValuePair<string, string>>();
            // The same Api-Version header also goes on the refresh and MeUrl requests.
            headerParams.Add(new KeyValuePair<string, string>("Api-Version", "alpha"));
            headerParams.Add(new KeyValuePair<string, string>("Content-Type", "application/json"));
            // Unlike the other handlers' code exchanges, this one sends extra headers.
            // Content-Type is given both as a header and through the content-type argument.
            var responseContent = Utility.SendRequest(ProviderConfiguration.TokenUrl, "POST", parameters, headerParams, "application/json");
            var oAuthTokenResponse = Utility.GetTokenResponse(responseContent);
            oAuthTokenResponse.TokenType = "Bearer";
            this.GetUserDetails(oAuthTokenResponse);
            return oAuthTokenResponse;
        }

        public string GetAuthenticationUrl()
        {
            if (this.RequestParams == null)
            {
                throw new Exception("Required parameters are not set.");
            }
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"{ProviderConfiguration?.AuthorizationUrl}");
            stringBuilder.Append(Utility.GenerateQueryString("scope", GetScope(RequestParams.Service)));
            stringBuilder.Append(Utility.GenerateQueryString("client_id", ProviderConfiguration.ClientId));
            stringBuilder.Append(Utility.GenerateQueryString("response_type", "code"));
            stringBuilder.Append(Utility.GenerateQueryString("redirect_uri", RequestParams.RedirectUrl));
            stringBuilder.Append(Utility.GenerateQueryString("state", RequestParams.State ?? ""));
            return stringBuilder.ToString();
        }

        public string GetScope(string service)
        {
            // The service argument is ignored, so every request asks for the same scope.
            return string.Join(" ", _scopes);
        }

        /// <summary>
        /// Joins first and last name with no space between them; the id goes to UserId, which
        /// revoke reads.
        /// </summary>
        public OAuthTokenResponse GetUserDetails(OAuthTokenResponse oAuthToken)
        {
            var headerParams = new List<KeyValuePair<string, string>>();
            var firstName = string.Empty;
            var lastName = string.Empty;
            headerParams.Add(new KeyValuePair<string, string>("Authorization", $"{"Bearer"} {oAuthToken.AccessToken}"));
            headerParams.Add(new KeyValuePair<string, string>("Api-Version", "alpha"));
            // An empty reply leaves the token untouched, including FullName.
            var responseContent = Utility.SendRequest(ProviderConfiguration.MeUrl, "GET", null, headerParams, "application/json");
            if (!string.IsNullOrEmpty(responseContent))
            {
                string[] key = new string[] { "response{.}first_name", "response{.}last_name", "response{.}id", "response{.}email" };
                var userDetails = Utility.GetDataFromJson(key, responseContent);
                // firstName and lastName are locals captured by the lambda. They are combined only
                // after all items have been seen.
                userDetails.ForEach(item => {

                    switch (item.Key)
                    {
                        case "response{.}first_name":
                            firstName = item.Value;
                            break;
                        case "response{.}last_name":
                            lastName = item.Value;
                            break;
                        case "response{.}email":
                            oAuthToken.Email = item.Value;
                            break;
                        case "response{.}id":
                            oAuthToken.UserId = item.Value;
                            break;
                    };

                });
                // First and last name are joined by one space and trimmed: A and B give A B, a
                // missing last name gives A, and both missing give an empty string.
                oAuthToken.FullName = (firstName + " " + lastName).Trim();
            }

            return oAuthToken;
        }

        public OAuthTokenResponse RefreshToken(string refreshToken, OAuthUserCredential userCredential)
        {
            // The refresh request reuses the redirect URL along with the client credentials and
            // the refresh_token grant.
            var parameters = new OAuthClientRequestModel()
            {
                RefreshToken = refreshToken,
                RedirectUri = RequestParams.RedirectUrl,
                ClientId = this.ProviderConfiguration.ClientId,
                ClientSecret = this.ProviderConfiguration.ClientSecret,
                GrantType = "refresh_token"
            };
            var headerParams = new List<KeyValuePair<string, string>>();
            headerParams.Add(new KeyValuePair<string, string>("Api-Version", "alpha"));
            headerParams.Add(new KeyValuePair<string, string>("Content-Type", "application/json"));
            var responseContent = Utility.SendRequest(ProviderConfiguration.TokenUrl, "POST", parameters, headerParams, "application/json");
            var oAuthTokenResponse = Utility.GetTokenResponse(responseContent);
            // The caller's credential is overwritten with the response's refresh token even when
            // the response has none. The token type is fixed to Bearer afterwards.
            userCredential.RefreshToken = oAuthTokenResponse.RefreshToken;
            oAuthTokenResponse.TokenType = "Bearer";
            return oAuthTokenResponse;
        }

        public OAuthValidationResponse RevokeAccessToken(OAuthUserCredential credential)
        {
            var validationResult = new OAuthValidationResponse();
            try
            {
                var headerParams = new List<KeyValuePair<string, string>>();
                headerParams.Add(new KeyValuePair<string, string>("Authorization", $"{"Bearer"} {credential.AccessToken}"));
                // As with Facebook, the revoke URL is filled with the UserId that GetUserDetails
                // stored.
                var responseContent = Utility.SendRequest(string.Format(ProviderConfiguration.TokenRevokeUrl, credential.UserId), "DELETE", null, headerParams, "application/json");
                validationResult.Status = true;
                validationResult.Data = "Successfully revoked";
            }
            catch (WebException customException)
            {
                // Only a WebException becomes a failed result; any other exception from the
                // request reaches the caller.
                validationResult.Data = customException.Message;
            }
            return validationResult;
        }
    }
    #endregion
    #region Google
    /// <summary>
    /// Google flow: offline access with forced consent so that a refresh token is issued, scopes
    /// that can merge several services, and a revoke that targets the refresh token.
    /// </summary>
    public class GoogleOAuth2Handler : IOAuth2Handler
    {
        private Dictionary<string, string[]> _scope;
        public OAuth2RequestParams RequestParams { get; set; }

        public OAuthConfigurationModel ProviderConfiguration { get; set; }
        public GoogleOAuth2Handler(OAuth2RequestParams requestParams, OAuthConfigurationModel config)
        {
            RequestParams = requestParams;
            ProviderConfiguration = config;
            // Scope table keyed by service name. Every entry starts with email and
            // userinfo.profile, which GetScopes de-duplicates when services are combined.
            _scope = new Dictionary<string, string[]>();
            _scope.Add("gmail", new string[] { "email", "https://www.googleapis.com/auth/userinfo.profile", "https://www.googleapis.com/auth/gmail.readonly", "https://www.googleapis.com/auth/gmail.metadata" });
            _scope.Add("drive", new string[] { "email", "https://www.googleapis.com/auth/userinfo.profile", "https://www.googleapis.com/auth/drive.metadata.readonly", "https://www.googleapis.com/auth/drive.readonly" });
            _scope.Add("calendar", new string[] { "email", "https://www.googleapis.com/auth/userinfo.profile", "https://www.googleapis.com/auth/calendar.readonly" });
            _scope.Add("analytics", new string[] { "email", "https://www.googleapis.com/auth/userinfo.profile", "https://www.googleapis.com/auth/analytics.readonly", "https://www.googleapis.com/auth/adsense.readonly", "https://www.googleapis.com/auth/youtube.readonly", "https://www.googleapis.com/auth/youtubepartner" });
            _scope.Add("youtube", new string[] { "email", "https://www.googleapis.com/auth/userinfo.profile", "https://www.googleapis.com/auth/yt-analytics-monetary.readonly", "https://www.googleapis.com/auth/yt-analytics.readonly", "https://www.googleapis.com/auth/youtube.readonly", "https://www.googleapis.com/auth/youtubepartner" });
            _scope.Add("googleplus", new string[] { "email", "https://www.googleapis.com/auth/userinfo.profile", "https://www.googleapis.com/auth/plus.me", "https://www.googleapis.com/auth/userinfo.email" });
            _scope.Add("bigquery", new string[] { "email", "https://www.googleapis.com/auth/userinfo.profile", "https://www.googleapis.com/auth/cloud-platform.read-only" });
            _scope.Add("admindir", new string[] { "email", "https://www.googleapis.com/auth/userinfo.profile", "https://www.googleapis.com/auth/admin.directory.customer.readonly", "https://www.googleapis.com/auth/admin.directory.device.chromeos.readonly", "https://www.googleapis.com/auth/admin.directory.device.mobile.readonly", "https://www.googleapis.com/auth/admin.directory.domain.readonly", "https://www.googleapis.com/auth/admin.directory.group.member.readonly", "https://www.googleapis.com/auth/admin.directory.group.readonly", "https://www.googleapis.com/auth/admin.directory.notifications", "https://www.googleapis.com/auth/admin.directory.orgunit.readonly", "https://www.googleapis.com/auth/admin.directory.resource.calendar.readonly", "https://www.googleapis.com/auth/admin.directory.rolemanagement.readonly", "https://www.googleapis.com/auth/admin.directory.user.alias.readonly", "https://www.googleapis.com/auth/admin.directory.user.readonly", "https://www.googleapis.com/auth/admin.directory.userschema.readonly" });
            _scope.Add("adsense", new string[] { "email", "https://www.googleapis.com/auth/userinfo.profile", "https://www.googleapis.com/auth/adsense.readonly" });
            _scope.Add("searchconsole", new string[] { "email", "https://www.googleapis.com/auth/userinfo.profile", "https://www.googleapis.com/auth/webmasters.readonly" });
        }

        public string GetAuthenticationUrl()
        {
            if (RequestParams == null)
            {
                throw new Exception("Required parameters are not set.");
            }
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"{ProviderConfiguration?.AuthorizationUrl}");
            // A single Service takes priority. The union over RequestParams.Services is used only
            // when Service is null or empty.
            stringBuilder.Append(Utility.GenerateQueryString("scope", !string.IsNullOrEmpty(RequestParams.Service) ? GetScope(RequestParams.Service) : GetScopes()));
            // Offline access makes Google return a refresh token, and prompt=consent shows the
            // consent screen each time so that the refresh token is issued again on later
            // sign-ins.
            stringBuilder.Append(Utility.GenerateQueryString("access_type", "offline"));
            stringBuilder.Append(Utility.GenerateQueryString("redirect_uri", RequestParams.RedirectUrl));
            stringBuilder.Append(Utility.GenerateQueryString("response_type", "code"));
            stringBuilder.Append(Utility.GenerateQueryString("client_id", ProviderConfiguration.ClientId));
            stringBuilder.Append(Utility.GenerateQueryString("prompt", "consent"));
            // include_granted_scopes lets the new grant also cover scopes the user granted this
            // client before.
            stringBuilder.Append(Utility.GenerateQueryString("include_granted_scopes", "true"));
            if (!string.IsNullOrEmpty(RequestParams.LoginAs))
            {
                stringBuilder.Append(Utility.GenerateQueryString("login_hint", RequestParams.LoginAs));
            }

            stringBuilder.Append(Utility.GenerateQueryString("state", RequestParams.State ?? ""));


            return stringBuilder.ToString();
        }

        public string GetTokenUrl(string responseCode)
        {
            // Builds the same query-string token URL as Basecamp's. GetAccessToken posts a form
            // body and does not call this.
            if (this.RequestParams == null || string.IsNullOrWhiteSpace(responseCode))
            {
                throw new Exception("Required parameters are not set.");
            }
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"{ProviderConfiguration?.TokenUrl}");
            stringBuilder.Append(Utility.GenerateQueryString("code", responseCode));
            stringBuilder.Append(Utility.GenerateQueryString("client_id", ProviderConfiguration.ClientId));
            stringBuilder.Append(Utility.GenerateQueryString("client_secret", ProviderConfiguration.ClientSecret));
            stringBuilder.Append(Utility.GenerateQueryString("redirect_uri", RequestParams.RedirectUrl));
            stringBuilder.Append(Utility.GenerateQueryString("grant_type", "authorization_code"));
            return stringBuilder.ToString();
        }

        public string GetScope(string service)
        {
            // The lookup is case-sensitive, so an unmatched or differently cased service yields an
            // empty scope. A null service throws ArgumentNullException.
            return _scope.ContainsKey(service) ? string.Join(" ", _scope[service]) : "";
        }

        public string GetScopes()
        {
            // Returns an empty string when Services is null. Unknown names are skipped and
            // Distinct drops repeats: gmail (4 scopes) plus calendar (3 scopes) share email and
            // userinfo.profile, leaving 5.
            string scopes = string.Empty;
            if (RequestParams.Services != null)
            {
                var scopeList = new List<string>();
                RequestParams.Services.ForEach(service => {
                    if (_scope.ContainsKey(service))
                    {
                        scopeList.AddRange(_scope[service]);
                    }
                });
                scopes = string.Join(" ", scopeList.Distinct());
            }
            return scopes;
        }

        public OAuthTokenResponse GetAccessToken(string responseCode)
        {
            var parameters = new OAuthClientRequestModel
            {
                Code = responseCode,
                ClientId = this.ProviderConfiguration.ClientId,
                ClientSecret = this.ProviderConfiguration.ClientSecret,
                GrantType = "authorization_code",
                RedirectUri = this.RequestParams.RedirectUrl
            };
            // Unlike Facebook, the token type from the response is kept as it is.
            var responseContent = Utility.SendRequest(ProviderConfiguration.TokenUrl, "POST", parameters, "application/x-www-form-urlencoded");
            var oAuthTokenResponse = Utility.GetTokenResponse(responseContent);
            // GetUserDetails fills Email and FullName on this same object.
            this.GetUserDetails(oAuthTokenResponse);
            return oAuthTokenResponse;
        }

        public OAuthTokenResponse RefreshToken(string refreshToken, OAuthUserCredential userCredential)
        {
            var parameters = new OAuthClientRequestModel()
            {
                ClientId = ProviderConfiguration.ClientId,
                ClientSecret = ProviderConfiguration.ClientSecret,
                GrantType = "refresh_token",
                RefreshToken = refreshToken
            };
            var responseContent = Utility.SendRequest(ProviderConfiguration.TokenRefreshUrl, "POST", parameters, "application/x-www-form-urlencoded");
            var responseToken = Utility.GetTokenResponse(responseContent);
            // When the refresh reply has no refresh token, the one passed in is kept, so a caller
            // storing the result still has one for the next refresh.
            if (string.IsNullOrEmpty(responseToken.RefreshToken))
                responseToken.RefreshToken = refreshToken;
            return responseToken;
        }
        public OAuthTokenResponse GetUserDetails(OAuthTokenResponse oAuthToken)
        {
            var headerParams = new List<KeyValuePair<string, string>>();
            headerParams.Add(new KeyValuePair<string, string>("Authorization", $"{"Bearer"} {oAuthToken.AccessToken}"));
            var responseContent = Utility.SendRequest(ProviderConfiguration.MeUrl, "GET", null, headerParams, "application/json");
            if (!string.IsNullOrEmpty(responseContent))
            {
                // Only email and display name are read, so UserId is not set for Google; revoke
                // uses the refresh token instead.
                var key = new string[] { "emails{.}value", "displayName" };
                List<KeyValuePair<string, string>> userDetails = Utility.GetDataFromJson(key, responseContent);
                userDetails.ForEach(item =>
                {
                    if (item.Key == "emails{.}value")
                    {
                        oAuthToken.Email = item.Value;
                    }

                    if (item.Key == "displayName")
                    {
                        oAuthToken.FullName = item.Value;
                    }

                });
            }

            return oAuthToken;
        }

        public OAuthValidationResponse RevokeAccessToken(OAuthUserCredential credential)
        {
            var revokeResponse = new OAuthValidationResponse();
            try
            {
                // TokenRevokeUrl is filled with the stored refresh token and called with GET.
                // Errors of any kind end up in Data, with Status left unset.
                var responseContent = Utility.SendRequest(string.Format(ProviderConfiguration.TokenRevokeUrl, credential.RefreshToken), "GET", null, "application/x-www-form-urlencoded");
                revokeResponse.Status = true;
                revokeResponse.Data = "Successfully revoked";
            }
            catch (WebException webException)
            {
                revokeResponse.Data = webException.Message;
            }
            catch (Exception exception)
            {
                revokeResponse.Data = exception.Message;
            }
            return revokeResponse;
        }
    }
    #endregion
}

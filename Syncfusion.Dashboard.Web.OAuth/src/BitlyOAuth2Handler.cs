/*
 * Connects to Bitly through an OAuth 2 code exchange whose token response is read as a query
 * string rather than JSON. GetAccessToken builds the token object itself: it stores the access
 * token as the refresh token too and fixes the token type and expiry. GetUserDetails then replaces
 * the name with the one returned by the profile URL. RefreshToken makes no request and reissues
 * the stored access token. RevokeAccessToken substitutes the stored refresh token into the revoke
 * URL.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Syncfusion.Dashboard.Web.OAuth.Configuration;
using Syncfusion.Dashboard.Web.OAuth.Model;
namespace Syncfusion.Dashboard.Web.OAuth
{
    /// <summary>
    /// To check the Bitly OAuth Token
    /// </summary>
    public class BitlyOAuth2Handler : IOAuth2Handler
    {
        /// <summary>
        /// To get the request params
        /// </summary>
        public OAuth2RequestParams RequestParams { get; set; }
        /// <summary>
        /// To get the configuration model
        /// </summary>
        public OAuthConfigurationModel ProviderConfiguration { get; set; }
        /// <summary>
        /// To initialize the request params and all
        /// </summary>
        /// <param name="requestParams"></param>
        /// <param name="config"></param>
        public BitlyOAuth2Handler(OAuth2RequestParams requestParams, OAuthConfigurationModel config)
        {
            RequestParams = requestParams;
            ProviderConfiguration = config;
        }
        /// <summary>
        /// To gets the authentication url
        /// </summary>
        /// <returns></returns>
        public string GetAuthenticationUrl()
        {
            // Only RequestParams is checked. No scope is added, so GetScope, which throws, is not
            // used here.
            if (RequestParams == null)
                throw new Exception("Required parameters are not set.");

            var authorizationUrl = new StringBuilder();
            authorizationUrl.Append(ProviderConfiguration?.AuthorizationUrl);
            authorizationUrl.Append(Utility.GenerateQueryString("redirect_uri", RequestParams.RedirectUrl));
            authorizationUrl.Append(Utility.GenerateQueryString("response_type", "code"));
            authorizationUrl.Append(Utility.GenerateQueryString("client_id", ProviderConfiguration.ClientId));
            authorizationUrl.Append(Utility.GenerateQueryString("state", RequestParams.State ?? string.Empty));
            return authorizationUrl.ToString();
        }
        /// <summary>
        /// To gets the scope
        /// </summary>
        /// <param name="service"></param>
        /// <returns></returns>
        public string GetScope(string service)
        {
            // Always throws NotSupportedException, and nothing in this class calls it.
            throw new NotSupportedException();
        }
        /// <summary>
        /// To gets the OAuth token response
        /// </summary>
        /// <param name="responseCode"></param>
        /// <returns></returns>
        public OAuthTokenResponse GetAccessToken(string responseCode)
        {
            // No GrantType is set here. Only the code, the client credentials and the redirect URI
            // go in the form body.
            var data = new OAuthClientRequestModel
            {
                Code = responseCode,
                ClientId = ProviderConfiguration.ClientId,
                ClientSecret = ProviderConfiguration.ClientSecret,
                RedirectUri = RequestParams.RedirectUrl
            };
            var status = Utility.SendRequest(ProviderConfiguration.TokenUrl, "POST", data, "application/x-www-form-urlencoded");
            // The response body is parsed as URL query parameters: access_token gives the token
            // and login gives an initial FullName, which GetUserDetails may overwrite.
            var accessToken = Utility.GetValueFromQueryString(status, "access_token");
            // The access token is also stored as the refresh token. This means the value later
            // passed to RefreshToken and used in RevokeAccessToken is the access token itself.
            var authToken = new OAuthTokenResponse
            {
                AccessToken = accessToken,
                RefreshToken = accessToken,
                FullName = Utility.GetValueFromQueryString(status, "login")
            };
            authToken.TokenType = "Bearer";
            // The token type and expiry are fixed strings, not values read from the response.
            authToken.ExpiresIn = "31556952";
            // This runs after the token fields are set because the profile request authorizes with
            // AccessToken, and it updates authToken in place.
            GetUserDetails(authToken);
            return authToken;
        }
        /// <summary>
        /// To gets the refresh access token
        /// </summary>
        /// <param name="refreshToken"></param>
        /// <param name="userCredential"></param>
        /// <returns></returns>
#pragma warning disable
        public OAuthTokenResponse RefreshToken(string refreshToken, OAuthUserCredential userCredential)
#pragma warning restore
        {
            // No provider call is made. The access token already held in userCredential, which
            // must be non-null, is returned with the same fixed type and expiry as GetAccessToken,
            // so the caller keeps using the original token.
            var response = new OAuthTokenResponse
            {
                AccessToken = userCredential.AccessToken,
                TokenType = "Bearer",
                ExpiresIn = "31556952"
            };
            return response;
        }
        /// <summary>
        /// To gets the user details
        /// </summary>
        /// <param name="oAuthToken"></param>
        /// <returns></returns>
        public OAuthTokenResponse GetUserDetails(OAuthTokenResponse oAuthToken)
        {
            var headers = new List<KeyValuePair<string, string>>();
            headers.Add(new KeyValuePair<string, string>("Authorization", string.Format("{0} {1}", "Bearer", oAuthToken.AccessToken)));
            var result = Utility.SendRequest(ProviderConfiguration.MeUrl, "GET", null, headers, "application/json");
            if (!string.IsNullOrEmpty(result))
            {
                // Only the top-level name key is requested. When present, it replaces the
                // login-based FullName set in GetAccessToken, and an empty body leaves that value
                // in place.
                Utility.GetDataFromJson(new[] { "name" }, result).ForEach(item =>
                {
                    if (item.Key == "name")
                        oAuthToken.FullName = item.Value;
                });
            }
            return oAuthToken;
        }
        /// <summary>
        /// To revoke the token
        /// </summary>
        /// <param name="credential"></param>
        /// <returns></returns>
        public OAuthValidationResponse RevokeAccessToken(OAuthUserCredential credential)
        {
            var validaationResponse = new OAuthValidationResponse();
            try
            {
                string data = null;
                // TokenRevokeUrl is a format string whose {0} placeholder receives
                // credential.RefreshToken, which GetAccessToken set to the access token. The GET
                // carries no body and its response is ignored, so reaching the next line counts as
                // success.
                Utility.SendRequest(string.Format(ProviderConfiguration.TokenRevokeUrl, credential.RefreshToken), "GET", data,
                    "application/x-www-form-urlencoded");
                validaationResponse.Status = true;
                validaationResponse.Data = "Successfully revoked";
            }
            catch (System.Net.WebException webEx)
            {
                // Any exception becomes a failed result with its message in Data, and Status stays
                // unset.
                validaationResponse.Data = webEx.Message;
            }
            catch (Exception e)
            {
                validaationResponse.Data = e.Message;
            }
            return validaationResponse;
        }
    }
}

/*
 * Connects to Buffer using the OAuth 2 authorization-code flow, treating tokens as lasting one
 * year. GetAuthenticationUrl adds the scope from GetScope. GetAccessToken exchanges the code at
 * TokenUrl and passes the result to GetUserDetails, which loads the profile id into FullName,
 * stamps a one-year expiry and normalizes the token type. RefreshToken contacts no one: it
 * reissues the stored access token with a fresh one-year expiry. RevokeAccessToken puts the access
 * token into the revoke URL.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Syncfusion.Dashboard.Web.OAuth.Configuration;
using Syncfusion.Dashboard.Web.OAuth.Model;
namespace Syncfusion.Dashboard.Web.OAuth
{
    /// <summary>
    /// To check the Buffer authorized user
    /// </summary>
#pragma warning disable
    internal class BufferOAuth2Handler : IOAuth2Handler
#pragma warning restore
    {
        /// <summary>
        /// To get and set the request params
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
        public BufferOAuth2Handler(OAuth2RequestParams requestParams, OAuthConfigurationModel config)
        {
            ProviderConfiguration = config;
            RequestParams = requestParams;
        }
        /// <summary>
        /// To gets the OAuth access token
        /// </summary>
        /// <param name="responseCode"></param>
        /// <returns></returns>
        public OAuthTokenResponse GetAccessToken(string responseCode)
        {
            var request = new OAuthClientRequestModel
            {
                Code = responseCode,
                ClientId = ProviderConfiguration.ClientId,
                ClientSecret = ProviderConfiguration.ClientSecret,
                GrantType = "authorization_code",
                RedirectUri = RequestParams.RedirectUrl,
            };

            var result = Utility.SendRequest(ProviderConfiguration.TokenUrl, "POST", request,
                "application/x-www-form-urlencoded");
            var authToken = Utility.GetTokenResponse(result);
            // Updates authToken in place, so its return value is not needed.
            GetUserDetails(authToken);
            return authToken;
        }
        /// <summary>
        /// To gets the Authentication url
        /// </summary>
        /// <returns></returns>
#pragma warning disable
        public string GetAuthenticationUrl()
#pragma warning restore
        {
            // The scope is included in this URL, taking GetScope's value, which is null.
            if (RequestParams == null)
                throw new Exception("Required parameters are not set.");

            var authorizationUrl = new StringBuilder();
            authorizationUrl.Append(ProviderConfiguration?.AuthorizationUrl);
            authorizationUrl.Append(Utility.GenerateQueryString("scope", GetScope(RequestParams.Service)));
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
            // The scope is null for every service.
            return null;
        }
        /// <summary>
        /// To gets the OAuth token response
        /// </summary>
        /// <param name="refreshToken"></param>
        /// <param name="userCredential"></param>
        /// <returns></returns>
#pragma warning disable
        public OAuthTokenResponse RefreshToken(string refreshToken, OAuthUserCredential userCredential)
#pragma warning restore
        {
            // No request is made. The stored access token from userCredential, which must be
            // non-null, comes back with an expiry counted from now, so refreshing only extends the
            // recorded lifetime.
            var response = new OAuthTokenResponse
            {
                AccessToken = userCredential.AccessToken,
                ExpiresIn = Math.Round(((DateTime.Now.AddYears(1))-DateTime.Now).TotalSeconds).ToString()
            };
            // TokenType is never set on this new object, so the empty check matches and the type
            // always becomes "Bearer". Because & binds tighter than ||, the last clause means
            // "bearer" together with a non-empty token.
            if (response.TokenType == "app" || string.IsNullOrEmpty(response.TokenType) || response.TokenType == "bearer" & !string.IsNullOrEmpty(response.AccessToken))
                response.TokenType = "Bearer";
            return response;
        }
        /// <summary>
        /// To revoke access token
        /// </summary>
        /// <param name="credential"></param>
        /// <returns></returns>
        public OAuthValidationResponse RevokeAccessToken(OAuthUserCredential credential)
        {
            var validaationResponse = new OAuthValidationResponse();
            try
            {
                var data = new { };
                // TokenRevokeUrl is a format string whose {0} receives the access token. The body
                // is an empty object, and the reply is ignored once no exception is thrown.
                Utility.SendRequest(string.Format(ProviderConfiguration.TokenRevokeUrl, credential.AccessToken), "POST", data,
                    "application/x-www-form-urlencoded");
                validaationResponse.Status = true;
                validaationResponse.Data = "Successfully revoked";
            }
            catch (System.Net.WebException webEx)
            {
                // Only WebException is turned into a failed result with its message, and any other
                // exception propagates to the caller.
                validaationResponse.Data = webEx.Message;
            }
            return validaationResponse;
        }
        /// <summary>
        /// To gets the users details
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
                // The profile's id, not a display name, becomes FullName. An empty body leaves
                // FullName as the token response set it.
                Utility.GetDataFromJson(new[] { "id" }, result).ForEach(item =>
                {
                    if (item.Key == "id")
                        oAuthToken.FullName = item.Value;
                });
            }
            // This runs whether or not the profile call returned data, overriding any expiry from
            // the token response with the seconds until the same time next year. That is
            // 31,536,000 for a 365-day span or 31,622,400 for a 366-day span, rounded to whole
            // seconds.
            oAuthToken.ExpiresIn = Math.Round(((DateTime.Now.AddYears(1)) - DateTime.Now).TotalSeconds).ToString();
            // Applies the same token type rule as RefreshToken: "app", empty, or "bearer" with a
            // token becomes "Bearer".
            if (oAuthToken.TokenType == "app" || string.IsNullOrEmpty(oAuthToken.TokenType) || oAuthToken.TokenType == "bearer" & !string.IsNullOrEmpty(oAuthToken.AccessToken))
                oAuthToken.TokenType = "Bearer";
            return oAuthToken;
        }
    }
}

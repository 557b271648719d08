/*
 * Implements the OAuth 2 authorization-code flow for BaseCrm using the configured URLs and client
 * credentials. GetAuthenticationUrl builds the consent URL without a scope. GetAccessToken posts
 * the returned code to the token URL and then calls GetUserDetails, which issues a second,
 * bearer-authorized GET to the profile URL to fill in name and email. RefreshToken posts a refresh
 * grant. RevokeAccessToken posts the access token to the revoke URL and turns any exception into a
 * failed result instead of throwing. All of these read RequestParams and ProviderConfiguration,
 * which the constructor sets.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Syncfusion.Dashboard.Web.OAuth.Configuration;
using Syncfusion.Dashboard.Web.OAuth.Model;

namespace Syncfusion.Dashboard.Web.OAuth
{
    /// <summary>
    /// To check the Basecrm authorized user
    /// </summary>
    public class BaseCrmOAuth2Handler : IOAuth2Handler
    {
        /// <summary>
        /// To gets and sets the request params
        /// </summary>
        public OAuth2RequestParams RequestParams { get; set; }
        /// <summary>
        /// To gets and sets the configuration model
        /// </summary>
        public OAuthConfigurationModel ProviderConfiguration { get; set; }
        /// <summary>
        /// To initialize the request params and all
        /// </summary>
        /// <param name="requestParams"></param>
        /// <param name="config"></param>
        public BaseCrmOAuth2Handler(OAuth2RequestParams requestParams, OAuthConfigurationModel config)
        {
            RequestParams = requestParams;
            ProviderConfiguration = config;
        }
        /// <summary>
        /// To gets the Authentication url
        /// </summary>
        /// <returns></returns>
        public string GetAuthenticationUrl()
        {
            // No scope parameter is appended, so GetScope, which throws, is never reached from
            // here.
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
        /// To gets the token url
        /// </summary>
        /// <param name="responseCode"></param>
        /// <returns></returns>
        public string GetTokenUrl(string responseCode)
        {
            // A null, empty or whitespace code is rejected along with missing request parameters.
            // The result puts the code, client id and client secret in the query string of
            // TokenUrl, whereas GetAccessToken sends the same values as a form-encoded POST body.
            if (RequestParams == null || string.IsNullOrWhiteSpace(responseCode))
                throw new Exception("Required parameters are not set.");

            var authorizationUrl = new StringBuilder();
            authorizationUrl.Append(ProviderConfiguration?.TokenUrl);
            authorizationUrl.Append(Utility.GenerateQueryString("code", responseCode));
            authorizationUrl.Append(Utility.GenerateQueryString("client_id", ProviderConfiguration.ClientId));
            authorizationUrl.Append(Utility.GenerateQueryString("client_secret", ProviderConfiguration.ClientSecret));
            authorizationUrl.Append(Utility.GenerateQueryString("redirect_uri", RequestParams.RedirectUrl));
            authorizationUrl.Append(Utility.GenerateQueryString("grant_type", "authorization_code"));
            return authorizationUrl.ToString();
        }
        /// <summary>
        /// To gets the scopes
        /// </summary>
        /// <param name="service"></param>
        /// <returns></returns>
        public string GetScope(string service)
        {
            // Any call throws NotSupportedException, and no method in this class calls it.
            throw new NotSupportedException();
        }
        /// <summary>
        /// To gets the Token response
        /// </summary>
        /// <param name="responseCode"></param>
        /// <returns></returns>
        public OAuthTokenResponse GetAccessToken(string responseCode)
        {
            var data = new OAuthClientRequestModel
            {
                Code = responseCode,
                ClientId = ProviderConfiguration.ClientId,
                ClientSecret = ProviderConfiguration.ClientSecret,
                GrantType = "authorization_code",
                RedirectUri = RequestParams.RedirectUrl
            };
            var result = Utility.SendRequest(ProviderConfiguration.TokenUrl, "POST", data,
                "application/x-www-form-urlencoded");
            var oauth = Utility.GetTokenResponse(result);
            // GetUserDetails changes oauth in place, so its return value is ignored. It needs the
            // AccessToken parsed just above to build its Authorization header.
            GetUserDetails(oauth);
            return oauth;
        }
        /// <summary>
        /// To gets the refresh token
        /// </summary>
        /// <param name="refreshToken"></param>
        /// <param name="userCredential"></param>
        /// <returns></returns>
        public OAuthTokenResponse RefreshToken(string refreshToken, OAuthUserCredential userCredential)
        {
            var data = new OAuthClientRequestModel
            {
                ClientId = ProviderConfiguration.ClientId,
                ClientSecret = ProviderConfiguration.ClientSecret,
                GrantType = "refresh_token",
                RefreshToken = refreshToken
            };
            var result = Utility.SendRequest(ProviderConfiguration.TokenRefreshUrl, "POST", data,
                "application/x-www-form-urlencoded");
            // The parsed response is returned as is. If the provider sends no new refresh token,
            // the result carries none, because the one passed in is not copied over.
            return Utility.GetTokenResponse(result);
        }
        /// <summary>
        /// To gets the users details
        /// </summary>
        /// <param name="oAuthToken"></param>
        /// <returns></returns>
        public OAuthTokenResponse GetUserDetails(OAuthTokenResponse oAuthToken)
        {
            var headers = new List<KeyValuePair<string, string>>();
            // The header value takes the form "Bearer <access token>", and the User-Agent and
            // Accept headers are sent with every profile request.
            headers.Add(new KeyValuePair<string, string>("Authorization", string.Format("{0} {1}", "Bearer", oAuthToken.AccessToken)));
            headers.Add(new KeyValuePair<string, string>("User-Agent", "Syncfusion Dashboards"));
            headers.Add(new KeyValuePair<string, string>("Accept", "application/json"));
            var result = Utility.SendRequest(ProviderConfiguration.MeUrl, "GET", null, headers, "application/json");
            // An empty body leaves Email and FullName as they were. Otherwise items are applied in
            // order, so if a key appeared twice the last value would win.
            if(!string.IsNullOrEmpty(result))
                Utility.GetDataFromJson(new[] { "data{.}email", "data{.}name" },
                    result).ForEach(item =>
                {
                    if (item.Key == "data{.}email")
                        oAuthToken.Email = item.Value;
                    if (item.Key == "data{.}name")
                        oAuthToken.FullName = item.Value;
                });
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
                // The form data carries the client credentials, the access token, and a hint
                // marking the token as an access token.
                var data = new { client_id = ProviderConfiguration.ClientId, client_secret = ProviderConfiguration.ClientSecret, token_type_hint = "access_token", token = credential.AccessToken };
                var result = Utility.SendRequest(ProviderConfiguration.TokenRevokeUrl, "POST", data,
                    "application/x-www-form-urlencoded");
                // The parsed result is discarded. Any exception this call throws is caught below,
                // leaving Status unset.
                Utility.GetTokenResponse(result);
                validaationResponse.Status = true;
                validaationResponse.Data = "Successfully revoked";
            }
            catch (System.Net.WebException webEx)
            {
                // Both catch blocks do the same thing: Status stays unset and the exception
                // message becomes Data, so callers see a failure without an exception.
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

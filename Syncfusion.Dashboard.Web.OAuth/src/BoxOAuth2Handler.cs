/*
 * Handles OAuth 2 sign-in for Box using the authorization-code flow and form-encoded token
 * requests. GetAuthenticationUrl sends the user to the consent page without a scope.
 * GetAccessToken exchanges the code at TokenUrl and then calls GetUserDetails, which fetches the
 * profile with the new bearer token, copies login into Email and name into FullName, and
 * normalizes the token type. RefreshToken keeps the previous refresh token when none comes back.
 * RevokeAccessToken posts the access token to the revoke URL and reports failure through its
 * result rather than by throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Syncfusion.Dashboard.Web.OAuth.Configuration;
using Syncfusion.Dashboard.Web.OAuth.Model;
namespace Syncfusion.Dashboard.Web.OAuth
{
    /// <summary>
    /// To check the Box authorized user
    /// </summary>
#pragma warning disable
    internal class BoxOAuth2Handler : IOAuth2Handler
#pragma warning restore
    {
        /// <summary>
        /// To gets and sets the request params
        /// </summary>
        public OAuth2RequestParams RequestParams { get; set; }
        /// <summary>
        /// To gets and sets the configuration object
        /// </summary>
        public OAuthConfigurationModel ProviderConfiguration { get; set; }
        /// <summary>
        /// To initialize the request params and all
        /// </summary>
        /// <param name="requestParams"></param>
        /// <param name="config"></param>
        public BoxOAuth2Handler(OAuth2RequestParams requestParams, OAuthConfigurationModel config)
        {
            RequestParams = requestParams;
            ProviderConfiguration = config;
        }
        /// <summary>
        /// To gets the Authentication url 
        /// </summary>
        /// <returns></returns>
#pragma warning disable
        public string GetAuthenticationUrl()
#pragma warning restore
        {
            // Only RequestParams is validated. State falls back to an empty string and no scope is
            // appended.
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
#pragma warning disable
        public string GetTokenUrl(string responseCode)
#pragma warning restore
        {
            // Rejects a missing request or a blank code. The code, client id and secret all go in
            // the query string here, whereas GetAccessToken posts them as a form body.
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
        /// To gets the scope
        /// </summary>
        /// <param name="service"></param>
        /// <returns></returns>
        public string GetScope(string service)
        {
            // Returns an empty scope for every service, and it is not appended to the
            // authorization URL.
            return string.Empty;
        }
        /// <summary>
        /// To gets the token response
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
            // The redirect URI sent here is the same RequestParams.RedirectUrl used in
            // GetAuthenticationUrl.
            var result = Utility.SendRequest(ProviderConfiguration.TokenUrl, "POST", data,
                "application/x-www-form-urlencoded");
            var response = Utility.GetTokenResponse(result);
            // Fills Email, FullName and TokenType on response in place, using its AccessToken for
            // the profile request.
            GetUserDetails(response);
            return response;
        }
        /// <summary>
        /// To gets the refresh token
        /// </summary>
        /// <param name="refreshToken"></param>
        /// <param name="userCredential"></param>
        /// <returns></returns>
#pragma warning disable
        public OAuthTokenResponse RefreshToken(string refreshToken, OAuthUserCredential userCredential)
#pragma warning restore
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
            var response =  Utility.GetTokenResponse(result);
            // When the refresh response has no refresh token, the one just used is put back so the
            // stored credential can still be refreshed.
            if (string.IsNullOrEmpty(response.RefreshToken))
                response.RefreshToken = refreshToken;
            return response;
        }
        /// <summary>
        /// To gets the users details
        /// </summary>
        /// <param name="oAuthToken"></param>
        /// <returns></returns>
        public OAuthTokenResponse GetUserDetails(OAuthTokenResponse oAuthToken)
        {
            var headers = new List<KeyValuePair<string, string>>();
            // The profile GET authorizes with "Bearer <access token>", so it must follow the code
            // exchange.
            headers.Add(new KeyValuePair<string, string>("Authorization", string.Format("{0} {1}", "Bearer", oAuthToken.AccessToken)));
            var result = Utility.SendRequest(ProviderConfiguration.MeUrl, "GET", null, headers, "application/json");
            if (!string.IsNullOrEmpty(result))
            {
                // login is stored as Email and name as FullName. An empty body skips both this and
                // the token type normalization below.
                Utility.GetDataFromJson(new[] { "name", "login" }, result).ForEach(item =>
                {
                    if (item.Key == "login")
                        oAuthToken.Email = item.Value;
                    if (item.Key == "name")
                        oAuthToken.FullName = item.Value;
                });
                // Because & binds tighter than ||, this reads as: the type is "app", or the type
                // is empty, or the type is "bearer" and an access token is present. For example, a
                // lower-case "bearer" with a token becomes "Bearer", while a value that is already
                // "Bearer" is left alone.
                if (oAuthToken.TokenType == "app" || string.IsNullOrEmpty(oAuthToken.TokenType) || oAuthToken.TokenType == "bearer" & !string.IsNullOrEmpty(oAuthToken.AccessToken))
                    oAuthToken.TokenType = "Bearer";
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
                // The form data holds the client credentials and the access token. The response
                // content is not checked, so any reply that does not throw counts as revoked.
                var data = new { client_id = ProviderConfiguration.ClientId, client_secret = ProviderConfiguration.ClientSecret, token = credential.AccessToken };
                Utility.SendRequest(ProviderConfiguration.TokenRevokeUrl, "POST", data,
                    "application/x-www-form-urlencoded");
                validaationResponse.Status = true;
                validaationResponse.Data = "Successfully revoked";
            }
            catch (System.Net.WebException webEx)
            {
                // Either catch leaves Status unset and returns the exception message in Data.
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

/*
 * Runs the Asana OAuth 2 authorization-code flow for a dashboard connection. GetAuthenticationUrl
 * builds the consent URL from the configured authorization URL and the request parameters.
 * GetAccessToken posts the returned code to the token URL and reads the user's name and email from
 * that same token response body. RefreshToken posts a refresh grant to the refresh URL. The public
 * GetUserDetails and RevokeAccessToken make no request. RequestParams and ProviderConfiguration
 * are set by the constructor and read by the request-building methods, so both must be non-null
 * before those calls.
 */
using System;
using System.Text;
using Syncfusion.Dashboard.Web.OAuth.Configuration;
using Syncfusion.Dashboard.Web.OAuth.Model;

namespace Syncfusion.Dashboard.Web.OAuth
{
    /// <summary>
    /// This class is to handle the Asana
    /// </summary>
    public class AsanaOAuth2Handler : IOAuth2Handler
    {
        /// <summary>
        /// To get and set the RequestParams
        /// </summary>
        public OAuth2RequestParams RequestParams { get; set; }
        /// <summary>
        /// To get and set the OAuthConfigurationModel
        /// </summary>
        public OAuthConfigurationModel ProviderConfiguration { get; set; }
        /// <summary>
        /// To initialize the request params and all
        /// </summary>
        /// <param name="requestParams"></param> 
        /// <param name="config"></param>
        public AsanaOAuth2Handler(OAuth2RequestParams requestParams, OAuthConfigurationModel config)
        {
            // The constructor only stores the two arguments and checks neither for null, so a null
            // config surfaces later as a NullReferenceException in whichever method reads it
            // first.
            ProviderConfiguration = config;
            RequestParams = requestParams;
        }
        /// <summary>
        /// To gets the OAuth Token
        /// </summary>
        /// <param name="responseCode"></param>
        /// <returns></returns>
        public OAuthTokenResponse GetAccessToken(string responseCode)
        {
            // The code from the provider's redirect is sent with the client secret and the same
            // RequestParams.RedirectUrl used in GetAuthenticationUrl. Nothing here checks
            // RequestParams for null.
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
            var tokenResponse = Utility.GetTokenResponse(result);

            // Passing the raw response body selects the private two-argument overload, which fills
            // Email and FullName on tokenResponse in place from the body's data object. Its return
            // value is not needed because the same object is returned below.
            GetUserDetails(tokenResponse, result);
            return tokenResponse;
        }
        /// <summary>
        /// To gets the Authentication url
        /// </summary>
        /// <returns></returns>
        public string GetAuthenticationUrl()
        {
            // Only RequestParams is checked here. A null ProviderConfiguration appends nothing for
            // the base URL but then throws at the ClientId read.
            if (RequestParams == null)
                throw new Exception("Required parameters are not set.");

            var authorizationUrl = new StringBuilder();
            authorizationUrl.Append(ProviderConfiguration?.AuthorizationUrl);
            // Parameters are appended after the base URL in a fixed order, and a null state falls
            // back to an empty string so null is never passed for it.
            authorizationUrl.Append(Utility.GenerateQueryString("scope", GetScope(RequestParams.Service)));
            authorizationUrl.Append(Utility.GenerateQueryString("redirect_uri", RequestParams.RedirectUrl));
            authorizationUrl.Append(Utility.GenerateQueryString("response_type", "code"));
            authorizationUrl.Append(Utility.GenerateQueryString("client_id", ProviderConfiguration.ClientId));
            authorizationUrl.Append(Utility.GenerateQueryString("state", RequestParams.State ?? string.Empty));
            return authorizationUrl.ToString();
        }
        /// <summary>
        /// To gets the Scope
        /// </summary>
        /// <param name="service"></param>
        /// <returns></returns>
        public string GetScope(string service)
        {
            // The same scope is requested whatever service is passed.
            return "default";
        }
        /// <summary>
        /// To gets the user details
        /// </summary>
        /// <param name="oAuthToken"></param>
        /// <returns></returns>
        public OAuthTokenResponse GetUserDetails(OAuthTokenResponse oAuthToken)
        {
            // No request is made and the token comes back unchanged, because name and email are
            // already read from the token response body in GetAccessToken.
            return oAuthToken;
        }
        /// <summary>
        /// To refresh the token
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
            var tokenResponse = Utility.GetTokenResponse(result);
            // When the provider omits a new refresh token, the one just used is kept so the caller
            // can refresh again later.
            if (string.IsNullOrEmpty(tokenResponse.RefreshToken))
                tokenResponse.RefreshToken = refreshToken;
            return tokenResponse;
        }
        /// <summary>
        /// To Revoke access token
        /// </summary>
        /// <param name="credential"></param>
        /// <returns></returns>
        public OAuthValidationResponse RevokeAccessToken(OAuthUserCredential credential)
        {
            // Reports success without contacting the provider.
            return new OAuthValidationResponse { Status = true };
        }
        private OAuthTokenResponse GetUserDetails(OAuthTokenResponse response, string data)
        {
            // A null or empty body leaves Email and FullName untouched. Otherwise each pair
            // returned by GetDataFromJson is matched by its key string, so the requested paths
            // must equal the keys compared below.
            if (!string.IsNullOrEmpty(data))
                Utility.GetDataFromJson(new[] { "data{.}email", "data{.}name" }, data)
                    .ForEach(value =>
                    {
                        if (value.Key == "data{.}email")
                            response.Email = value.Value;
                        else if (value.Key == "data{.}name")
                            response.FullName = value.Value;
                    });
            return response;
            
        }
    }
}

using System;
using System.Text;
using Syncfusion.Dashboard.Web.OAuth.Configuration;
using Syncfusion.Dashboard.Web.OAuth.Model;

namespace Syncfusion.Dashboard.Web.OAuth
{
    /// <summary>
    /// To check the Jalritia Authorized User
    /// </summary>
#pragma warning disable
    internal class JalritiaOAuth2Handler : IOAuth2Handler
#pragma warning restore
    {
        /// <summary>
        /// To set the request params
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
        public JalritiaOAuth2Handler(OAuth2RequestParams requestParams, OAuthConfigurationModel config)
        {
            // Both values are stored as given with no null check, so a missing configuration or
            // request parameters only fails later, when a method reads them.
            ProviderConfiguration = config;
            RequestParams = requestParams;
        }
        /// <summary>
        /// To gets the OAuth Token 
        /// </summary>
        /// <param name="responseCode"></param>
        /// <returns></returns>
#pragma warning disable
        public OAuthTokenResponse GetAccessToken(string responseCode)
#pragma warning restore
        {
            // No client secret is sent in this exchange, only the client id, the code and the
            // redirect address.
            var request = new OAuthClientRequestModel
            {
                Code = responseCode,
                ClientId = ProviderConfiguration.ClientId,
                GrantType = "authorization_code",
                RedirectUri = RequestParams.RedirectUrl,
            };

            // The token endpoint receives the request as a form-encoded POST and its reply is
            // parsed into the token model.
            var result = Utility.GetTokenResponse(Utility.SendRequest(ProviderConfiguration.TokenUrl, "POST", request,
                "application/x-www-form-urlencoded"));
            // The API address from the configuration is copied onto the token so later calls can
            // find the service from the token alone.
            result.ApiUrl = ProviderConfiguration.ApiUrl;
            // This provider's user details are always empty strings, so the name and e-mail on the
            // returned token are blank, not null.
            GetUserDetails(result);
            return result;
        }
        /// <summary>
        /// To gets the Authentication url
        /// </summary>
        /// <returns></returns>
#pragma warning disable
        public string GetAuthenticationUrl()
#pragma warning restore
        {
            if (RequestParams == null)
                throw new Exception("Required parameters are not set.");

            var authorizationUrl = new StringBuilder();
            authorizationUrl.Append(ProviderConfiguration?.AuthorizationUrl);
            // The scope parameter has its ampersand removed so it joins the authorization address
            // directly, making it the first query parameter after the configured base address.
            authorizationUrl.Append(Utility.GenerateQueryString("scope", GetScope(RequestParams.Service)).Replace("&", string.Empty));
            authorizationUrl.Append(Utility.GenerateQueryString("redirect_uri", RequestParams.RedirectUrl));
            authorizationUrl.Append(Utility.GenerateQueryString("response_type", "code"));
            authorizationUrl.Append(Utility.GenerateQueryString("client_id", ProviderConfiguration.ClientId));
            authorizationUrl.Append(Utility.GenerateQueryString("state", RequestParams.State ?? string.Empty));
            return authorizationUrl.ToString();
        }
        /// <summary>
        /// To gets the scopes
        /// </summary>
        /// <param name="service"></param>
        /// <returns></returns>
#pragma warning disable
        public string GetScope(string service)
#pragma warning restore
        {
            // The scope is the same for every service value.
            return "session-type:Analyst";
        }
        /// <summary>
        /// To gets the users details
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        public OAuthTokenResponse GetUserDetails(OAuthTokenResponse response)
        {
            response.FullName = string.Empty;
            response.Email = string.Empty;
            return response;
        }
        /// <summary>
        /// To refresh the token
        /// </summary>
        /// <param name="refreshToken"></param>
        /// <param name="userCredential"></param>
        /// <returns></returns>
#pragma warning disable
        public OAuthTokenResponse RefreshToken(string refreshToken, OAuthUserCredential userCredential)
#pragma warning restore
        {
            // The client id comes from the stored user credential rather than from the
            // configuration, and the same fixed scope is sent again.
            var data = new
            {
                client_id = userCredential.ClientId,
                grant_type = "refresh_token",
                refresh_token = refreshToken,
                scope = GetScope(RequestParams.Service)
            };
            var result = Utility.SendRequest(ProviderConfiguration.TokenRefreshUrl, "POST", data,
                "application/x-www-form-urlencoded");
            return Utility.GetTokenResponse(result);
        }
        /// <summary>
        /// To revoke the access token
        /// </summary>
        /// <param name="credential"></param>
        /// <returns></returns>
        public OAuthValidationResponse RevokeAccessToken(OAuthUserCredential credential)
        {
            // No request is made here; revoking always reports success.
            return new OAuthValidationResponse { Status = true };
        }
    }
}

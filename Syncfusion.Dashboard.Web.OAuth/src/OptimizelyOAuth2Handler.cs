using Newtonsoft.Json;
using Syncfusion.Dashboard.Web.OAuth.Configuration;
using Syncfusion.Dashboard.Web.OAuth.Model;
using System;
using System.Text;
using System.Web;

namespace Syncfusion.Dashboard.Web.OAuth
{

    /// <summary>
    /// Contains methods and properties to handle Optimizely OAuth 2.0 authentication process.
    /// </summary>
    public class OptimizelyOAuth2Handler : IOAuth2Handler
    {
        /// <summary>
        /// The scope is fixed at construction and is the same for every service passed to GetScope.
        /// </summary>
        private string _scope;

        /// <summary>
        /// Gets or sets the required request parameters for completing process.
        /// </summary>
        public OAuth2RequestParams RequestParams { get; set; }

        /// <summary>
        /// Provider configuration settings for Optimizely.
        /// </summary>
        public OAuthConfigurationModel ProviderConfiguration { get; set; }

        /// <summary>
        /// Initialize the new instance of Optimizely OAuth 2.0 authentication process
        /// using provided request parameters and configuration details.
        /// </summary>
        /// <param name="requestParams">OAuth 2.0 request parameters.</param>
        /// <param name="config">Configuration details for Optimizely.</param>
        public OptimizelyOAuth2Handler(OAuth2RequestParams requestParams, OAuthConfigurationModel config)
        {
            RequestParams = requestParams;
            ProviderConfiguration = config;
            _scope = "all";
        }

        /// <summary>
        /// Gets authentication URL for authenticating the user.
        /// </summary>
        public string GetAuthenticationUrl()
        {
            // Only RequestParams is checked here; a null ProviderConfiguration still throws at the
            // client_id step, since the null-conditional on AuthorizationUrl only skips the base
            // address.
            if (RequestParams == null)
            {
                throw new Exception("Required parameters are not set.");
            }
            StringBuilder redirectUrl = new StringBuilder();
            redirectUrl.Append(ProviderConfiguration?.AuthorizationUrl);
            redirectUrl.Append(Utility.GenerateQueryString("scope", GetScope(RequestParams.Service)));
            // The redirect address is URL-encoded before being handed to GenerateQueryString, and
            // the same encoded form is sent again in GetAccessToken, so the two values must stay
            // built the same way.
            redirectUrl.Append(Utility.GenerateQueryString("redirect_uri", HttpUtility.UrlEncode(RequestParams.RedirectUrl)));
            redirectUrl.Append(Utility.GenerateQueryString("response_type", "code"));
            redirectUrl.Append(Utility.GenerateQueryString("client_id", ProviderConfiguration.ClientId));
            redirectUrl.Append(Utility.GenerateQueryString("state", RequestParams.State ?? ""));
            return redirectUrl.ToString();
        }

        /// <summary>
        /// Gets scopes of that need to be authorized.
        /// </summary>
        public string GetScope(string service)
        {
            return _scope;
        }

        /// <summary>
        /// Requesting access token.
        /// </summary>
        /// <param name="responseCode">The authorization code that is used retrieve access token.</param>
        public OAuthTokenResponse GetAccessToken(string responseCode)
        {
            OAuthClientRequestModel body = new OAuthClientRequestModel
            {
                Code = responseCode,
                ClientId = ProviderConfiguration.ClientId,
                ClientSecret = ProviderConfiguration.ClientSecret,
                GrantType = "authorization_code",
                RedirectUri = RequestParams.RedirectUrl,
            };
            var tokenResponse = Utility.SendRequest(ProviderConfiguration.TokenUrl, "POST", body);
            OAuthTokenResponse projectResponse = Utility.GetTokenResponse(tokenResponse);
            // The token type is always forced to "Bearer", whatever the token response carried.
            projectResponse.TokenType = "Bearer";
            return projectResponse;
        }


        /// <summary>
        /// Refresh OAuth 2.0 access token using already provided refresh token.
        /// </summary>
        /// <param name="refreshToken">The refresh token that used to refresh the access token.</param>
        public OAuthTokenResponse RefreshToken(string refreshToken, OAuthUserCredential userCredential)
        {
            OAuthClientRequestModel body = new OAuthClientRequestModel
            {
                ClientId = ProviderConfiguration.ClientId,
                ClientSecret = ProviderConfiguration.ClientSecret,
                GrantType = "refresh_token",
                RefreshToken = refreshToken
            };
            // Refresh posts to TokenRefreshUrl, not TokenUrl, and the returned type is again
            // forced to "Bearer".
            OAuthTokenResponse projectResponse = Utility.GetTokenResponse(Utility.SendRequest(ProviderConfiguration.TokenRefreshUrl,
                "POST", body));
            projectResponse.TokenType = "Bearer";
            return projectResponse;
        }


        /// <summary>
        /// Gets user details using asscess token.
        /// </summary>
        /// <param name="oAuthToken">Authorization token response.</param>
        public OAuthTokenResponse GetUserDetails(OAuthTokenResponse oAuthToken)
        {
            // No profile call is made; the token response is returned unchanged, so name, e-mail
            // and id stay as the token endpoint left them.
            return oAuthToken;
        }

        /// <summary>
        /// Revoke already existing access token.
        /// </summary>
        /// <param name="credential">User credecial details.</param>
        public OAuthValidationResponse RevokeAccessToken(OAuthUserCredential credential)
        {
            // Nothing is sent to the provider; the result always reports success with no data.
            OAuthValidationResponse response = new OAuthValidationResponse();
            response.Status = true;
            return response;
        }
    }
}

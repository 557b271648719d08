using Newtonsoft.Json;
using System;
using System.Security.Principal;
using System.Text;
using System.Linq;

using Syncfusion.Dashboard.Web.OAuth.Configuration;
using Syncfusion.Dashboard.Web.OAuth.Model;
using System.Collections.Generic;

namespace Syncfusion.Dashboard.Web.OAuth
{
    /// <summary>
    /// Contains methods and properties to handle QuickBooks OAuth 2.0 authentication process.
    /// </summary>
    class QuickBooksOAuth2Handler : IOAuth2Handler
    {
        /// <summary>
        /// Joined with spaces in GetScope; "openid", "profile" and "email" are what let
        /// GetUserDetails read the e-mail and given name.
        /// </summary>
        private string[] _scopes;

        /// <summary>
        /// Gets or sets the required request parameters for completing process.
        /// </summary>
        public OAuth2RequestParams RequestParams { get; set; }

        /// <summary>
        /// Provider configuration settings for QuickBooks.
        /// </summary>
        public OAuthConfigurationModel ProviderConfiguration { get; set; }

        /// <summary>
        /// Initialize the new instance of QuickBooks OAuth 2.0 authentication process
        /// using provided request parameters and configuration details.
        /// </summary>
        /// <param name="requestParams">OAuth 2.0 request parameters.</param>
        /// <param name="configuration">Configuration details for QuickBooks.</param>
        public QuickBooksOAuth2Handler(OAuth2RequestParams requestParams, OAuthConfigurationModel configuration)
        {
            RequestParams = requestParams;
            ProviderConfiguration = configuration;
            _scopes = new string[]{ "com.intuit.quickbooks.accounting",
                "com.intuit.quickbooks.payment",
                "openid", "profile", "email" };
        }

        /// <summary>
        /// Base64 encode the input text that need to be authenticate while making token request.
        /// </summary>
        /// <param name="plainText">Text that need to be encoded.</param>
        public static string Base64Encode(string plainText) 
        {
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(plainTextBytes);
        }

        /// <summary>
        /// Requesting access token.
        /// </summary>
        /// <param name="responseCode">The authorization code that is used retrieve access token.</param>
        public OAuthTokenResponse GetAccessToken(string responseCode)
        {
            // No client id or secret is placed in the body; the client authenticates through the
            // Basic Authorization header instead.
            OAuthClientRequestModel body = new OAuthClientRequestModel
            {
                GrantType = "authorization_code",
                Code = responseCode,
                RedirectUri = RequestParams.RedirectUrl
            };
            List < KeyValuePair<string, string>> authenticationHeader = new List<KeyValuePair<string, string>>();
            authenticationHeader.Add(new KeyValuePair<string, string>("Authorization", string.Format("{0} {1}", "Basic",
                Base64Encode(ProviderConfiguration.ClientId + ":" + ProviderConfiguration.ClientSecret))));
            var tokenResponse = Utility.SendRequest(ProviderConfiguration.TokenUrl,
                "POST", body, authenticationHeader);
            OAuthTokenResponse projectResponse = Utility.GetTokenResponse(tokenResponse);
            // Fills Email and FullName on the same object using the new access token before it is
            // returned.
            GetUserDetails(projectResponse);
            return projectResponse;
        }

        /// <summary>
        /// Gets authentication URL for authenticating the user.
        /// </summary>
        public string GetAuthenticationUrl()
        {
            if (RequestParams == null)
            {
                throw new Exception("Required parameters are not set.");
            }
            StringBuilder redirectUrl = new StringBuilder();
            redirectUrl.Append(ProviderConfiguration?.AuthorizationUrl);
            // Here client_id comes before scope; GenerateQueryString is called in a different
            // order than in the other handlers.
            redirectUrl.Append(Utility.GenerateQueryString("client_id", ProviderConfiguration.ClientId));
            redirectUrl.Append(Utility.GenerateQueryString("scope", GetScope(RequestParams.Service)));
            redirectUrl.Append(Utility.GenerateQueryString("redirect_uri", RequestParams.RedirectUrl));
            redirectUrl.Append(Utility.GenerateQueryString("response_type", "code"));
            redirectUrl.Append(Utility.GenerateQueryString("state", RequestParams.State ?? ""));
            return redirectUrl.ToString();
        }

        /// <summary>
        /// Gets user details using asscess token.
        /// </summary>
        /// <param name="oAuthToken">Authorization token response.</param>
        public OAuthTokenResponse GetUserDetails(OAuthTokenResponse oAuthToken)
        {
            // An empty reply from MeUrl leaves Email and FullName unset; no exception is raised
            // for it.
            List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
            headers.Add(new KeyValuePair<string, string>("Authorization", string.Format("{0} {1}", "Bearer", oAuthToken.AccessToken)));
            string response = Utility.SendRequest(ProviderConfiguration.MeUrl, "GET",null, headers, "application/json");
            if (!string.IsNullOrEmpty(response))
            {
                Utility.GetDataFromJson(new string[] { "email", "givenName" }, response)
                    .ForEach((item) => 
                    {
                        switch(item.Key)
                        {
                            case "email":
                                oAuthToken.Email = item.Value;
                                break;
                            case "givenName":
                                oAuthToken.FullName = item.Value;
                                break;
                        }
                    });
            }
            return oAuthToken;
        }

        /// <summary>
        /// Gets scopes of that need to be authorized.
        /// </summary>
        public string GetScope(string service)
        {
            // The service argument is ignored; the scopes are joined with single spaces.
            return string.Join(" ", _scopes);
        }

        /// <summary>
        /// Refresh OAuth 2.0 access token using already provided refresh token.
        /// </summary>
        /// <param name="refreshToken">The refresh token that used to refresh the access token.</param>
        public OAuthTokenResponse RefreshToken(string refreshToken, OAuthUserCredential userCredential)
        {
            OAuthClientRequestModel body = new OAuthClientRequestModel
            {                
                GrantType = "refresh_token",
                RefreshToken = refreshToken
            };
            List<KeyValuePair<string, string>> authenticationHeader = new List<KeyValuePair<string, string>>();
            authenticationHeader.Add(new KeyValuePair<string, string>("Authorization", string.Format("{0} {1}", "Basic",
                Base64Encode(ProviderConfiguration.ClientId + ":" + ProviderConfiguration.ClientSecret))));
            // The request goes to TokenRefreshUrl with the Basic header and has no
            // client id or secret in the body.
            var tokenResponse = Utility.SendRequest(ProviderConfiguration.TokenRefreshUrl, "POST", body, authenticationHeader);
            OAuthTokenResponse projectResponse = Utility.GetTokenResponse(tokenResponse);
            // The caller's refresh token is written back onto the result only when the provider
            // returned no refresh token.
            if (string.IsNullOrEmpty(projectResponse.RefreshToken))
                projectResponse.RefreshToken = refreshToken;
            return projectResponse;
        }

        /// <summary>
        /// Revoke already existing access token.
        /// </summary>
        /// <param name="credential">User credecial details.</param>
        public OAuthValidationResponse RevokeAccessToken(OAuthUserCredential credential)
        {
            OAuthValidationResponse response = new OAuthValidationResponse();
            try
            {
                // TokenRevokeUrl is a format string whose {0} receives the refresh token; any
                // failure is caught and reported in Data with Status false.
                Utility.SendRequest(string.Format(ProviderConfiguration.TokenRevokeUrl,
                    credential.RefreshToken), "GET", null, "application/x-www-form-urlencoded");
                response.Status = true;
                response.Data = "Successfully revoked";
            }
            catch (System.Net.WebException ex)
            {
                response.Data = ex.Message;
            }
            catch (Exception ex)
            {
                response.Data = ex.Message;
            }
            return response;
        }
    }
}

using Newtonsoft.Json;
using Syncfusion.Dashboard.Web.OAuth.Configuration;
using Syncfusion.Dashboard.Web.OAuth.Model;
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace Syncfusion.Dashboard.Web.OAuth
{
    /// <summary>
    /// Contains methods and properties to handle Pinterest OAuth 2.0 authentication process.
    /// </summary>
    public class PinterestOAuth2Handler : IOAuth2Handler
    {
        /// <summary>
        /// Declared but never assigned or read in this class; scopes come from _scopes.
        /// </summary>
        private Dictionary<string, string[]> _scope;
        private string[] _scopes;

        /// <summary>
        /// Gets or sets the required request parameters for completing process.
        /// </summary>
        public OAuth2RequestParams RequestParams { get; set; }

        /// <summary>
        /// Provider configuration settings for Pinterest.
        /// </summary>
        public OAuthConfigurationModel ProviderConfiguration { get; set; }

        /// <summary>
        /// Initialize the new instance of Pinterest OAuth 2.0 authentication process
        /// using provided request parameters and configuration details.
        /// </summary>
        /// <param name="requestParams">OAuth 2.0 request parameters.</param>
        /// <param name="config">Configuration details for Pinterest.</param>
        public PinterestOAuth2Handler(OAuth2RequestParams requestParams, OAuthConfigurationModel config)
        {
            RequestParams = requestParams;
            ProviderConfiguration = config;
            // Joined with commas in GetScope, e.g. "read_public,read_relationships".
            _scopes = new string[] { "read_public", "read_relationships" };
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
            redirectUrl.Append(Utility.GenerateQueryString("scope", GetScope(RequestParams.Service)));
            // Unlike the Optimizely handler, the redirect address is passed here without
            // URL-encoding.
            redirectUrl.Append(Utility.GenerateQueryString("redirect_uri", RequestParams.RedirectUrl));
            redirectUrl.Append(Utility.GenerateQueryString("response_type", "code"));
            redirectUrl.Append(Utility.GenerateQueryString("client_id", ProviderConfiguration.ClientId));
            redirectUrl.Append(Utility.GenerateQueryString("state", RequestParams.State ?? ""));
            return redirectUrl.ToString();
        }

        /// <summary>
        /// Generates url for requesting access token.
        /// </summary>
        /// <param name="responseCode">The authorization code that is used retrieve OAuth 2.0 access token.</param>
        public string GetTokenUrl(string responseCode)
        {
            // A null or whitespace-only code is rejected before any URL is built, so the token URL
            // never carries an empty code.
            if (RequestParams == null || string.IsNullOrWhiteSpace(responseCode))
            {
                throw new Exception("Required parameters are not set.");
            }
            StringBuilder tokenUrl = new StringBuilder();
            tokenUrl.Append(ProviderConfiguration?.TokenUrl);
            // The client secret ends up in the query string of the returned URL, so the result
            // must be handled as a secret.
            tokenUrl.Append(Utility.GenerateQueryString("code", responseCode));
            tokenUrl.Append(Utility.GenerateQueryString("client_id", ProviderConfiguration.ClientId));
            tokenUrl.Append(Utility.GenerateQueryString("client_secret", ProviderConfiguration.ClientSecret));
            tokenUrl.Append(Utility.GenerateQueryString("grant_type", "authorization_code"));
            return tokenUrl.ToString();
        }

        /// <summary>
        /// Generates the scopes.
        /// </summary>
        /// <param name="service">Scopes services needed.</param>
        public string GetScope(string service)
        {            
            // The service argument is ignored; the same comma-separated list is returned for every
            // service.
            return string.Join(",", _scopes);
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
                GrantType = "authorization_code"
            };
            var tokenResponse = Utility.SendRequest(ProviderConfiguration.TokenUrl, "POST", body);
            OAuthTokenResponse projectResponse = Utility.GetTokenResponse(tokenResponse);
            // Called for its side effect: it fills FullName and Id on the same response object
            // before it is returned.
            GetUserDetails(projectResponse);
            projectResponse.TokenType = "Bearer";
            return projectResponse;
        }

        /// <summary>
        /// Refresh OAuth 2.0 access token using already provided refresh token.
        /// </summary>
        /// <param name="refreshToken">The refresh token that used to refresh the access token.</param>
        public OAuthTokenResponse RefreshToken(string refreshToken, OAuthUserCredential userCredential)
        {
            // No request is made; the stored access token is handed back as-is with type "Bearer",
            // and refreshToken is ignored.
            OAuthTokenResponse projectResponse = new OAuthTokenResponse
            {
                AccessToken = userCredential.AccessToken,
                TokenType = "Bearer",
            };
            return projectResponse;
        }

        /// <summary>
        /// Gets user details using asscess token.
        /// </summary>
        /// <param name="oAuthToken">Authorization token response.</param>
        public OAuthTokenResponse GetUserDetails(OAuthTokenResponse oAuthToken)
        {
            List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
            headers.Add(new KeyValuePair<string, string>("Authorization", string.Format("{0} {1}", "Bearer", oAuthToken.AccessToken)));
            // Reads the profile from MeUrl with the new access token; an empty reply leaves
            // FullName and Id unset.
            string response = Utility.SendRequest(ProviderConfiguration.MeUrl, "GET", null, headers, "application/x-www-form-urlencoded");
            if (!string.IsNullOrEmpty(response))
            {
                // The "{.}" in each key marks a nested path for GetDataFromJson, so "data{.}id" is
                // read from inside the "data" object.
                Utility.GetDataFromJson(new string[] { "data{.}first_name", "data{.}id" }, response)
                    .ForEach((item) => 
                    {
                        switch(item.Key)
                        {
                            // Only the first name is stored as FullName.
                            case "data{.}first_name":
                                oAuthToken.FullName = item.Value;
                                break;
                            case "data{.}id":
                                oAuthToken.Id = item.Value;
                                break;
                        }
                    });
            }
            return oAuthToken;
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
                // TokenRevokeUrl is a format string whose {0} placeholder receives the stored
                // refresh token.
                Utility.SendRequest(string.Format(ProviderConfiguration.TokenRevokeUrl,
                    credential.RefreshToken), "GET", "", "application/x-www-form-urlencoded");
                response.Status = true;
                response.Data = "Successfully revoked";
            }
            catch (WebException ex)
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

using Newtonsoft.Json;
using Syncfusion.Dashboard.Web.OAuth.Configuration;
using Syncfusion.Dashboard.Web.OAuth.Model;
using System;
using System.Collections.Generic;
using System.Text;

namespace Syncfusion.Dashboard.Web.OAuth
{
    /// <summary>
    /// Contains methods and properties to handle Salesforce OAuth 2.0 authentication process.
    /// </summary>
    public class SalesforceOAuth2Handler : IOAuth2Handler
    {
        /// <summary>
        /// Gets or sets the required request parameters for completing process.
        /// </summary>
        public OAuth2RequestParams RequestParams { get; set; }
        /// <summary>
        /// Provider configuration settings for Salesforce.
        /// </summary>
        public OAuthConfigurationModel ProviderConfiguration { get; set; }

        /// <summary>
        /// Initialize the new instance of Salesforce OAuth 2.0 authentication process
        /// using provided request parameters and configuration details.
        /// </summary>
        /// <param name="requestParams">OAuth 2.0 request parameters.</param>
        /// <param name="config">Configuration details for Salesforce.</param>
        public SalesforceOAuth2Handler(OAuth2RequestParams requestParams, OAuthConfigurationModel config)
        {
            RequestParams = requestParams;
            ProviderConfiguration = config;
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
                RedirectUri = RequestParams.RedirectUrl
            };
            var tokenResponse = Utility.SendRequest(ProviderConfiguration.TokenUrl, "POST", body);
            OAuthTokenResponse projectResponse = Utility.GetTokenResponse(tokenResponse);
            // GetUserDetails sends its profile request to oAuthToken.Id, so the token response
            // must carry the identity URL in Id for this call to reach the right place.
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
            redirectUrl.Append(Utility.GenerateQueryString("response_type", "code"));
            redirectUrl.Append(Utility.GenerateQueryString("client_id", ProviderConfiguration.ClientId));
            redirectUrl.Append(Utility.GenerateQueryString("redirect_uri", RequestParams.RedirectUrl));
            // Asks the provider to show the consent screen on every sign-in.
            redirectUrl.Append(Utility.GenerateQueryString("prompt", "consent"));
            // login_hint is added only when LoginAs has a value, so the parameter is left out when
            // it is empty.
            if(!string.IsNullOrEmpty(RequestParams.LoginAs))
            {
                redirectUrl.Append(Utility.GenerateQueryString("login_hint", RequestParams.LoginAs));
            }
            redirectUrl.Append(Utility.GenerateQueryString("state", RequestParams.State ?? ""));
            return redirectUrl.ToString();
        }

        /// <summary>
        /// Gets scopes of that need to be authorized.
        /// </summary>
        public string GetScope(string service)
        {
            // No scope parameter is built for this provider, and GetAuthenticationUrl never calls
            // this method.
            return null;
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
            OAuthTokenResponse projectResponse = Utility.GetTokenResponse(Utility.SendRequest(ProviderConfiguration.TokenRefreshUrl,
                "POST", body));
            // The caller's refresh token is copied onto the result when the provider returned
            // none.
            if (string.IsNullOrEmpty(projectResponse.RefreshToken))
                projectResponse.RefreshToken = refreshToken;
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
            // Id is used as the request address here, not a user number; a null or empty Id leaves
            // no address for the profile request.
            string response = Utility.SendRequest(oAuthToken.Id, "GET", null, headers, "application/json");
            if (!string.IsNullOrEmpty(response))
            {
                Utility.GetDataFromJson(new string[] { "email", "display_name" }, response)
                    .ForEach((item) => 
                    {
                        switch(item.Key)
                        {
                            case "email":
                                oAuthToken.Email = item.Value;
                                break;
                            case "display_name":
                                oAuthToken.FullName = item.Value;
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
                // The refresh token is posted as a form field named "token"; errors are caught and
                // returned in Data with Status false.
                Utility.SendRequest(ProviderConfiguration.TokenRevokeUrl, "POST", new { token = credential.RefreshToken },
                    "application/x-www-form-urlencoded");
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

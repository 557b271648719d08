using Newtonsoft.Json;
using Syncfusion.Dashboard.Web.OAuth.Configuration;
using Syncfusion.Dashboard.Web.OAuth.Model;
using System;
using System.Collections.Generic;
using System.Text;

namespace Syncfusion.Dashboard.Web.OAuth
{
    /// <summary>
    /// Contains methods and properties to handle Slack OAuth 2.0 authentication process.
    /// </summary>
    public class SlackOAuth2Handler : IOAuth2Handler
    {
        private string[] _scopes;

        /// <summary>
        /// Gets or sets the required request parameters for completing process.
        /// </summary>
        public OAuth2RequestParams RequestParams { get; set; }
        /// <summary>
        /// Provider configuration settings for Slack.
        /// </summary>
        public OAuthConfigurationModel ProviderConfiguration { get; set; }

        /// <summary>
        /// Initialize the new instance of Slack OAuth 2.0 authentication process
        /// using provided request parameters and configuration details.
        /// </summary>
        /// <param name="requestParams">OAuth 2.0 request parameters.</param>
        /// <param name="config">Configuration details for Slack.</param>
        public SlackOAuth2Handler(OAuth2RequestParams requestParams, OAuthConfigurationModel config)
        {
            ProviderConfiguration = config;
            RequestParams = requestParams;
            // "mpim:read" appears twice in this list, so it is repeated in the joined scope
            // string.
            _scopes = new string[] { "users:read", "channels:read", "groups:read", "im:read", "mpim:read",
                "dnd:read", "emoji:read", "files:read", "pins:read", "reactions:read", "team:read",
                "users.profile:read", "usergroups:read", "channels:history", "groups:history", "im:history", "mpim:history",
                "conversations:history", "conversations:read", "mpim:read"};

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
            // Fills Email, FullName and the normalized TokenType on the same object before it is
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
            redirectUrl.Append(Utility.GenerateQueryString("scope", GetScope(RequestParams.Service)));
            redirectUrl.Append(Utility.GenerateQueryString("redirect_uri", RequestParams.RedirectUrl));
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
            return string.Join(" ", _scopes);
        }

        /// <summary>
        /// Gets user details using asscess token.
        /// </summary>
        /// <param name="oAuthToken">Authorization token response.</param>
        public OAuthTokenResponse GetUserDetails(OAuthTokenResponse oAuthToken)
        {       
            List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();            
            headers.Add(new KeyValuePair<string, string>("Authorization", string.Format("{0} {1}", "Bearer", oAuthToken.AccessToken)));
            string response = Utility.SendRequest(ProviderConfiguration.MeUrl, "GET",  null, headers, "application/json");
            if (!string.IsNullOrEmpty(response))
            {
                // Keys with "{.}" read nested fields, e.g. "profile{.}email" is the email inside
                // the "profile" object.
                Utility.GetDataFromJson(new string[] { "profile{.}email", "profile{.}real_name", }, response)
                    .ForEach((value) => 
                    {
                        switch(value.Key)
                        {
                            case "profile{.}email":
                                oAuthToken.Email = value.Value;
                                break;
                            case "profile{.}real_name":
                                oAuthToken.FullName = value.Value;
                                break;
                        }
                    });                
            }
            // An "app" token, an empty type, or a lowercase "bearer" with an access token is
            // rewritten to "Bearer"; any other type is kept as it is.
            if (oAuthToken.TokenType == "app"
                || string.IsNullOrEmpty(oAuthToken.TokenType)
                || (oAuthToken.TokenType == "bearer" & !string.IsNullOrEmpty(oAuthToken.AccessToken)))
            {
                oAuthToken.TokenType = "Bearer";
            }
            return oAuthToken;
        }     

        /// <summary>
        /// Refresh OAuth 2.0 access token using already provided refresh token.
        /// </summary>
        /// <param name="refreshToken">The refresh token that used to refresh the access token.</param>
        public OAuthTokenResponse RefreshToken(string refreshToken, OAuthUserCredential userCredential)
        {
            // With no refresh token the stored access token is returned as-is, with no request and
            // no TokenType set.
            if (string.IsNullOrEmpty(refreshToken))
            {
                OAuthTokenResponse projectResponse = new OAuthTokenResponse
                {
                    AccessToken = userCredential.AccessToken                   
                };
                return projectResponse;
            }
            OAuthClientRequestModel body = new OAuthClientRequestModel
            {
                ClientId = ProviderConfiguration.ClientId,
                ClientSecret = ProviderConfiguration.ClientSecret,
                GrantType = "refresh_token",
                RefreshToken = refreshToken
            };
            OAuthTokenResponse response = Utility.GetTokenResponse(Utility.SendRequest(ProviderConfiguration.TokenRefreshUrl,
                "POST", body));

            // The caller's refresh token is kept on the result when the provider returned none.
            if (string.IsNullOrEmpty(response.RefreshToken))
                response.RefreshToken = refreshToken;
            // Same normalization as in GetUserDetails, so refreshed tokens carry the same type as
            // newly issued ones.
            if (response.TokenType == "app"
                || string.IsNullOrEmpty(response.TokenType)
                || (response.TokenType == "bearer" & !string.IsNullOrEmpty(response.AccessToken)))
            {
                response.TokenType = "Bearer";
            }
            return response;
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
                // The refresh token is revoked if one is stored; otherwise the access token is
                // placed in the {0} slot of TokenRevokeUrl.
                Utility.SendRequest(string.Format(ProviderConfiguration.TokenRevokeUrl,(credential.RefreshToken ?? credential.AccessToken)), "GET", null, "application/x-www-form-urlencoded");
                response.Status = true;
                response.Data = "Successfully revoked";
            }
            catch (System.Net.WebException ex)
            {
                response.Data = ex.Message;
            }
            catch (System.Exception ex)
            {
                response.Data = ex.Message;
            }
            return response;
        }
    }
}

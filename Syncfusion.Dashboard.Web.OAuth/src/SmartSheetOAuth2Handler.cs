using Newtonsoft.Json;
using Syncfusion.Dashboard.Web.OAuth.Configuration;
using Syncfusion.Dashboard.Web.OAuth.Model;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace Syncfusion.Dashboard.Web.OAuth
{
    /// <summary>
    /// Contains methods and properties to handle SmartSheet OAuth 2.0 authentication process.
    /// </summary>
    public class SmartSheetOAuth2Handler : IOAuth2Handler
    {
        private string[] _scopes;

        /// <summary>
        /// Gets or sets the required request parameters for completing process.
        /// </summary>
        public OAuth2RequestParams RequestParams { get; set; }

        /// <summary>
        /// Provider configuration settings for SmartSheet.
        /// </summary>
        public OAuthConfigurationModel ProviderConfiguration { get; set; }

        /// <summary>
        /// Initialize the new instance of SmartSheet OAuth 2.0 authentication process
        /// using provided request parameters and configuration details.
        /// </summary>
        /// <param name="requestParams">OAuth 2.0 request parameters.</param>
        /// <param name="config">Configuration details for SmartSheet.</param>
        public SmartSheetOAuth2Handler(OAuth2RequestParams requestParams, OAuthConfigurationModel config)
        {
            RequestParams = requestParams;
            ProviderConfiguration = config;
            _scopes = new string[] {  "READ_SHEETS", "READ_USERS", "READ_CONTACTS", "READ_SIGHTS"};
        }

        /// <summary>
        /// Creates the SHA256 from the client credential.
        /// </summary>
        /// <param name="clientSecret">Client secret provided by SmartSheet provider.</param>
        /// <param name="code">Code received from SmartSheet provider.</param>
        private string CreateHashCode(string clientSecret, string code)
        {
            // The hash input is the secret, a "|" and then the code, e.g. secret "s" and code "c"
            // give "s|c"; changing the separator or order changes the hash.
            string ssInput = clientSecret + "|" + code;
            byte[] inputBytes = Encoding.UTF8.GetBytes(ssInput);
            SHA256Managed hash = new SHA256Managed();
            // Each byte becomes two lowercase hex digits, so the result is always 64 characters
            // long.
            byte[] hashValue = hash.ComputeHash(inputBytes);
            string result = string.Empty;
            foreach (byte x in hashValue)
            {
                result += string.Format("{0:x2}", x);
            }
            return result;
        }

        /// <summary>
        /// Requesting access token.
        /// </summary>
        /// <param name="responseCode">The authorization code that is used retrieve access token.</param>
        public OAuthTokenResponse GetAccessToken(string responseCode)
        {
            // The client secret is never sent; only its hash with the code proves the client.
            var body = new
            {
                code = responseCode,
                client_id = ProviderConfiguration.ClientId,
                grant_type = "authorization_code",
                hash = CreateHashCode(ProviderConfiguration.ClientSecret, responseCode)
            };
            OAuthTokenResponse projectResponse = Utility.GetTokenResponse(Utility.SendRequest(ProviderConfiguration.TokenUrl,
                "POST", body));
            // The type is set before GetUserDetails runs, and that method sends its own "Bearer"
            // header either way.
            projectResponse.TokenType = "Bearer";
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
            redirectUrl.Append(Utility.GenerateQueryString("response_type", "code"));
            redirectUrl.Append(Utility.GenerateQueryString("client_id", ProviderConfiguration.ClientId));
            redirectUrl.Append(Utility.GenerateQueryString("redirect_uri", RequestParams.RedirectUrl));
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
            string firstName = string.Empty; string lastName = string.Empty;
            headers.Add(new KeyValuePair<string, string>("Authorization", string.Format("{0} {1}", "Bearer", oAuthToken.AccessToken)));
            string response = Utility.SendRequest(ProviderConfiguration.MeUrl, "GET", null, headers, "application/json");
            if (!string.IsNullOrEmpty(response))
            {
                Utility.GetDataFromJson(new string[] { "email", "firstName", "lastName", "id" }, response)
                    .ForEach((item) => 
                    {
                        switch (item.Key)
                        {
                            case "email":
                                oAuthToken.Email = item.Value;
                                break;
                            case "firstName":
                                firstName = item.Value;
                                break;
                            case "lastName":
                                lastName = item.Value;
                                break;
                            case "id":
                                oAuthToken.UserId = item.Value;
                                break;
                        }
                    });
                // The names are joined with a space between them, e.g. "Ann" and "Lee" give
                // "Ann Lee"; FullName is set only when the profile reply is not empty.
                oAuthToken.FullName = (firstName + " " + lastName).Trim();
            }           
            return oAuthToken;
        }

        /// <summary>
        /// Refresh OAuth 2.0 access token using already provided refresh token.
        /// </summary>
        /// <param name="refreshToken">The refresh token that used to refresh the access token.</param>
        public OAuthTokenResponse RefreshToken(string refreshToken, OAuthUserCredential userCredential)
        {
            var body = new
            {
                client_id = ProviderConfiguration.ClientId,                
                hash = CreateHashCode(ProviderConfiguration.ClientSecret, refreshToken),
                grant_type = "refresh_token",
                refresh_token = refreshToken
            };
            OAuthTokenResponse projectResponse = Utility.GetTokenResponse(Utility.SendRequest(ProviderConfiguration.TokenRefreshUrl,
                "POST", body));
            // The new refresh token is written back into the caller's credential, so that object
            // changes as a side effect.
            userCredential.RefreshToken = projectResponse.RefreshToken;
            projectResponse.TokenType = "Bearer";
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
                List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>> ();
                headers.Add(new KeyValuePair<string, string>("Authorization", string.Format("{0} {1}", "Bearer", credential.AccessToken)));
                // TokenRevokeUrl takes the user id in its {0} slot, and the request is an
                // authorized DELETE; failures are caught and returned in Data with Status false.
                Utility.SendRequest(string.Format(ProviderConfiguration.TokenRevokeUrl, credential.UserId),
                    "DELETE", null, headers, "application/json");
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

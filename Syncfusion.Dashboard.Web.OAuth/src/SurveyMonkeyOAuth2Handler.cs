/*
 * Runs SurveyMonkey's authorization-code flow. GetAuthenticationUrl builds the consent link, and
 * GetAccessToken exchanges the returned code for a token at the token URL. It then calls
 * GetUserDetails, which fills email, user ID and full name on that same token object from the
 * MeUrl profile. The access token also serves as the refresh token, so RefreshToken hands back the
 * stored access token, and RevokeAccessToken reports success without sending any request.
 * RequestParams and ProviderConfiguration must be set before any call.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Syncfusion.Dashboard.Web.OAuth.Model;
using Syncfusion.Dashboard.Web.OAuth.Configuration;

namespace Syncfusion.Dashboard.Web.OAuth
{
    /// <summary>
    /// OAuth2 authentication process for SurveyMonkey provider
    /// </summary>
    public class SurveyMonkeyOAuth2Handler : IOAuth2Handler
    {
        /// <summary>
        /// Fixed scope list set by the constructor; GetScope joins it with commas for the
        /// authorization URL.
        /// </summary>
        private String[] _scopes;

        public OAuth2RequestParams RequestParams { get; set; }
        public OAuthConfigurationModel ProviderConfiguration { get; set; }

        public SurveyMonkeyOAuth2Handler(OAuth2RequestParams requestParams, OAuthConfigurationModel config)
        {
            this.ProviderConfiguration = config;
            this.RequestParams = requestParams;
            this._scopes = new[] { "contacts_read", "collectors_read", "responses_read", "users_read", "library_read" };
        }

        public OAuthTokenResponse GetAccessToken(string responseCode)
        {
            OAuthClientRequestModel request = new OAuthClientRequestModel
            {
                Code = responseCode,
                RedirectUri = RequestParams.RedirectUrl,
                ClientId = ProviderConfiguration.ClientId,
                ClientSecret = ProviderConfiguration.ClientSecret,
                GrantType = "authorization_code"
            };

            // Posts the code, redirect URL, client ID, secret and grant type as a form body; a
            // provider error reply surfaces as a WebException whose message is the reply body.
            var tokenResponse = Utility.GetTokenResponse(Utility.SendRequest(ProviderConfiguration.TokenUrl, "POST", request, "application/x-www-form-urlencoded"));
            // TokenType is forced to Bearer, and the access token is copied into RefreshToken so
            // stored credentials have a value to hand back to RefreshToken later.
            tokenResponse.TokenType = "Bearer";
            tokenResponse.RefreshToken = tokenResponse.AccessToken;
            // GetUserDetails changes tokenResponse in place, so its return value is not needed
            // here; a failure in the profile call throws out of this method.
            GetUserDetails(tokenResponse);

            return tokenResponse;
        }

        public string GetAuthenticationUrl()
        {
            if (RequestParams == null)
            {
                throw new Exception("Required parameters are not set.");
            }

            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            // Each GenerateQueryString piece starts with "&" and is not escaped, so the configured
            // authorization URL must already contain "?"; the result reads like
            // AuthorizationUrl&scope=contacts_read,...&response_type=code&client_id=...&redirect_uri=...&state=...
            builder.Append(ProviderConfiguration?.AuthorizationUrl);
            builder.Append(Utility.GenerateQueryString("scope", GetScope(RequestParams.Service)));
            builder.Append(Utility.GenerateQueryString("response_type", "code"));
            builder.Append(Utility.GenerateQueryString("client_id", ProviderConfiguration.ClientId));
            builder.Append(Utility.GenerateQueryString("redirect_uri", RequestParams.RedirectUrl));
            builder.Append(Utility.GenerateQueryString("state", RequestParams.State ?? ""));
            return builder.ToString();
        }

        public string GetScope(string service)
        {
            // With the five fixed scopes this gives
            // "contacts_read,collectors_read,responses_read,users_read,library_read".
            return string.Join(",", _scopes);
        }

        public OAuthTokenResponse GetUserDetails(OAuthTokenResponse oAuthToken)
        {
            var headers = new List<KeyValuePair<string, string>>();
            headers.Add(new KeyValuePair<string, string>("Authorization", string.Format("{0} {1}", "Bearer", oAuthToken.AccessToken)));
            // GET on the profile URL with only the Bearer header; a null or empty reply leaves the
            // token's user fields as they were.
            string response = Utility.SendRequest(ProviderConfiguration.MeUrl, "GET", null, headers);
            string firstName = string.Empty;
            string lastName = string.Empty;
            if (!string.IsNullOrEmpty(response))
            {
                // Only top-level keys are read; a key missing from the JSON is absent from the
                // list, so its field or local name keeps its earlier value.
                Utility.GetDataFromJson(new[] { "email", "first_name", "last_name", "id" }, response).ForEach(item =>
                {
                    switch (item.Key)
                    {
                        case "email":
                            oAuthToken.Email = item.Value;
                            break;
                        case "first_name":
                            firstName = item.Value;
                            break;
                        case "last_name":
                            lastName = item.Value;
                            break;
                        case "id":
                            oAuthToken.UserId = item.Value;
                            break;
                    }
                });

                // The two names are joined with a space, e.g. "Ann" and "Lee" become
                // "Ann Lee". If a name is missing it stays empty.
                oAuthToken.FullName = (firstName + " " + lastName).Trim();
            }

            return oAuthToken;
        }

        public OAuthTokenResponse RefreshToken(string refreshToken, OAuthUserCredential userCredential)
        {
            // No request is made: the stored access token is returned as the new one, with no
            // refresh token or expiry set.
            var response = new OAuthTokenResponse
            {
                AccessToken = userCredential.AccessToken,
                TokenType = "Bearer", // For SurveyMonkey, we use AccessToken itself
            };
            return response;
        }

        public OAuthValidationResponse RevokeAccessToken(OAuthUserCredential credential)
        {
            // Reports success without contacting SurveyMonkey.
            return new OAuthValidationResponse
            {
                Status = true,
                Data = "SurveyMonkey access tokens don’t currently expire and can't be revoked."
            };
        }
    }
}

/*
 * Runs Zoho CRM's authorization-code flow with offline access. GetAuthenticationUrl builds the
 * consent link, and GetAccessToken swaps the code for tokens. GetUserDetails then fills email,
 * full name and user ID from the first entry of the "users" array returned by MeUrl. Tokens carry
 * the "Zoho-oauthtoken" scheme, which is also the prefix of the Authorization header. RefreshToken
 * exchanges a refresh token at the refresh URL, and RevokeAccessToken revokes by refresh token,
 * reporting failures in its result instead of throwing.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Syncfusion.Dashboard.Web.OAuth.Model;
using Syncfusion.Dashboard.Web.OAuth.Configuration;

namespace Syncfusion.Dashboard.Web.OAuth
{
    /// <summary>
    /// OAuth authentication process for Zoho CRM.
    /// </summary>
	public class ZohoCRMOAuth2Handler : IOAuth2Handler
	{
        /// <summary>
        /// Six fixed scopes, all READ except notifications.ALL; GetScope joins them with commas.
        /// </summary>
        private String[] _scopes;

        public OAuth2RequestParams RequestParams { get; set; }

        public OAuthConfigurationModel ProviderConfiguration { get; set; }

		public ZohoCRMOAuth2Handler(OAuth2RequestParams requestParams, OAuthConfigurationModel config)
        {
            this.ProviderConfiguration = config;
            this.RequestParams = requestParams;
            this._scopes = new[] { "ZohoCRM.users.READ", "ZohoCRM.org.READ", "ZohoCRM.modules.READ", "ZohoCRM.settings.READ", "ZohoCRM.notifications.ALL", "ZohoCRM.bulk.READ" };
        }

        public OAuthTokenResponse GetAccessToken(string responseCode)
        {
            OAuthClientRequestModel request = new OAuthClientRequestModel
            {
                Code = responseCode,
                ClientId = ProviderConfiguration.ClientId,
                ClientSecret = ProviderConfiguration.ClientSecret,
                GrantType = "authorization_code",
                RedirectUri = RequestParams.RedirectUrl
            };

            // Form POST to TokenUrl; a provider error reply arrives as a WebException whose
            // message is the reply body.
            var tokenResponse = Utility.GetTokenResponse(Utility.SendRequest(ProviderConfiguration.TokenUrl, "POST", request, "application/x-www-form-urlencoded"));
            // Callers read this scheme to build Authorization headers as "Zoho-oauthtoken <token>"
            // rather than Bearer.
            tokenResponse.TokenType = "Zoho-oauthtoken";
            // Fills the user fields on tokenResponse itself; a failure in the profile call
            // propagates out of this method.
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
            // Each piece starts with "&" and is unescaped, so AuthorizationUrl must already hold
            // "?", and the comma-joined scope list is inserted as is.
            builder.Append(ProviderConfiguration?.AuthorizationUrl);
            builder.Append(Utility.GenerateQueryString("scope", GetScope(RequestParams.Service)));
            builder.Append(Utility.GenerateQueryString("response_type", "code"));
            builder.Append(Utility.GenerateQueryString("client_id", ProviderConfiguration.ClientId));
            builder.Append(Utility.GenerateQueryString("redirect_uri", RequestParams.RedirectUrl));
            // Offline access is requested so the code exchange can return a refresh token, which
            // RefreshToken and RevokeAccessToken use.
            builder.Append(Utility.GenerateQueryString("access_type", "offline"));
            builder.Append(Utility.GenerateQueryString("state", RequestParams.State ?? ""));
            return builder.ToString();
        }

        public string GetScope(string service)
        {
            return string.Join(",", _scopes);
        }

        public OAuthTokenResponse GetUserDetails(OAuthTokenResponse oAuthToken)
        {
            var headers = new List<KeyValuePair<string, string>>();
            headers.Add(new KeyValuePair<string, string>("Authorization", string.Format("{0} {1}", "Zoho-oauthtoken", oAuthToken.AccessToken)));
            // GET with the Zoho-oauthtoken header; data is null because this overload ignores data
            // on a GET.
            string response = Utility.SendRequest(ProviderConfiguration.MeUrl, "GET", null, headers);
            if (!string.IsNullOrEmpty(response))
            {
                // "users" is an array, and GetData takes its first element:
                // {"users":[{"full_name":"Ann Lee"}]} gives FullName "Ann Lee". Keys that are not
                // present leave their fields untouched.
                var json = Utility.GetDataFromJson(new[] { "users{.}email", "users{.}full_name", "users{.}id" }, response);
                json.ForEach(item =>
                {
                    if (item.Key == "users{.}email")
                    {
                        oAuthToken.Email = item.Value;
                    }
                    if (item.Key == "users{.}full_name")
                    {
                        oAuthToken.FullName = item.Value;
                    }
                    if (item.Key == "users{.}id")
                    {
                        oAuthToken.UserId = item.Value;
                    }
                });
            }
            return oAuthToken;
        }

        /// <summary>
        /// Sends the refresh token with grant_type "refresh_token" to the refresh URL, and the
        /// credential's refresh token is overwritten with whatever comes back, null included.
        /// </summary>
        public OAuthTokenResponse RefreshToken(string refreshToken, OAuthUserCredential userCredential)
        {
            // No code or redirect URL is sent here; the refresh token takes their place.
            OAuthClientRequestModel request = new OAuthClientRequestModel
            {
                ClientId = ProviderConfiguration.ClientId,
                ClientSecret = ProviderConfiguration.ClientSecret,
                GrantType = "refresh_token",
                RefreshToken = refreshToken
            };

            // Posted to TokenRefreshUrl rather than TokenUrl.
            var tokenResponse = Utility.GetTokenResponse(Utility.SendRequest(ProviderConfiguration.TokenRefreshUrl, "POST", request, "application/x-www-form-urlencoded"));
            userCredential.RefreshToken = tokenResponse.RefreshToken;
            tokenResponse.TokenType = "Zoho-oauthtoken";
            return tokenResponse;
        }

        public OAuthValidationResponse RevokeAccessToken(OAuthUserCredential credential)
        {
            var validationResponse = new OAuthValidationResponse();
            try
            {
                // The refresh token is placed into the revoke URL template, and the POST has an
                // empty body.
                var url = string.Format(ProviderConfiguration.TokenRevokeUrl, credential.RefreshToken);
                // The outcome rests only on whether SendRequest throws; the reply text is
                // discarded.
                Utility.SendRequest(url, "POST", new { }, "application/x-www-form-urlencoded");
                validationResponse.Status = true;
                validationResponse.Data = "Successfully revoked";
            }
            catch(System.Net.WebException wex)
            {
                // For an HTTP error with a body, wex.Message is that body; Status is not set to
                // true.
                validationResponse.Data = wex.Message;
            }
            catch (Exception ex)
            {
                // Other failures, such as a null or malformed TokenRevokeUrl in string.Format, are
                // also returned through Data.
                validationResponse.Data = ex.Message;
            }
            return validationResponse;
        }  
    }
}

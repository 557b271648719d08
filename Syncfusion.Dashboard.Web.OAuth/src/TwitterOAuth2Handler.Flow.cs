/*
 * Runs the OAuth 2.0 authorization-code flow with a plain PKCE challenge. GetAuthenticationUrl
 * builds the sign-in address. When the provider returns a code, GetAccessToken trades it for
 * tokens and fills in the user's name and id through GetUserDetails. RefreshToken and
 * RevokeAccessToken work on tokens already held. RequestParams must be set before the sign-in and
 * code-exchange calls, and both calls recompute the same verifier from the client settings, so
 * nothing is stored between them.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Syncfusion.Dashboard.Web.OAuth.Model;

namespace Syncfusion.Dashboard.Web.OAuth
{
    /// <summary>
    /// OAuth 2.0 authorization-code flow with PKCE for the Twitter provider; every address comes
    /// from the provider configuration.
    /// </summary>
    public partial class TwitterOAuth2Handler
    {
        /// <summary>
        /// GetScope joins these with single spaces, giving "tweet.read users.read offline.access".
        /// </summary>
        private static readonly string[] _scopes = new string[] { "tweet.read", "users.read", "offline.access" };

        /// <summary>
        /// The PKCE verifier ("plain" method). The sign-in and the code exchange run in separate
        /// requests that keep no state between them, so it is derived from the client settings.
        /// </summary>
        private string GetCodeVerifier()
        {
            using (SHA256Managed hash = new SHA256Managed())
            {
                // The same ClientId and ClientSecret always hash to the same 32 bytes, so
                // GetAuthenticationUrl and GetAccessToken send matching values even in separate
                // requests. If either setting changes between the two calls, the exchange fails.
                byte[] hashValue = hash.ComputeHash(Encoding.UTF8.GetBytes(ProviderConfiguration.ClientId + ProviderConfiguration.ClientSecret));
                StringBuilder result = new StringBuilder();
                // Each byte becomes two lower-case hex digits, so 0x0A gives "0a" and the verifier
                // is always 64 characters long.
                foreach (byte x in hashValue)
                {
                    result.Append(string.Format("{0:x2}", x));
                }
                return result.ToString();
            }
        }

        /// <summary>
        /// Client credentials as a Basic Authorization header.
        /// </summary>
        private List<KeyValuePair<string, string>> GetBasicHeader()
        {
            var headers = new List<KeyValuePair<string, string>>();
            // ClientId and ClientSecret are joined by a colon, UTF-8 encoded, then Base64 encoded.
            // The token, refresh and revoke requests all authenticate the client this way.
            headers.Add(new KeyValuePair<string, string>("Authorization", string.Format("{0} {1}", "Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(ProviderConfiguration.ClientId + ":" + ProviderConfiguration.ClientSecret)))));
            return headers;
        }

        public string GetAuthenticationUrl()
        {
            // The redirect address, service and state come from RequestParams, so no URL is built
            // without them.
            if (RequestParams == null)
            {
                throw new Exception("Required parameters are not set.");
            }
            StringBuilder redirectUrl = new StringBuilder();
            redirectUrl.Append(ProviderConfiguration?.AuthorizationUrl);
            redirectUrl.Append(Utility.GenerateQueryString("response_type", "code"));
            redirectUrl.Append(Utility.GenerateQueryString("client_id", ProviderConfiguration.ClientId));
            redirectUrl.Append(Utility.GenerateQueryString("redirect_uri", RequestParams.RedirectUrl));
            redirectUrl.Append(Utility.GenerateQueryString("scope", GetScope(RequestParams.Service)));
            // With the plain method the challenge is the verifier itself, which is why
            // GetAccessToken can send GetCodeVerifier again as code_verifier.
            redirectUrl.Append(Utility.GenerateQueryString("code_challenge", GetCodeVerifier()));
            redirectUrl.Append(Utility.GenerateQueryString("code_challenge_method", "plain"));
            // A null state is sent as an empty value rather than left out.
            redirectUrl.Append(Utility.GenerateQueryString("state", RequestParams.State ?? ""));
            return redirectUrl.ToString();
        }

        public string GetScope(string service)
        {
            return string.Join(" ", _scopes);
        }

        public OAuthTokenResponse GetAccessToken(string responseCode)
        {
            // The redirect_uri must equal the one sent in GetAuthenticationUrl, so
            // RequestParams.RedirectUrl has to match across both requests.
            var body = new
            {
                code = responseCode,
                grant_type = "authorization_code",
                client_id = ProviderConfiguration.ClientId,
                redirect_uri = RequestParams.RedirectUrl,
                code_verifier = GetCodeVerifier()
            };
            var tokenResponse = Utility.GetTokenResponse(Utility.SendRequest(ProviderConfiguration.TokenUrl, "POST", body, GetBasicHeader(), "application/x-www-form-urlencoded"));
            // TokenType is set to Bearer whatever the reply held, matching the header
            // GetUserDetails builds next.
            tokenResponse.TokenType = "Bearer";
            // GetUserDetails fills FullName and UserId on this same object, so the caller gets the
            // tokens and the profile together.
            GetUserDetails(tokenResponse);
            return tokenResponse;
        }

        public OAuthTokenResponse RefreshToken(string refreshToken, OAuthUserCredential userCredential)
        {
            var body = new
            {
                refresh_token = refreshToken,
                grant_type = "refresh_token",
                client_id = ProviderConfiguration.ClientId
            };
            // Unlike GetAccessToken, no profile lookup follows.
            var tokenResponse = Utility.GetTokenResponse(Utility.SendRequest(ProviderConfiguration.TokenRefreshUrl, "POST", body, GetBasicHeader(), "application/x-www-form-urlencoded"));
            tokenResponse.TokenType = "Bearer";
            return tokenResponse;
        }

        public OAuthTokenResponse GetUserDetails(OAuthTokenResponse oAuthToken)
        {
            var headers = new List<KeyValuePair<string, string>>();
            headers.Add(new KeyValuePair<string, string>("Authorization", string.Format("{0} {1}", "Bearer", oAuthToken.AccessToken)));
            string response = Utility.SendRequest(ProviderConfiguration.MeUrl, "GET", null, headers, "application/json");
            // A null or empty reply returns the token unchanged.
            if (!string.IsNullOrEmpty(response))
            {
                // Items are matched back by the path strings that were requested, and any other
                // key is ignored.
                Utility.GetDataFromJson(new string[] { "data{.}name", "data{.}id" }, response).ForEach(item =>
                {
                    if (item.Key == "data{.}name")
                    {
                        oAuthToken.FullName = item.Value;
                    }
                    if (item.Key == "data{.}id")
                    {
                        oAuthToken.UserId = item.Value;
                    }
                });
            }
            return oAuthToken;
        }

        public OAuthValidationResponse RevokeAccessToken(OAuthUserCredential credential)
        {
            var response = new OAuthValidationResponse();
            try
            {
                // The refresh token is revoked when one is held; otherwise the access token is.
                var body = new { token = credential.RefreshToken ?? credential.AccessToken, client_id = ProviderConfiguration.ClientId };
                Utility.SendRequest(ProviderConfiguration.TokenRevokeUrl, "POST", body, GetBasicHeader(), "application/x-www-form-urlencoded");
                response.Status = true;
                response.Data = "Successfully revoked";
            }
            catch (WebException ex)
            {
                // Any failure, web or otherwise, comes back as its message in Data instead of
                // being thrown, and Status is not set.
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

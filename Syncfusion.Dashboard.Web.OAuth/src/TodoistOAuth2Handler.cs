using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Syncfusion.Dashboard.Web.OAuth.Model;
using Syncfusion.Dashboard.Web.OAuth.Configuration;

namespace Syncfusion.Dashboard.Web.OAuth
{
    /// <summary>
    /// OAuth authentication process for Todoist Provider
    /// </summary>
    public class TodoistOAuth2Handler : IOAuth2Handler
    {
        private String[] _scopes;

        public OAuth2RequestParams RequestParams { get; set; }

        public OAuthConfigurationModel ProviderConfiguration { get; set; }

        public TodoistOAuth2Handler(OAuth2RequestParams requestParams, OAuthConfigurationModel config)
        {
            RequestParams = requestParams;
            ProviderConfiguration = config;
            this._scopes = new[] { "data:read" };
        }

        public string GetAuthenticationUrl()
        {
            if (RequestParams == null)
            {
                throw new Exception("Required parameters are not set.");
            }

            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            // Only scope, client_id and state are added here; each piece begins with "&" and is
            // unescaped, so AuthorizationUrl must already contain "?".
            builder.Append(ProviderConfiguration?.AuthorizationUrl);
            builder.Append(Utility.GenerateQueryString("scope", GetScope(RequestParams.Service)));
            builder.Append(Utility.GenerateQueryString("client_id", ProviderConfiguration.ClientId));
            builder.Append(Utility.GenerateQueryString("state", RequestParams.State ?? ""));
            return builder.ToString();
        }

        public string GetScope(string service)
        {
            // Space-separated; with the one scope this yields "data:read".
            return String.Join(" ", _scopes);
        }

        public OAuthTokenResponse GetAccessToken(string responseCode)
        {
            // GrantType is not assigned here, and SendRequest drops null properties from the form
            // body.
            OAuthClientRequestModel request = new OAuthClientRequestModel
            {
                Code = responseCode,
                ClientId = ProviderConfiguration.ClientId,
                ClientSecret = ProviderConfiguration.ClientSecret,
                RedirectUri = RequestParams.RedirectUrl
            };

            var tokenResponse = Utility.GetTokenResponse(Utility.SendRequest(ProviderConfiguration.TokenUrl, "POST", request, "application/x-www-form-urlencoded"));
            // ExpiresIn is the number of seconds in the coming year, as text: 365 days give
            // "31536000", and a span that crosses 29 February gives "31622400".
            tokenResponse.ExpiresIn = Math.Round((DateTime.Now.AddYears(1) - DateTime.Now).TotalSeconds).ToString();

            GetUserDetails(tokenResponse);
            return tokenResponse;
        }

        public OAuthTokenResponse RefreshToken(string refreshToken, OAuthUserCredential userCredential)
        {
            // No request is made; the stored access token is re-issued as Bearer with a new
            // one-year ExpiresIn, computed as in GetAccessToken.
            var response = new OAuthTokenResponse
            {
                AccessToken = userCredential.AccessToken,
                TokenType = "Bearer",
                ExpiresIn = Math.Round((DateTime.Now.AddYears(1) - DateTime.Now).TotalSeconds).ToString()
            };
            return response;
        }

        public OAuthTokenResponse GetUserDetails(OAuthTokenResponse oAuthToken)
        {
            var headers = new List<KeyValuePair<string, string>>();
            headers.Add(new KeyValuePair<string, string>("Authorization", string.Format("{0} {1}", "Bearer", oAuthToken.AccessToken)));
            // POSTs a JSON body to MeUrl; resource_types is serialized as a string that holds
            // ["user"], not as a JSON array.
            string response = Utility.SendRequest(ProviderConfiguration.MeUrl, "POST", new { resource_types = @"[""user""]" }, headers, "application/json");
            if (!string.IsNullOrEmpty(response))
            {
                // The {.} paths walk into the user object: {"user":{"full_name":"Ann Lee"}} gives
                // the pair ("user{.}full_name", "Ann Lee"). Keys not found are left out, and their
                // fields keep their earlier values.
                var json = Utility.GetDataFromJson(new[] { "user{.}full_name", "user{.}id", "user{.}email" }, response);
                json.ForEach(item =>
                {
                    if (item.Key == "user{.}email")
                    {
                        oAuthToken.Email = item.Value;
                    }
                    if (item.Key == "user{.}full_name")
                    {
                        oAuthToken.FullName = item.Value;
                    }
                    if (item.Key == "user{.}id")
                    {
                        oAuthToken.UserId = item.Value;
                    }
                });
            }
            return oAuthToken;
        }

        public OAuthValidationResponse RevokeAccessToken(OAuthUserCredential credential)
        {
            var validationResponse = new OAuthValidationResponse();
            try
            {
                var url = ProviderConfiguration.TokenRevokeUrl;
                // Form-encoded POST of the access token with the client ID and secret; the reply
                // body is not read.
                Utility.SendRequest(url, "POST", new { access_token = credential.AccessToken, client_id = ProviderConfiguration.ClientId, client_secret = ProviderConfiguration.ClientSecret }, "application/x-www-form-urlencoded");
                validationResponse.Status = true;
                validationResponse.Data = "Successfully revoked";
            }
            catch (System.Net.WebException wex)
            {
                // SendRequest turns an HTTP error that has a body into a WebException whose
                // message is that body, so Data holds the provider's error text and Status is not
                // set to true.
                validationResponse.Data = wex.Message;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a null credential or configuration, is also reported
                // through Data instead of being thrown.
                validationResponse.Data = ex.Message;
            }
            return validationResponse;
        }
    }
}

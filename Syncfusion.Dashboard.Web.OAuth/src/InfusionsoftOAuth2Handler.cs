/*
 * Runs the Infusionsoft OAuth 2 authorization-code flow from the request parameters and provider
 * configuration given to the constructor. GetAuthenticationUrl builds the consent URL the user is
 * sent to. The code that comes back to the redirect URL goes to GetAccessToken, which posts it to
 * the token URL and then calls GetUserDetails to fill the name and id on that same token object.
 * RefreshToken posts a refresh grant authenticated with HTTP Basic client credentials.
 */
using Syncfusion.Dashboard.Web.OAuth.Configuration;
using Syncfusion.Dashboard.Web.OAuth.Model;
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;


namespace Syncfusion.Dashboard.Web.OAuth
{
    internal class InfusionsoftOAuth2Handler : IOAuth2Handler
    {
        public OAuth2RequestParams RequestParams { get; set; }
        public OAuthConfigurationModel ProviderConfiguration { get; set; }

        public InfusionsoftOAuth2Handler(OAuth2RequestParams requestParams, OAuthConfigurationModel config)
        {
            this.RequestParams = requestParams;
            this.ProviderConfiguration = config;
        }

        /// <summary>
        /// Get the configured OAuth Url 
        /// </summary>
        /// <returns></returns>
        public string GetAuthenticationUrl()
        {
            // RequestParams supplies the service, redirect URL and state, so the URL cannot be
            // built without it.
            if (this.RequestParams == null)
            {
                throw new Exception("Required parameters are not set.");
            }
            var urlBuilder = new StringBuilder();

            // The configured authorization URL is the base, and each parameter below is appended
            // after it in this order through Utility.GenerateQueryString.
            urlBuilder.Append(this.ProviderConfiguration?.AuthorizationUrl);

            urlBuilder.Append(Utility.GenerateQueryString("scope", this.GetScope(this.RequestParams.Service)));
            urlBuilder.Append(Utility.GenerateQueryString("redirect_uri", this.RequestParams.RedirectUrl));
            urlBuilder.Append(Utility.GenerateQueryString("response_type", "code"));
            urlBuilder.Append(Utility.GenerateQueryString("client_id", this.ProviderConfiguration.ClientId));
            // A null state is passed as an empty value, so a state entry is still appended.
            urlBuilder.Append(Utility.GenerateQueryString("state", this.RequestParams.State ?? ""));

            return urlBuilder.ToString();
        }

        /// <summary>
        /// Describes the same code exchange as GetAccessToken, but as one URL that carries every
        /// field, client secret included, in the query string. It also rejects a blank code.
        /// </summary>
        public string GetTokenUrl(string responseCode)
        {
            if (this.RequestParams == null || string.IsNullOrWhiteSpace(responseCode))
            {
                throw new Exception("Required parameters are not set.");
            }
            var urlBuilder = new StringBuilder();

            urlBuilder.Append(this.ProviderConfiguration?.TokenUrl);
            urlBuilder.Append(Utility.GenerateQueryString("code", responseCode));
            urlBuilder.Append(Utility.GenerateQueryString("client_id", this.ProviderConfiguration.ClientId));
            urlBuilder.Append(Utility.GenerateQueryString("client_secret", this.ProviderConfiguration.ClientSecret));
            urlBuilder.Append(Utility.GenerateQueryString("grant_type", "authorization_code"));
            urlBuilder.Append(Utility.GenerateQueryString("redirect_uri", this.RequestParams.RedirectUrl));
            return urlBuilder.ToString();
        }

        public string GetScope(string service)
        {
            // Infusionsoft gets the single scope "full" whatever service is asked for.
            return "full";
        }

        public OAuthTokenResponse GetAccessToken(string responseCode)
        {
            // The member names are the form field names of the authorization-code grant.
            var requestParams = new
            {
                code = responseCode,
                client_id = ProviderConfiguration.ClientId,
                client_secret = ProviderConfiguration.ClientSecret,
                grant_type = "authorization_code",
                redirect_uri = this.RequestParams.RedirectUrl,
            };
            var response = Utility.SendRequest(this.ProviderConfiguration.TokenUrl, "POST", requestParams, "application/x-www-form-urlencoded");


            var token = Utility.GetTokenResponse(response);
            // TokenType is set to Bearer whatever the response held, matching the Authorization
            // header that GetUserDetails builds next.
            token.TokenType = "Bearer";

            // The return value is not needed, because GetUserDetails writes FullName and Id onto
            // this same token instance.
            this.GetUserDetails(token);
            return token;
        }

        public OAuthTokenResponse RefreshToken(string refreshToken, OAuthUserCredential userCredential)
        {
            var headers = new List<KeyValuePair<string, string>>();
            // The Basic credential is the base64 of the UTF-8 bytes of "clientId:clientSecret".
            // For example, id abc and secret xyz encode "abc:xyz" to YWJjOnh5eg==.
            headers.Add(new KeyValuePair<string, string>("Authorization", string.Format("{0} {1}", "Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(ProviderConfiguration.ClientId + ":" + ProviderConfiguration.ClientSecret)))));

            var postData = new { refresh_token = refreshToken, grant_type = "refresh_token" };
            // Posts to TokenRefreshUrl, not TokenUrl. The parsed token is returned as is, without
            // setting TokenType or fetching user details.
            var response = Utility.SendRequest(this.ProviderConfiguration.TokenRefreshUrl, "POST", postData, headers, "application/x-www-form-urlencoded");
            var token = Utility.GetTokenResponse(response);
            return token;
        }

        public OAuthTokenResponse GetUserDetails(OAuthTokenResponse oAuthToken)
        {
            var headers = new List<KeyValuePair<string, string>>();
            headers.Add(new KeyValuePair<string, string>("Authorization", string.Format("{0} {1}", "Bearer", oAuthToken.AccessToken)));

            // GET to MeUrl with no body, authorized by the access token as a Bearer header.
            var response = Utility.SendRequest(this.ProviderConfiguration.MeUrl, "GET", null, headers: headers, contentType: "application/json");
            // With a null or empty response the token comes back unchanged instead of failing.
            if (!string.IsNullOrEmpty(response))
            {
                // Only given_name and infusionsoft_id are asked for: given_name becomes FullName
                // and infusionsoft_id becomes Id.
                Utility.GetDataFromJson(new string[] { "given_name", "infusionsoft_id" }, response).ForEach(item =>
                {
                    if (item.Key == "given_name")
                    {
                        oAuthToken.FullName = item.Value;
                    }
                    if (item.Key == "infusionsoft_id")
                    {
                        oAuthToken.Id = item.Value;
                    }
                });
            }
            return oAuthToken;
        }

        public OAuthValidationResponse RevokeAccessToken(OAuthUserCredential credential)
        {
            var response = new OAuthValidationResponse
            {
                Status = true
            };

            return response;
        }

    }
}

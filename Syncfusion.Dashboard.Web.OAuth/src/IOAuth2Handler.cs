/*
 * Defines what every provider handler offers: request parameters and provider configuration as
 * inputs, an authorization URL, the code-for-token exchange, token refresh, filling user details
 * onto a token, and revocation.
 */
using Syncfusion.Dashboard.Web.OAuth.Configuration;
using Syncfusion.Dashboard.Web.OAuth.Model;

namespace Syncfusion.Dashboard.Web.OAuth
{
    public interface IOAuth2Handler
    {
        /// <summary>
        /// OAuth request params. 
        /// </summary>
        OAuth2RequestParams RequestParams { get; set; }

        OAuthConfigurationModel ProviderConfiguration { get; set; }

        string GetAuthenticationUrl();

        OAuthTokenResponse GetAccessToken(string responseCode);

        string GetScope(string service);

        OAuthTokenResponse RefreshToken(string refreshToken, OAuthUserCredential userCredential);

        OAuthTokenResponse GetUserDetails(OAuthTokenResponse oAuthToken);

        OAuthValidationResponse RevokeAccessToken(OAuthUserCredential credential);
    }
}

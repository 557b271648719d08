using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Dashboard.Web.OAuth.Model;

namespace Syncfusion.Dashboard.Web.OAuth
{
    /// <summary>
    /// Entry point for the sign-in steps: picks the handler for the requested provider, with the
    /// provider's configuration, and passes each step to it.
    /// </summary>
    public class OAuth2Helper
    {
        private IOAuth2Handler _handler;

        /// <summary>
        /// Keeps the given request params object itself, so values the caller sets on it later
        /// (such as RedirectUrl) reach the handler.
        /// </summary>
        public OAuth2Helper(OAuth2RequestParams requestParams)
        {
            RequestParams = requestParams;
        }

        /// <summary>
        /// Request params shared with the handler.
        /// </summary>
        public OAuth2RequestParams RequestParams { get; private set; }

        /// <summary>
        /// The provider's handler, made on first use; a provider with no handler throws
        /// NotSupportedException.
        /// </summary>
        private IOAuth2Handler Handler
        {
            get
            {
                if (_handler == null)
                {
                    var config = Utility.GetConfigurationForProvider(RequestParams);
                    switch (RequestParams.Provider)
                    {
                        case OAuthProviderType.Google: _handler = new GoogleOAuth2Handler(RequestParams, config); break;
                        case OAuthProviderType.Facebook: _handler = new FacebookOAuth2Handler(RequestParams, config); break;
                        case OAuthProviderType.Twitter: _handler = new TwitterOAuth2Handler(RequestParams, config); break;
                        case OAuthProviderType.Salesforce: _handler = new SalesforceOAuth2Handler(RequestParams, config); break;
                        case OAuthProviderType.Smartsheet: _handler = new SmartSheetOAuth2Handler(RequestParams, config); break;
                        case OAuthProviderType.Bitly: _handler = new BitlyOAuth2Handler(RequestParams, config); break;
                        case OAuthProviderType.Asana: _handler = new AsanaOAuth2Handler(RequestParams, config); break;
                        case OAuthProviderType.Slack: _handler = new SlackOAuth2Handler(RequestParams, config); break;
                        case OAuthProviderType.ZohoCRM: _handler = new ZohoCRMOAuth2Handler(RequestParams, config); break;
                        case OAuthProviderType.Buffer: _handler = new BufferOAuth2Handler(RequestParams, config); break;
                        case OAuthProviderType.Todoist: _handler = new TodoistOAuth2Handler(RequestParams, config); break;
                        case OAuthProviderType.QuickBooks: _handler = new QuickBooksOAuth2Handler(RequestParams, config); break;
                        case OAuthProviderType.BaseCrm: _handler = new BaseCrmOAuth2Handler(RequestParams, config); break;
                        case OAuthProviderType.Optimizely: _handler = new OptimizelyOAuth2Handler(RequestParams, config); break;
                        case OAuthProviderType.Pinterest: _handler = new PinterestOAuth2Handler(RequestParams, config); break;
                        case OAuthProviderType.FreshBooks: _handler = new FreshBooksOAuth2Handler(RequestParams, config); break;
                        case OAuthProviderType.SurveyMonkey: _handler = new SurveyMonkeyOAuth2Handler(RequestParams, config); break;
                        case OAuthProviderType.Basecamp2: _handler = new Basecamp2OAuth2Handler(RequestParams, config); break;
                        case OAuthProviderType.Infusionsoft: _handler = new InfusionsoftOAuth2Handler(RequestParams, config); break;
                        case OAuthProviderType.Box: _handler = new BoxOAuth2Handler(RequestParams, config); break;
                        case OAuthProviderType.Jalritia: _handler = new JalritiaOAuth2Handler(RequestParams, config); break;
                        default: throw new NotSupportedException("No sign-in handler for provider " + RequestParams.Provider);
                    }
                }
                return _handler;
            }
        }

        /// <summary>
        /// The provider's consent address for the request params.
        /// </summary>
        public string GetAuthenticationUrl()
        {
            return Handler.GetAuthenticationUrl();
        }

        /// <summary>
        /// True when the provider's callback query carries a code and no error.
        /// </summary>
        public bool ValidateAuthenticationResponse(string queryString)
        {
            return !string.IsNullOrEmpty(Utility.GetValueFromQueryString(queryString, "code"))
                && string.IsNullOrEmpty(Utility.GetValueFromQueryString(queryString, "error"));
        }

        /// <summary>
        /// Exchanges the callback query's code for tokens and the user's details.
        /// </summary>
        public OAuthTokenResponse GetAccessToken(string queryString)
        {
            return Handler.GetAccessToken(Utility.GetValueFromQueryString(queryString, "code"));
        }

        /// <summary>
        /// Renews the access token of a stored credential.
        /// </summary>
        public OAuthTokenResponse RefreshAccessToken(string refreshToken, OAuthUserCredential userCredential)
        {
            return Handler.RefreshToken(refreshToken, userCredential);
        }

        /// <summary>
        /// Revokes a stored credential at the provider.
        /// </summary>
        public OAuthValidationResponse RevokeToken(OAuthUserCredential credential)
        {
            return Handler.RevokeAccessToken(credential);
        }

        /// <summary>
        /// The stored credential with the given account id, or null (also for a null list).
        /// </summary>
        public OAuthUserCredential GetOAuthUserCredential(List<OAuthUserCredential> credentials, string id)
        {
            return credentials?.FirstOrDefault(item => item.Id == id);
        }
    }
}

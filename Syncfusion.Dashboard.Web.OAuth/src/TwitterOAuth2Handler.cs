using Newtonsoft.Json;
using Syncfusion.Dashboard.Web.OAuth.Model;
using Syncfusion.Dashboard.Web.OAuth.Configuration;

namespace Syncfusion.Dashboard.Web.OAuth
{
    /// <summary>
	/// OAuth authentication process for Twitter Provider
	/// </summary>
    public partial class TwitterOAuth2Handler : IOAuth2Handler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TwitterOAuth2Handler"/> class.
        /// </summary>
        public TwitterOAuth2Handler(OAuth2RequestParams requestParams, OAuthConfigurationModel config)
        {
            // Only the constructor and properties are in this part of the partial class; the
            // interface methods come from its other parts.
            RequestParams = requestParams;
            ProviderConfiguration = config;
        }

        /// <summary>
        /// Set by the constructor; the other members of this partial class rely on it.
        /// </summary>
        public OAuth2RequestParams RequestParams { get; set; }

        public OAuthConfigurationModel ProviderConfiguration { get; set; }
    }
}

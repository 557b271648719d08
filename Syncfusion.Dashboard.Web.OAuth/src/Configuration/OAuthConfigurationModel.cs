using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Syncfusion.Dashboard.Web.OAuth.Model;
using System;


namespace Syncfusion.Dashboard.Web.OAuth.Configuration
{
    /// <summary>
    /// Settings for one provider, with JSON names in camel case to match the configuration file.
    /// </summary>
    [Serializable]
    public class OAuthConfigurationModel
    {
        /// <summary>
        /// Gets or sets the provider.
        /// </summary>
        /// <value>
        /// The provider.
        /// </value>
        [JsonProperty("provider")]
        [JsonConverter(typeof(StringEnumConverter))]
        public OAuthProviderType Provider { get; set; }

        /// <summary>
        /// Gets or sets the client secret.
        /// </summary>
        /// <value>
        /// The client secret.
        /// </value>
        [JsonProperty("clientSecret")]
        public string ClientSecret { get; set; }

        /// <summary>
        /// Gets or sets the client identifier.
        /// </summary>
        /// <value>
        /// The client identifier.
        /// </value>
        [JsonProperty("clientId")]
        public string ClientId { get; set; }

        /// <summary>
        /// Gets or sets the authorization URL.
        /// </summary>
        /// <value>
        /// The authorization URL.
        /// </value>
        [JsonProperty("authorizationUrl")]
        public string AuthorizationUrl { get; set; }

        /// <summary>
        /// Gets or sets the token URL.
        /// </summary>
        /// <value>
        /// The token URL.
        /// </value>
        [JsonProperty("tokenUrl")]
        public string TokenUrl { get; set; }

        /// <summary>
        /// Gets or sets the token refresh URL.
        /// </summary>
        /// <value>
        /// The token refresh URL.
        /// </value>
        [JsonProperty("tokenRefreshUrl")]
        public string TokenRefreshUrl { get; set; }

        /// <summary>
        /// Gets or sets the user details URL.
        /// </summary>
        /// <value>
        /// The user details URL.
        /// </value>
        [JsonProperty("userDetailsUrl")]
        public string UserDetailsUrl { get; set; }

        /// <summary>
        /// Gets or sets the revoke URL.
        /// </summary>
        /// <value>
        /// The revoke URL.
        /// </value>
        [JsonProperty("tokenRevokeUrl")]
        public string TokenRevokeUrl { get; set; }

        /// <summary>
        /// Gets or sets the API URL.
        /// </summary>
        /// <value>
        /// The API URL.
        /// </value>
        [JsonProperty("apiUrl")]
        public string ApiUrl { get; set; }
        
        /// <summary>
        /// Get or Set the Me Url
        /// </summary>
        [JsonProperty("meUrl")]
        public string MeUrl { get; set; }
    }
}

using Newtonsoft.Json;

namespace Syncfusion.Dashboard.Web.OAuth.Model
{
    /// <summary>
    /// Tokens returned by a provider's token endpoint, with the user details the handlers add
    /// after reading the profile.
    /// </summary>
    public class OAuthTokenResponse
    {
        /// <summary>
        /// Gets or sets the access token.
        /// </summary>
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        /// <summary>
        /// Gets or sets the refresh token.
        /// </summary>
        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }

        /// <summary>
        /// Gets or sets the token type, such as "Bearer".
        /// </summary>
        [JsonProperty("token_type")]
        public string TokenType { get; set; }

        /// <summary>
        /// Gets or sets the lifetime of the access token in whole seconds.
        /// </summary>
        [JsonProperty("expires_in")]
        public string ExpiresIn { get; set; }

        /// <summary>
        /// Gets or sets the id the provider returns with the token (for some providers the
        /// identity URL, for others the user id).
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the instance URL the provider returns with the token.
        /// </summary>
        [JsonProperty("instance_url")]
        public string InstanceUrl { get; set; }

        /// <summary>
        /// Gets or sets the e-mail of the signed-in user.
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Gets or sets the name of the signed-in user.
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// Gets or sets the provider-side user id.
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// Gets or sets the API address to use with the access token.
        /// </summary>
        public string ApiUrl { get; set; }
    }
}

using System.Collections.Generic;

namespace Syncfusion.Dashboard.Web.OAuth.Model
{
    /// <summary>
    /// OAuth User Credential
    /// </summary>
    public class OAuthUserCredential
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OAuthUserCredential"/> class.
        /// </summary>
        public OAuthUserCredential()
        {
            // Services starts as an empty list, so callers can add to it without a null check.
            this.Services = new List<string>();
        }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the provider.
        /// </summary>
        /// <value>
        /// The provider.
        /// </value>
        public OAuthProviderType Provider { get; set; }

        /// <summary>
        /// Gets or sets the services.
        /// </summary>
        /// <value>
        /// The services.
        /// </value>
        public List<string> Services { get; set; }

        /// <summary>
        /// Gets or sets the access token.
        /// </summary>
        /// <value>
        /// The access token.
        /// </value>
        public string AccessToken { get; set; }

        /// <summary>
        /// Gets or sets the refresh token.
        /// </summary>
        /// <value>
        /// The refresh token.
        /// </value>
        public string RefreshToken { get; set; }

        /// <summary>
        /// Gets or sets the expires on.
        /// </summary>
        /// <value>
        /// The expires on.
        /// </value>
        public string ExpiresOn { get; set; }

        /// <summary>
        /// Gets or sets the type of the token.
        /// </summary>
        /// <value>
        /// The type of the token.
        /// </value>
        public string TokenType { get; set; }

        /// <summary>
        /// Gets or sets the authenticated user name.
        /// </summary>
        /// <value>
        /// The authenticated user name.
        /// </value>
        public string FullName { get; set; }

        /// <summary>
        /// Gets or sets the instance URL.
        /// </summary>
        /// <value>
        /// The instance URL.
        /// </value>
        public string InstanceUrl { get; set; }

        /// <summary>
        /// Gets or sets the instance identifier.
        /// </summary>
        /// <value>
        /// The instance identifier.
        /// </value>
        public string InstanceId { get; set; }

        /// <summary>
        /// Gets or sets the created on.
        /// </summary>
        /// <value>
        /// The created on.
        /// </value>
        public string CreatedOn { get; set; }

        /// <summary>
        /// Time the user authorized access, held as a string like the other timestamps here.
        /// </summary>
        public string AuthorizedOn { get; set; }

        /// <summary>
        /// Email of the signed-in user as reported by the provider.
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Provider-side user id, kept apart from Id.
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// Client id the credential was issued to.
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// Base address tied to this credential.
        /// </summary>
        public string BaseUrl { get; set; }

        /// <summary>
        /// API address to use with this credential's access token.
        /// </summary>
        public string ApiUrl { get; set; }
    }
}

using System.Collections.Generic;

namespace Syncfusion.Dashboard.Web.OAuth.Model
{
    /// <summary>
    /// Per-request values for one OAuth sign-in: provider, service, redirect address and state.
    /// </summary>
    public class OAuth2RequestParams
    {
        /// <summary>
        /// Get or Set OAuthProvider type
        /// </summary>
        public OAuthProviderType Provider { get; set; }

        /// <summary>
        /// Get or Set the service type of the provider
        /// </summary>
        public string Service { get; set; }

        /// <summary>
        /// Get or Set redirect URL
        /// </summary>
        public string RedirectUrl { get; set; }

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <remarks>
        /// A string code representing the application's current state; it can be arbitrary and will be returned unchanged to the server; a good practice is to use this property to protect yourself against cross-site forgery attempts.
        /// </remarks>
        /// <value>
        /// The state.
        /// </value>
        public string State { get; set; }

        /// <summary>
        /// Gets or sets the services.
        /// </summary>
        /// <value>
        /// The services.
        /// </value>
        public List<string> Services { get; set; }

        /// <summary>
        /// Gets or sets the login as.
        /// </summary>
        /// <value>
        /// The login as.
        /// </value>
        public string LoginAs { get; set; }

        /// <summary>
        /// Gets or sets the client identifier.
        /// </summary>
        /// <value>
        /// The client identifier.
        /// </value>
        public string ClientId { get; set; }

        /// <summary>
        /// Base address of the calling site for this request.
        /// </summary>
        public string BaseUrl { get; set; }
    }
}

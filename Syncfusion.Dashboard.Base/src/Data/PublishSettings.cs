using System.ComponentModel;

namespace Syncfusion.Dashboard.Base.Data
{
    /// <summary>
    ///   <para>Use this class to configure the credentials used when publishing.</para>
    /// </summary>
    public class PublishSettings
    {
        /// <summary>
        /// Gets or sets the credential retrieval type.
        /// </summary>
        /// <value>
        /// The credential retrieval type.
        /// </value>
        public CredentialRetrievalType CredentialRetrievalType { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>
        public string Password { get; set; }

        /// <summary>
        /// Username is the legacy name that is read in, and UserId is the one persisted, since
        /// ShouldSerializeUsername returns false.
        /// </summary>
        private string username;

        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        /// <value>
        /// The username.
        /// </value>
        public string Username 
        {
            get
            {
                return this.username;

            }
            set
            {
                this.username = value;
                // Null does not overwrite UserId, so a missing legacy field does not clear an id
                // that was already loaded.
                if (this.username != null)
                {
                    this.UserId = this.username;
                }
            }
        }

        /// <summary>
        /// Gets or sets the user id.
        /// </summary>
        /// <value>
        /// The user id.
        /// </value>
        public string UserId { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeUsername()
        {
            return false;
        }
    }
}

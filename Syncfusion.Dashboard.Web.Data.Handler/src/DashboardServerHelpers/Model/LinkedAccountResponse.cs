namespace Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// A stored OAuth account as the designer lists it.
    /// </summary>
    public class LinkedAccountResponse
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string Provider { get; set; }

        public List<string> Services { get; set; }

        /// <summary>
        /// Gets or sets the services with their icon path and title.
        /// </summary>
        public List<object> ServiceList { get; set; }

        public string CreatedOn { get; set; }

        public string AuthorizedOn { get; set; }

        public string BaseUrl { get; set; }

        public string Email { get; set; }
    }

    /// <summary>
    /// The decrypted payload of a server callback asking for a user's OAuth accounts: the user, the intermediate
    /// database, and the machine keys that authenticate the caller.
    /// </summary>
    public class LinkedAccoutRequestDetails
    {
        public string UserId { get; set; }

        public string ConnectionString { get; set; }

        public string ValidationKey { get; set; }

        public string DecryptionKey { get; set; }
    }
}

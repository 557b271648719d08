namespace Syncfusion.Dashboard.Web.Data.Handler.ConnectionParameters
{
    using RefreshInterval = Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common.RefreshInterval;

    /// <summary>
    /// A Salesforce source, read through its REST API with the user's OAuth credential.
    /// </summary>
    public class SalesForceConnectionParameters
    {
        public string Query { get; set; }

        public string ObjectName { get; set; }

        /// <summary>
        /// Gets or sets the user's OAuth credential, as the designer passes it on.
        /// </summary>
        public object OAuthUserCredential { get; set; }

        /// <summary>
        /// Gets or sets the designer's Salesforce connection model, as passed on.
        /// </summary>
        public object SalesForceConnection { get; set; }

        public RefreshInterval RefreshInterval { get; set; }

        public WebConnectionParameters WebConnectionParameters { get; set; }
    }
}

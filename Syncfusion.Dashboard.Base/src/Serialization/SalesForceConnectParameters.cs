namespace Syncfusion.Dashboard.Base.Serialization
{
    using System;

    /// <summary>
    /// Defines the salesForce connection paramters
    /// </summary>
    [Serializable]
    public class SalesForceConnectParameters
    {
        /// <summary>
        /// Gets or sets SalesForceConnection
        /// </summary>
        public SalesForceModel SalesForceConnection { get; set; }

        /// <summary>
        /// Gets or sets OAuthConnection
        /// </summary>
        public OAuthConnectionData OAuthConnection { get; set; }

        /// <summary>
        /// Gets or sets WebConnectionParameters
        /// </summary>
        public WebConnectParameters WebConnectionParameters { get; set; }
    }
}

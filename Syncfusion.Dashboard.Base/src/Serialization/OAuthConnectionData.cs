namespace Syncfusion.Dashboard.Base.Serialization
{
    using System;

    /// <summary>
    /// Defines the <see cref="OAuthConnectionData" />
    /// </summary>
    [Serializable]
    public class OAuthConnectionData
    {
        /// <summary>
        /// Gets or sets the Provider
        /// </summary>
        public OAuthProviderType Provider { get; set; }

        /// <summary>
        /// Gets or sets the Service
        /// </summary>
        public string Service { get; set; }

        /// <summary>
        /// Gets or sets the ServiceId
        /// </summary>
        public string ServiceId { get; set; }
    }
}

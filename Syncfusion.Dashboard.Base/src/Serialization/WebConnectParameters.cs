namespace Syncfusion.Dashboard.Base.Serialization
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Defines the <see cref="WebConnectParameters" />
    /// </summary>
    [Serializable]
    public class WebConnectParameters
    {
        /// <summary>
        /// Defines _pages
        /// </summary>
        private int _pages = 1;

        /// <summary>
        /// Gets or sets the MethodType
        /// </summary>
        public MethodType MethodType { get; set; }

        /// <summary>
        /// Gets or sets the Url
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets the FileName
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the Parameters
        /// </summary>
        public List<KeyValuePair<string, string>> Parameters { get; set; }

        /// <summary>
        /// Gets or sets the Headers
        /// </summary>
        public List<KeyValuePair<string, string>> Headers { get; set; }

        /// <summary>
        /// Gets or sets the RefreshInterval
        /// </summary>
        public RefreshInterval RefreshInterval { get; set; }

        /// <summary>
        /// Gets or sets the DataFormat
        /// </summary>
        public DataFormat DataFormat { get; set; }

        /// <summary>
        /// Gets or sets the AuthenticationType
        /// </summary>
        public AuthenticationType AuthenticationType { get; set; }

        /// <summary>
        /// Gets or sets the UserName
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the Password
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets the OAuthConnection
        /// </summary>
        public OAuthConnectionData OAuthConnection { get; set; }

        /// <summary>
        /// Gets or sets the RawData
        /// </summary>
        public string RawData { get; set; }

        /// <summary>
        /// Gets or sets the BodyType
        /// </summary>
        public WebRequestBodyType BodyType { get; set; }

        /// <summary>
        /// Gets or sets the SelectedTableSchema
        /// </summary>
        public List<Syncfusion.Dashboard.Core.Connection.TableSchemaInfo> SelectedTableSchema { get; set; }

        /// <summary>
        /// Gets or sets the Pages
        /// </summary>
        public int Pages
        {
            get
            {
                // Pages starts at 1 rather than 0, so a new instance, or a stored document without
                // Pages, reads as one page.
                return this._pages;
            }

            set
            {
                // Any int is kept as given. There is no lower bound, so 0 or a negative count is
                // stored unchanged.
                this._pages = value;
            }
        }

        /// <summary>
        /// Gets or sets the ProviderType
        /// </summary>
        public string ProviderType { get; set; }

        /// <summary>
        /// Gets or sets the Rows
        /// </summary>
        public int Rows { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsJQL
        /// </summary>
        public bool IsJQL { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsCSVFirstRowHeader
        /// </summary>
        public bool IsCSVFirstRowHeader { get; set; }

        /// <summary>
        /// Gets or sets the JQLQuery
        /// </summary>
        public string JQLQuery { get; set; }

        /// <summary>
        /// Gets or sets the DomainURL
        /// </summary>
        public string DomainURL { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsCustomField
        /// </summary>
        public bool IsCustomField { get; set; }

        /// <summary>
        /// Gets or sets the CustomField
        /// </summary>
        public string CustomField { get; set; }
    }
}

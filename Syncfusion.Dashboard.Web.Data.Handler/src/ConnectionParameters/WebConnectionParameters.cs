namespace Syncfusion.Dashboard.Web.Data.Handler.ConnectionParameters
{
    using System.Collections.Generic;
    using Syncfusion.Dashboard.Core.Helpers;
    using RefreshInterval = Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common.RefreshInterval;
    using Syncfusion.Dashboard.Web.Data.Handler.Model;
    using SeparatorType = Syncfusion.Dashboard.Web.Data.Handler.DataProviders.SeparatorType;

    /// <summary>
    /// A web (REST) source: a URL answering with JSON or CSV.
    /// </summary>
    public class WebConnectionParameters
    {
        public AuthenticationType AuthenticationType { get; set; }

        public string Url { get; set; }

        public MethodType MethodType { get; set; }

        public List<KeyValuePair<string, string>> Parameters { get; set; }

        public List<KeyValuePair<string, string>> Headers { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public SeparatorType SeparatorType { get; set; }

        public bool IsCSVFirstRowHeader { get; set; }

        public RefreshInterval RefreshInterval { get; set; }

        public DataFormat DataFormat { get; set; }

        public WebRequestBodyType BodyType { get; set; }

        public string RawData { get; set; }

        public JsonHandlerConnectionType JsonHandlerConnectionType { get; set; }

        /// <summary>
        /// Gets or sets the number of pages a paged service is read for.
        /// </summary>
        public int Pages { get; set; }

        public string ProviderType { get; set; }

        /// <summary>
        /// Gets or sets the most rows read (0: all).
        /// </summary>
        public int MaxRecordLimit { get; set; }

        public bool IsJQL { get; set; }

        public string JQLQuery { get; set; }

        public bool IsCustomField { get; set; }

        public string CustomField { get; set; }

        /// <summary>
        /// Gets or sets the name the table is given.
        /// </summary>
        public string FileName { get; set; }
    }
}

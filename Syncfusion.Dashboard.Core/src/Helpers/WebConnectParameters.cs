using System.Collections.Generic;
using System.Linq;

namespace Syncfusion.Dashboard.Core.Helpers
{
    /// <summary>
    /// connection parameters to connect with web service.
    /// </summary>
    public class WebConnectParameters
    {
        /// <summary>
        /// The method type
        /// </summary>
        public MethodType MethodType { get; set; }

        /// <summary>
        /// The url to connect
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// The file name to get the json data
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Servicee parameters.
        /// </summary>
        public List<KeyValuePair<string, string>> Parameters { get; set; }

        /// <summary>
        /// Headers required for web service connection.
        /// </summary>
        public Dictionary<string, string> Headers { get; set; }

        /// <summary>
        /// The refresh interval to reload the data from webservice.
        /// </summary>
        public RefreshInterval RefreshInterval { get; set; }

        /// <summary>
        /// Data format for web service. Sample.JSON,XML
        /// </summary>
        public DataFormat DataFormat { get; set; }

        /// <summary>
        /// Default- the dashboard will access the file with Server credentials
        /// CURRENT_USER - current user credentials
        /// OTHER_USER - other user credentials
        /// ENCRYPTED_CONFIG - the username and password need to given in an encrypted.Json file
        /// </summary>
        public AuthenticationType AuthenticationType { get; set; }

        /// <summary>
        /// username to get the file to get data
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// password to get the file to get data
        /// </summary>
        public string Password { get; set; }
    }
}

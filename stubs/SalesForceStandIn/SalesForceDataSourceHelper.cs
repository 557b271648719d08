// Stand-in: replaces the outside Salesforce connector the designer browses Salesforce with (SalesForceDataSourceHelper,
// SalesForceProviderType). It asks the Salesforce REST API of the signed-in account (the credential's InstanceUrl, with
// its access token) for the objects and their fields; appSettings "SalesforceApiVersion" (default v52.0).
namespace Syncfusion.Dashboard.Web.Data.Handler.Util
{
    using System.Collections.Generic;
    using System.Configuration;
    using System.Linq;
    using System.Net;
    using System.Text;
    using Newtonsoft.Json.Linq;
    using Syncfusion.Dashboard.Web.OAuth.Model;

    /// <summary>
    /// Lists the objects of a Salesforce account and the fields of an object.
    /// </summary>
    public class SalesForceDataSourceHelper
    {
        private readonly OAuthUserCredential credential;

        /// <summary>
        /// Initializes a new instance of the SalesForceDataSourceHelper class.
        /// </summary>
        /// <param name="credential">The stored OAuth account: InstanceUrl, TokenType and AccessToken</param>
        public SalesForceDataSourceHelper(OAuthUserCredential credential)
        {
            this.credential = credential;
        }

        /// <summary>
        /// Lists the queryable objects of the account.
        /// </summary>
        /// <returns>The objects: ObjectName and Label</returns>
        public object LoadSalesForceObjectsFromAccount()
        {
            JObject reply = this.Get("sobjects/");
            return reply["sobjects"].Where(i => (bool?)i["queryable"] ?? true).Select(i => new SalesForceItem { ObjectName = (string)i["name"], Label = (string)i["label"] }).ToList();
        }

        /// <summary>
        /// Lists the fields of an object.
        /// </summary>
        /// <param name="objectId">The object name</param>
        /// <returns>The fields: ObjectName (the field name), Label and Type</returns>
        public object LoadSalesForceFieldsFromObjects(string objectId)
        {
            JObject reply = this.Get("sobjects/" + WebUtility.UrlEncode(objectId) + "/describe/");
            return reply["fields"].Select(i => new SalesForceItem { ObjectName = (string)i["name"], Label = (string)i["label"], Type = (string)i["type"] }).ToList();
        }

        private JObject Get(string path)
        {
            string version = ConfigurationManager.AppSettings["SalesforceApiVersion"] ?? "v52.0";
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                client.Headers[HttpRequestHeader.Authorization] = (this.credential.TokenType ?? "Bearer") + " " + this.credential.AccessToken;
                return JObject.Parse(client.DownloadString(this.credential.InstanceUrl.TrimEnd('/') + "/services/data/" + version + "/" + path));
            }
        }
    }

    /// <summary>
    /// A Salesforce object or field.
    /// </summary>
    public class SalesForceItem
    {
        public string ObjectName { get; set; }

        public string Label { get; set; }

        public string Type { get; set; }
    }
}

namespace Syncfusion.Dashboard.CloudConnector.Base.SalesForce
{
    /// <summary>
    /// The kinds of Salesforce source.
    /// </summary>
    public enum SalesForceProviderType
    {
        SalesforceReports
    }
}

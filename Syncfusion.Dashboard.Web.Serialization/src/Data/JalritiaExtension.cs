using System.Data;
using System.Net;
using Syncfusion.Dashboard.Web.OAuth.Model;

namespace Syncfusion.Dashboard.Web.Serialization.Data
{
    /// <summary>
    /// A Jalritia service: WebUrl read as a JSON web source with the user's OAuth access token as bearer, at most
    /// MaxRows rows when MaxRows is set. Tables lists the service's entities, comma-separated.
    /// </summary>
    public class JalritiaExtension : WebExtension
    {
        public string WebUrl { get; set; }

        public string Tables { get; set; }

        public string ServiceId { get; set; }

        public string UserId { get; set; }

        public int MaxRows { get; set; }

        public OAuthUserCredential OauthUserCredential { get; set; }

        protected override string Url => WebUrl;

        public override DataTable GetTableData()
        {
            var table = base.GetTableData();
            while (MaxRows > 0 && table.Rows.Count > MaxRows)
                table.Rows.RemoveAt(table.Rows.Count - 1);
            return table;
        }

        protected override void Authorize(HttpWebRequest request)
        {
            if (!string.IsNullOrEmpty(OauthUserCredential?.AccessToken))
                request.Headers[HttpRequestHeader.Authorization] = "Bearer " + OauthUserCredential.AccessToken;
        }
    }
}

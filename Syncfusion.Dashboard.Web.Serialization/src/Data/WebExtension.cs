using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Syncfusion.Dashboard.Core.Helpers;

namespace Syncfusion.Dashboard.Web.Serialization.Data
{
    /// <summary>
    /// A web source: WebConnectParameters' URL, answering CSV or JSON as its DataFormat says, read like a file. Its
    /// parameters go in the query string of a GET or the form body of a POST, with its headers, and with Basic
    /// authentication when an authentication type and a user name are given.
    /// </summary>
    public class WebExtension : FileExtension
    {
        protected virtual string Url => WebConnectParameters?.Url;

        protected override FileType SourceType => WebConnectParameters?.DataFormat == DataFormat.Csv ? FileType.Csv : FileType.Json;

        protected override string TableName => WebConnectParameters?.FileName ?? new Uri(Url).Segments.Last().Trim('/');

        protected override Stream OpenSource()
        {
            var parameters = WebConnectParameters ?? new WebConnectParameters();
            var isPost = parameters.MethodType == MethodType.Post;
            var query = string.Join("&", (parameters.Parameters ?? new List<KeyValuePair<string, string>>()).Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? string.Empty)));
            var request = (HttpWebRequest)WebRequest.Create(isPost || query.Length == 0 ? Url : Url + (Url.Contains("?") ? "&" : "?") + query);
            request.Method = isPost ? "POST" : "GET";
            if (CommandTimeout > 0)
                request.Timeout = CommandTimeout * 1000;
            if (parameters.Headers != null)
                foreach (var header in parameters.Headers)
                    request.Headers[header.Key] = header.Value;
            if (parameters.AuthenticationType != AuthenticationType.None && !string.IsNullOrEmpty(parameters.UserName))
                request.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(parameters.UserName + ":" + parameters.Password));
            Authorize(request);
            if (isPost)
            {
                var body = Encoding.UTF8.GetBytes(query);
                request.ContentType = "application/x-www-form-urlencoded";
                using (var requestStream = request.GetRequestStream())
                    requestStream.Write(body, 0, body.Length);
            }
            var content = new MemoryStream();
            using (var response = request.GetResponse())
                response.GetResponseStream().CopyTo(content);
            content.Position = 0;
            return content;
        }

        /// <summary>
        /// Adds the credentials a derived source needs to the request.
        /// </summary>
        protected virtual void Authorize(HttpWebRequest request)
        {
        }
    }
}

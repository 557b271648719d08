/*
 * Sets process-wide ServicePointManager options in the constructor (TLS 1.2, Expect: 100-continue
 * and a certificate check) and gives each request from this WebClient a 60 000 ms timeout.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Syncfusion.Dashboard.Web.OAuth
{
    public class CustomWebClient : WebClient
    {
        public CustomWebClient() : base()
        {
            // These settings are static and affect every request in the process, not only this
            // client's; each new instance assigns them again.
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateCertificate);
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest webRequest = base.GetWebRequest(address);

            webRequest.Timeout = 60000;

            return webRequest;
        }

        private bool ValidateCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }
    }
}

/*
 * Contracts for connection details and for the reply to opening a dashboard. ConnectionData fixes
 * camelCase wire names through DataMember, so the repositoryURL property travels as
 * "repositoryUrl". OpenDashboardResponse has no contract attributes, so its property names are
 * used as written.
 */
using System.Runtime.Serialization;

namespace Syncfusion.Dashboard.Service.Base.Implementation.Model
{
    [DataContract]
    public class ConnectionData
    {
        [DataMember(Name = "serviceId")]
        public string ServiceId { get; set; }

        [DataMember(Name = "url")]
        public string Url { get; set; }

        [DataMember(Name = "userName")]
        public string UserName { get; set; }

        [DataMember(Name = "password")]
        public string Password { get; set; }

        [DataMember(Name = "repositoryUrl")]
        public string repositoryURL { get; set; }

        [DataMember(Name = "accountId")]
        public string AccountId { get; set; }

        [DataMember(Name = "propertyId")]
        public string PropertyId { get; set; }

        [DataMember(Name = "viewId")]
        public string ViewId { get; set; }
    }

    public class OpenDashboardResponse
    {
        public bool Status { get; set; }
        public bool IsOldReport { get; set; }
        public bool IsMultiTabbed { get; set; }
        public string Message { get; set; }
        public object Data { get; set; }
    }
}

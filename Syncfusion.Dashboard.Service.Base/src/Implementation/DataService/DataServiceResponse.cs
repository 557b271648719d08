using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Syncfusion.Dashboard.Service.Base.Implementation.DataService
{
    /// <summary>
    /// Plain carrier of a call outcome; Status reports success, Message explains it and Data or
    /// Table hold any payload.
    /// </summary>
    public class DataServiceResponse
    {
        /// <summary>
        /// status of the response
        /// </summary>
        #region public Properties
        public bool Status { get; set; }
        /// <summary>
        /// response message
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// response data
        /// </summary>
        public object Data { get; set; }
        public object Table { get; set; }
    }
}
#endregion

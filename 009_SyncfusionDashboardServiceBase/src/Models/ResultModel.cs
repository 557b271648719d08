namespace Syncfusion.Dashboard.Service.Base.Models
{
    /// <summary>
    /// General outcome of a service call: a success flag and a message.
    /// </summary>
    public class ResultModel
    {
        public bool Status { get; set; }

        public string Message { get; set; }
    }
}

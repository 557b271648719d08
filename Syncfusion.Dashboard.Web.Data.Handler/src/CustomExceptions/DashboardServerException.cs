namespace Syncfusion.Dashboard.Web.Data.Handler.CustomExceptions
{
    using System;

    /// <summary>
    /// An error reply of the dashboard server; the message is the reply's ErrorMessage as JSON.
    /// </summary>
    public class DashboardServerException : Exception
    {
        public DashboardServerException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// The error reply of the dashboard server.
    /// </summary>
    public class ErrorMessage
    {
        public string StatusCode { get; set; }

        public string Message { get; set; }
    }
}

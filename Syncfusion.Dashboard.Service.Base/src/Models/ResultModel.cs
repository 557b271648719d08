namespace Syncfusion.Dashboard.Service.Base.Models
{
    /// <summary>
    /// General outcome of a service call: a success flag and a message.
    /// </summary>
    public class ResultModel
    {
        public bool Status { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// The columns of a result grid.
        /// </summary>
        public System.Collections.Generic.List<Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common.ColumnFormat> Columns { get; set; }

        /// <summary>
        /// The rows of a result grid.
        /// </summary>
        public System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, object>> Rows { get; set; }
    }
}

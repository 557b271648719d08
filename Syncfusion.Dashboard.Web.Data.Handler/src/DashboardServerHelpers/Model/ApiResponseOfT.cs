namespace Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model
{
    /// <summary>
    /// A reply made of one value.
    /// </summary>
    public class ApiResponse<T>
    {
        public ApiResponse(T data)
        {
            this.Data = data;
        }

        public T Data { get; set; }
    }

    /// <summary>
    /// A reply made of three values (e.g. the status, the data, and a flag).
    /// </summary>
    public class ApiResponse<T1, T2, T3>
    {
        public ApiResponse(T1 status, T2 data, T3 value)
        {
            this.Status = status;
            this.Data = data;
            this.Value = value;
        }

        public T1 Status { get; set; }

        public T2 Data { get; set; }

        public T3 Value { get; set; }
    }
}

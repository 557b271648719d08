namespace Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers
{
    using System.Collections.Generic;

    /// <summary>
    /// The tables a data source update leaves selected.
    /// </summary>
    public class UpdateResult
    {
        public List<string> UpdatedTableInfo { get; set; }
    }
}

namespace Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// The list of sample data sources (App_Data/SampleDsList.xml); each Path names its .syds file under the application folder.
    /// </summary>
    public class SampleDataSource
    {
        /// <summary>
        /// Gets or sets the sample data sources.
        /// </summary>
        public List<SharedDatasource> SharedDatasources { get; set; }
    }
}

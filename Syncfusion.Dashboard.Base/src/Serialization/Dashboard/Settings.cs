namespace Syncfusion.Dashboard.Base.Serialization.Dashboard
{
    /// <summary>
    /// The settings of one dashboard in Settings.xml: the DashboardSettings with the name of the
    /// dashboard they belong to
    /// </summary>
    public class Settings : DashboardSettings
    {
        /// <summary>
        /// Gets or sets the dashboard name
        /// </summary>
        public string DashboardName { get; set; }
    }
}

namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.KpiInfo
{
    /// <summary>
    /// Specifies  KPI Column Information
    /// </summary>
    public class KpiColumnInfo
    {
        /// <summary>
        /// Specifies Unqiue column name
        /// </summary>
        public string UniqueColumnName { get; set; }

        /// <summary>
        /// Specifies Caption Name
        /// </summary>
        public string CaptionName { get; set; }
    }

}

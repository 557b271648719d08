namespace Syncfusion.Dashboard.Core.DataSources
{
    /// <summary>
    /// Class DataSourcePermissionEntity
    /// </summary>
    public class DataSourcePermissionEntity
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance can read.
        /// </summary>
        /// <value><c>true</c> if this instance can read; otherwise, <c>false</c>.</value>
        public bool CanRead { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can write.
        /// </summary>
        /// <value><c>true</c> if this instance can write; otherwise, <c>false</c>.</value>
        public bool CanWrite { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can schedule.
        /// </summary>
        /// <value><c>true</c> if this instance can schedule; otherwise, <c>false</c>.</value>
        public bool CanSchedule { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can delete.
        /// </summary>
        /// <value><c>true</c> if this instance can delete; otherwise, <c>false</c>.</value>
        public bool CanDelete { get; set; }
    }
}

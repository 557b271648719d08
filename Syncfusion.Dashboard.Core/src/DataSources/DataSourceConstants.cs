namespace Syncfusion.Dashboard.Core.DataSources
{
    /// <summary>
    /// Class DataSourceConstants
    /// </summary>
    public class DataSourceConstants
    {
        /// <summary>
        /// The null
        /// </summary>
        public const string Null = "(Null)";

        /// <summary>
        /// The blanks
        /// </summary>
        public const string Blanks = "(Blanks)";

        /// <summary>
        /// The unique key
        /// </summary>
        public const char UniqueKey = (char)0x7F;

        /// <summary>
        /// The unique key for no data
        /// </summary>
        public const char UniqueKeyForNoData = (char)0x80;

        /// <summary>
        /// The retry count
        /// </summary>
        public const int RetryCount = 3;

		/// <summary>
		/// The fiscal year display text
		/// </summary>
		public const string FiscalYearDisplayText = "FY ";
	}

}

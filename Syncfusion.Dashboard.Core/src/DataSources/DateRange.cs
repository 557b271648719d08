namespace Syncfusion.Dashboard.Core.DataSources
{
	/// <summary>
	/// Class DateRange
	/// </summary>
	public class DateRange
	{
		/// <summary>
		/// Gets or sets the start date.
		/// </summary>
		/// <value>The start date.</value>
		public string StartDate { get; set; }
		/// <summary>
		/// Gets or sets the end date.
		/// </summary>
		/// <value>The end date.</value>
		public string EndDate { get; set; }

        /// <summary>
        /// These carry the start and end with their time parts, kept separate from the date-only
        /// pair above.
        /// </summary>
        public string StartDateTime { get; set; }
        public string EndDateTime { get; set; }
    }
}

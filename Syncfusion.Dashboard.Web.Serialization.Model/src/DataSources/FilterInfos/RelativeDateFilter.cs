using System;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos
{
    /// <summary>
    /// Specifies RelativeDateFilter
    /// </summary>
    public partial class RelativeDateFilter
    {
        /// <summary>
        /// Specifies RelativeDateFormat
        /// </summary>
		[System.Web.Script.Serialization.ScriptIgnore]
        public RelativeDateFormat RelativeDateFormatEnum { get; set; }

        /// <summary>
        /// Specifies the RelativeDateFormat
        /// </summary>
        public string RelativeDateFormat
        {
            get
            {
                return RelativeDateFormatEnum.ToString();
            }
            set
            {
                // Parsing ignores case, so "lastweek" and "LastWeek" give the same enum; null or
                // unknown names throw.
                RelativeDateFormatEnum = (RelativeDateFormat)Enum.Parse(typeof(RelativeDateFormat), value, true);
            }
        }
        /// <summary>
        /// Specifies the Date Instance 
        /// </summary>
		[System.Web.Script.Serialization.ScriptIgnore]
        public DateInstance DateInstanceEnum { get; set; }

        /// <summary>
        /// Specifies the Date Instance 
        /// </summary>
        public string DateInstance
        {
            get
            {
                return DateInstanceEnum.ToString();
            }
            set
            {
                // The same case-insensitive parse as RelativeDateFormat; the enum itself is hidden
                // from JavaScriptSerializer.
                DateInstanceEnum = (DateInstance)Enum.Parse(typeof(DateInstance), value, true);
            }
        }

        /// <summary>
        /// Specifies start date 
        /// </summary>
        public string StartDate { get; set; }

        /// <summary>
        /// Specifies end date 
        /// </summary>
        public string EndDate { get; set; }

        /// <summary>
        /// Specifies range 
        /// </summary>
        public int Range { get; set; }

        /// <summary>
        /// Specifies whether to use anchor date 
        /// </summary>
        public bool UseAnchorDate { get; set; }

        /// <summary>
        /// Specifies anchor date 
        /// </summary>
        public string AnchorDate { get; set; }
    }
}

using System.Globalization;
using Newtonsoft.Json.Converters;

namespace Syncfusion.Dashboard.Core.JsonRepository
{
    /// <summary>
    /// Represents the custom date format for json convertion
    /// </summary>
    public class JsonCustomDateConverter : IsoDateTimeConverter
    {
        #region "Constructor"

        /// <summary>
        /// Initializes a new instance of the <see cref="JsonCustomDateConverter"/> class.
        /// </summary>
        public JsonCustomDateConverter()
        {
            // The date part follows the current culture, so text written under one culture may not
            // parse under another. The time is 12-hour with AM/PM.
            DateTimeFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " hh:mm:ss tt";
        }

        #endregion
    }
}

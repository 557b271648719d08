namespace Syncfusion.Dashboard.Core.JsonRepository
{
    /// <summary>
    /// Represents a helper class for manipulating custom datetime format for json
    /// </summary>
    public static class JsonCustomDateHelper
    {
        #region "Public methods"

        /// <summary>
        /// Returns the json custom datetime format
        /// </summary>
        /// <param name="isQueryMode">True if in query mode</param>
        /// <returns>The appropriate json datetime format</returns>
        public static string GetJsonDateTimeFormat(bool isQueryMode = false)
        {
            // Outside query mode this returns null, leaving date handling to the caller's default.
            // Query mode uses a fixed month-first 12-hour pattern whatever the culture.
            return isQueryMode ? "MM/dd/yyyy hh:mm:ss tt" : null;
        }

        /// <summary>
        /// Returns the standard datetime format
        /// </summary>
        /// <returns>The standard datetime format</returns>
        public static string GetStandardDateTimeFormat()
        {
            // A fixed 24-hour pattern whose text sorts in date order, unlike the 12-hour query
            // format.
            return "yyyy-MM-dd HH:mm:ss";
        }

        #endregion
    }
}

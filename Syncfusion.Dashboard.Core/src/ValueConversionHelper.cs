using System;
using System.Globalization;

namespace Syncfusion.Dashboard.Core
{
    /// <summary>
    /// This class helps to convert a dataset string to value
    /// </summary>
    public static class ValueConversionHelper
    {
        /// <summary>
        /// This method helps conversion of a dataset string to a date value
        /// </summary>
        /// <param name="value">input value for conversion</param>
        /// <returns>output DateTime</returns>
        public static DateTime? ConvertDate(this object value)
        {
                // Null, DBNull and values whose text is empty are rejected before parsing.
                if (CanValidValue(value))
                {
                    try
                    {
                        DateTime time;
                        // TryParse uses the current culture, so the same text can succeed or fail
                        // depending on the machine's regional settings.
                        DateTime.TryParse(value.ToString(), out time);
                        // A value that parses to DateTime.MinValue is treated the same as a failed
                        // parse, so that exact date can never be returned.
                        if (time != default(DateTime))
                        {
                            // Parsed a second time with the same culture; any exception here
                            // yields null.
                            return DateTime.Parse(value.ToString());
                        }
                    }
                    catch
                    {
                        return null;
                    }
                }

            return null;
        }

        /// <summary>
        /// Checks If the given input value is null or empty
        /// </summary>
        /// <param name="value">Input value</param>
        /// <returns>returns whether the value is valid or not</returns>
        public static bool CanValidValue(object value)
        {
            // Relies on ToString of the value, so an object whose text is empty counts as invalid
            // even when it is not null.
            return !(value == null || value == DBNull.Value || string.IsNullOrEmpty(value.ToString()));
        }

        /// <summary>
        /// Checks whether the given value can be converted to a date
        /// </summary>
        /// <param name="value">input value to be checked if it can be converted to date</param>
        /// <returns>returns whether the value is valid or not</returns>
        public static bool CanConvertToDate(this object value)
        {
            // Same rules as ConvertDate, including rejecting DateTime.MinValue.
            return ConvertDate(value).HasValue;
        }

        /// <summary>
        /// Convert date to string
        /// </summary>
        /// <param name="date">date to be converted</param>
        /// <param name="dateFormat">date format</param>
        /// <returns>converted date as string</returns>
        public static string GetStringDate(this DateTime date, string dateFormat)
        {
            // A null format falls back to the current culture's short date pattern; an empty
            // string is passed through as is.
            return date.ToString(dateFormat ?? CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern, CultureInfo.CurrentCulture);
        }
    }
}

/*
 * Turns a field's date-time format setting into a .NET format pattern string. A single static
 * method switches on the field's DateTimeFormat value and returns either a fixed pattern or a
 * pattern built from culture data. It returns string.Empty when a custom date format is applied.
 * Some cases return fixed text such as "Quarter 1" or "01" unchanged.
 */
using Syncfusion.Dashboard.Base.Data;
using System;

namespace Syncfusion.Dashboard.Base.Serialization
{
    public class CustomDateFormat
    {
        /// <summary>
        /// Reads schema.IsCustomDateApplied and then schema.DateTimeFormat, so a null schema throws
        /// NullReferenceException at the first read.
        /// </summary>
        public static string GetCustomDateFormat(FieldInfo schema)
        {
            if (!schema.IsCustomDateApplied)
            {
                switch (schema.DateTimeFormat)
                {
                    // The invariant culture's short date pattern is "MM/dd/yyyy", so this result
                    // is the same whatever the machine's culture is.
                    case DateTimeFormat.Date:
                        {
                            return System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat.ShortDatePattern;
                        }
                    case DateTimeFormat.Year:
                        {
                            return "yyyy";
                        }
                    case DateTimeFormat.Quarter:
                        {
                            return "Quarter 1";
                        }
                    case DateTimeFormat.Month:
                        {
                            return "MMM";
                        }
                    case DateTimeFormat.Day:
                        {
                            return "dd";
                        }
                    case DateTimeFormat.QuarterYear:
                        {
                            return "Quarter 1 yyyy";
                        }
                    case DateTimeFormat.DateHour:
                        {
                            // HH is the 24-hour clock, so the whole
                            // pattern becomes "MM/dd/yyyy HH".
                            return System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat.ShortDatePattern + " HH";
                        }
                    case DateTimeFormat.MonthYear:
                        {
                            return "MMM yyyy";
                        }
                    case DateTimeFormat.WeekYear:
                        {
                            return "Week 01 yyyy";
                        }
                    case DateTimeFormat.DayOfWeek:
                        {
                            return "dddd";
                        }
                    case DateTimeFormat.WeekOfYear:
                        {
                            return "01";
                        }
                    // Unlike Date and DateHour, this case uses CurrentCulture, so the result
                    // depends on the thread culture. Under en-US it gives "M/d/yyyy hh:mm:ss tt":
                    // a 12-hour time with an AM/PM designator.
                    case DateTimeFormat.Default:
                        {
                            return System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " hh:mm:ss tt";
                        }
                    case DateTimeFormat.Time:
                        {
                            // Lowercase hh is the 12-hour clock, and Time and Hour add no AM/PM
                            // designator, so 13:00 and 01:00 both show as "01".
                            return "hh:mm:ss";
                        }
                    case DateTimeFormat.Hour:
                        {
                            return "hh";
                        }
                    case DateTimeFormat.Minute:
                        {
                            return "mm";
                        }
                    case DateTimeFormat.Second:
                        {
                            return "ss";
                        }
                }
            }
            // Reached when a custom date is applied, or when the DateTimeFormat value matches none
            // of the cases.
            return string.Empty;
        }
    }
}

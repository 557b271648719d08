/*
 * Turns date and time parts into display strings: years, quarter names, months, days, hours,
 * minutes, seconds, weekdays and week numbers. It also parses quarter-year and month-year labels
 * back into date strings. The class has no fields, so the methods share no state and need no call
 * order. Helpers that check range by building a DateTime throw ArgumentOutOfRangeException on bad
 * input; day, hour, minute and second use a fixed date in January 2017. The switch-based helpers
 * instead fall back to their first entry: Quarter 1, January or Sunday.
 */
using System;
using System.Linq;

namespace Syncfusion.Dashboard.Base.Common
{
    public static class AdvancedDateTimeCustomFormats
    {
        /// <summary>
        /// Builds a DateTime on 31 January of the given year and formats it with "yy", so 2017
        /// gives "17" and year 5 gives "05". A year outside 1 to 9999 makes the constructor throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal static string GetTwoDigitYearValue(int yearValue)
        {
            DateTime dateTime = new DateTime(yearValue, 1, 31);
            return dateTime.ToString("yy");
        }

        /// <summary>
        /// Matching is exact and case-sensitive, so only "Q1" to "Q4" map to their long names. Any
        /// other input, including "q2" or null, takes the default and yields "Quarter 1".
        /// </summary>
        internal static string GetFullNameQuarterValue(string quarterName)
        {
            switch (quarterName)
            {
                case "Q1":
                    return "Quarter 1";

                case "Q2":
                    return "Quarter 2";

                case "Q3":
                    return "Quarter 3";

                case "Q4":
                    return "Quarter 4";

                default:
                    return "Quarter 1";
            }
        }

        /// <summary>
        /// Uses the same keys as GetFullNameQuarterValue but returns just the digit: "Q3" gives
        /// "3", and unmatched input gives "1".
        /// </summary>
        internal static string GetNumericQuarterValue(string quarterName)
        {
            switch (quarterName)
            {
                case "Q1":
                    return "1";

                case "Q2":
                    return "2";

                case "Q3":
                    return "3";

                case "Q4":
                    return "4";

                default:
                    return "1";
            }
        }

        /// <summary>
        /// The month number becomes its digit string and is matched against "1" to "12". Zero, 13
        /// or a negative number falls to the default and yields "Jan" rather than throwing.
        /// </summary>
        internal static string GetAbbrevatedMonthValue(int monthValue)
        {
            switch (monthValue.ToString("0"))
            {
                case "1":
                    return "Jan";

                case "2":
                    return "Feb";

                case "3":
                    return "Mar";

                case "4":
                    return "Apr";

                case "5":
                    return "May";

                case "6":
                    return "Jun";

                case "7":
                    return "Jul";

                case "8":
                    return "Aug";

                case "9":
                    return "Sep";

                case "10":
                    return "Oct";

                case "11":
                    return "Nov";

                case "12":
                    return "Dec";

                default:
                    return "Jan";
            }
        }

        /// <summary>
        /// Not every result is one letter. Where months share an initial, one keeps the bare letter
        /// and the others get longer prefixes (June "J", January "Ja", July "Jul"; May "M", March
        /// "Mar"; April "A", August "Au"), so all twelve results differ. Out-of-range input yields
        /// "Ja".
        /// </summary>
        internal static string GetFirstLetterMonthValue(int monthValue)
        {
            switch (monthValue.ToString("0"))
            {
                case "1":
                    return "Ja";
                case "2":
                    return "F";
                case "3":
                    return "Mar";
                case "4":
                    return "A";
                case "5":
                    return "M";
                case "6":
                    return "J";
                case "7":
                    return "Jul";
                case "8":
                    return "Au";
                case "9":
                    return "S";
                case "10":
                    return "O";
                case "11":
                    return "N";
                case "12":
                    return "D";
                default:
                    return "Ja";
            }
        }

        /// <summary>
        /// Returns the English month name as an object holding a string, whatever the current
        /// culture. Unmatched numbers yield "January".
        /// </summary>
        internal static object GetFullNameMonthValue(int monthValue)
        {
            switch (monthValue.ToString("0"))
            {
                case "1":
                    return "January";

                case "2":
                    return "February";

                case "3":
                    return "March";

                case "4":
                    return "April";

                case "5":
                    return "May";

                case "6":
                    return "June";

                case "7":
                    return "July";

                case "8":
                    return "August";

                case "9":
                    return "September";

                case "10":
                    return "October";

                case "11":
                    return "November";

                case "12":
                    return "December";

                default:
                    return "January";
            }
        }

        /// <summary>
        /// Pads months 1 to 9 with a leading zero, so 7 gives "07". Unmatched numbers yield "01"
        /// instead of throwing, unlike the DateTime-based day and time helpers.
        /// </summary>
        internal static object GetNumericWithZerosMonthValue(int monthValue)
        {
            switch (monthValue.ToString("0"))
            {
                case "1":
                    return "01";

                case "2":
                    return "02";

                case "3":
                    return "03";

                case "4":
                    return "04";

                case "5":
                    return "05";

                case "6":
                    return "06";

                case "7":
                    return "07";

                case "8":
                    return "08";

                case "9":
                    return "09";

                case "10":
                    return "10";

                case "11":
                    return "11";

                case "12":
                    return "12";

                default:
                    return "01";
            }
        }

        /// <summary>
        /// The date is pinned to January 2017, which has 31 days, so dayValue must be 1 to 31 or
        /// the constructor throws. For example, 5 gives "05".
        /// </summary>
        internal static string GetTwoDigitDayValue(int dayValue)
        {
            DateTime dateTime = new DateTime(2017, 1, dayValue);
            return dateTime.ToString("dd");
        }

        /// <summary>
        /// hourValue is on the 24-hour clock, 0 to 23, and comes out on the 12-hour clock with the
        /// culture's AM/PM designator. Under en-US, 0 gives "12 AM" and 13 gives "1 PM". The fixed
        /// minute of 10 has no effect on the output.
        /// </summary>
        internal static string GetTwelveHourValue(int hourValue)
        {
            DateTime dateTime = new DateTime(2017, 1, 1, hourValue, 10, 0);
            return dateTime.ToString("h tt");
        }

        /// <summary>
        /// The "hh" specifier is the padded 12-hour clock, so 13 gives "01" and 0 gives "12", not
        /// "13" or "00".
        /// </summary>
        internal static string GetNumerWithZerosHourValue(int hourValue)
        {
            DateTime dateTime = new DateTime(2017, 1, 1, hourValue, 10, 0);
            return dateTime.ToString("hh");
        }

        /// <summary>
        /// minuteValue must be 0 to 59 or the constructor throws; 7 gives "07".
        /// </summary>
        internal static string GetNumericWithZerosMinuteValue(int minuteValue)
        {
            DateTime dateTime = new DateTime(2017, 1, 1, 10, minuteValue, 0);
            return dateTime.ToString("mm");
        }

        /// <summary>
        /// secondValue must be 0 to 59 or the constructor throws; 4 gives "04".
        /// </summary>
        internal static string GetNumericWithZerosSecondValue(int secondValue)
        {
            DateTime dateTime = new DateTime(2017, 1, 1, 10, 20, secondValue);
            return dateTime.ToString("ss");
        }

        /// <summary>
        /// Days are numbered from 1 for Sunday to 7 for Saturday, one higher than System.DayOfWeek,
        /// where Sunday is 0. Unmatched numbers yield "Sun".
        /// </summary>
        internal static object GetAbbrevatedDayOfWeekValue(int dayOfWeek)
        {
            switch (dayOfWeek.ToString("0"))
            {
                case "1":
                    return "Sun";

                case "2":
                    return "Mon";

                case "3":
                    return "Tue";

                case "4":
                    return "Wed";

                case "5":
                    return "Thu";

                case "6":
                    return "Fri";

                case "7":
                    return "Sat";

                default:
                    return "Sun";
            }
        }

        /// <summary>
        /// Thursday and Saturday get two letters ("Th", "Sa") so they differ from Tuesday "T" and
        /// Sunday "S". The other days keep a single letter, and unmatched numbers yield "S".
        /// </summary>
        internal static object GetFirstLetterDayOfWeekValue(int dayOfWeek)
        {
            switch (dayOfWeek.ToString("0"))
            {
                case "1":
                    return "S";

                case "2":
                    return "M";

                case "3":
                    return "T";

                case "4":
                    return "W";

                case "5":
                    return "Th";

                case "6":
                    return "F";

                case "7":
                    return "Sa";

                default:
                    return "S";
            }
        }

        internal static object GetFullNameDayOfWeekValue(int dayOfWeek)
        {
            switch (dayOfWeek.ToString("0"))
            {
                case "1":
                    return "Sunday";

                case "2":
                    return "Monday";

                case "3":
                    return "Tuesday";

                case "4":
                    return "Wednesday";

                case "5":
                    return "Thursday";

                case "6":
                    return "Friday";

                case "7":
                    return "Saturday";

                default:
                    return "Sunday";
            }
        }

        /// <summary>
        /// Convert.ToDateTime parses strings with the current culture, and a null value gives
        /// DateTime.MinValue.
        /// </summary>
        internal static string GetCutomizedFormatValue(object value, string format)
        {
            DateTime time;
            time = Convert.ToDateTime(value);
            // Rebuilding from whole components drops the fraction of a second and sets Kind to
            // Unspecified. So 10:20:30.456 formatted with "fff" shows "000", and "K" shows
            // nothing.
            time = new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second);
            // The format is spliced into a composite format string and applied with the current
            // culture. A format containing a brace changes the composite string and can make
            // string.Format throw FormatException.
            return string.Format("{0:" + format + "}", time);
        }

        internal static object GetCustomDateValue(string value, string customizeDisplayFormat)
        {
            DateTime time;
            // Unlike GetCutomizedFormatValue, the input is parsed with the invariant culture,
            // which reads month first. So "01/02/2017" is 2 January 2017 whatever the current
            // culture, while the formatted output still uses the current culture.
            time = Convert.ToDateTime(value, System.Globalization.CultureInfo.InvariantCulture);
            time = new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second);
            return string.Format("{0:" + customizeDisplayFormat + "}", time);
        }

        /// <summary>
        /// The result is the general "G" form in the current culture, so 2017 gives "1/1/2017
        /// 12:00:00 AM" under en-US. Years outside 1 to 9999 throw.
        /// </summary>
        internal static string GetCustomYearValue(int yearValue)
        {
            DateTime time = new DateTime(yearValue, 1, 1);
            return time.ToString();
        }

        /// <summary>
        /// Parses a label such as "Quarter 3 2017" into the first day of that quarter, returned as
        /// a current-culture "G" string. The label is lowercased and the prefix "quarter N ", with
        /// its trailing space, is removed; the rest must be an integer year. So "Quarter 3 2017"
        /// leaves "2017" and gives 1 July 2017. Any extra text left over makes Convert.ToInt32
        /// throw FormatException, and null input throws on ToLower.
        /// </summary>
        internal static string GetCustomQuarterYearValues(string quarterYear)
        {
            if (quarterYear.ToLower().Contains("quarter 1 "))
            {
                quarterYear = quarterYear.ToLower().Replace("quarter 1 ", string.Empty);
                DateTime time = new DateTime(Convert.ToInt32(quarterYear), 1, 1);
                return time.ToString();
            }
            else if (quarterYear.ToLower().Contains("quarter 2 "))
            {
                quarterYear = quarterYear.ToLower().Replace("quarter 2 ", string.Empty);
                DateTime time = new DateTime(Convert.ToInt32(quarterYear), 4, 1);
                return time.ToString();
            }
            else if (quarterYear.ToLower().Contains("quarter 3 "))
            {
                quarterYear = quarterYear.ToLower().Replace("quarter 3 ", string.Empty);
                DateTime time = new DateTime(Convert.ToInt32(quarterYear), 7, 1);
                return time.ToString();
            }
            else if (quarterYear.ToLower().Contains("quarter 4 "))
            {
                quarterYear = quarterYear.ToLower().Replace("quarter 4 ", string.Empty);
                DateTime time = new DateTime(Convert.ToInt32(quarterYear), 10, 1);
                return time.ToString();
            }

            // No quarter prefix matched, so the default DateTime, 1 January of year 1, is
            // formatted instead of throwing.
            DateTime timeDot = new DateTime();
            return timeDot.ToString();
        }

        /// <summary>
        /// Parses a label such as "Mar 2017" into the first day of that month. The test looks for
        /// the bare abbreviation, but the removal needs it followed by a space. So "January 2017"
        /// passes the "jan" test, keeps "january 2017" and makes Convert.ToInt32 throw
        /// FormatException. Checks run January to December, so the first abbreviation found in that
        /// order wins.
        /// </summary>
        internal static string GetCustomMonthYearValues(string monthYearValue)
        {
            if (monthYearValue.ToLower().Contains("jan"))
            {
                monthYearValue = monthYearValue.ToLower().Replace("jan ", string.Empty);
                DateTime time = new DateTime(Convert.ToInt32(monthYearValue), 1, 1);
                return time.ToString();
            }
            else if (monthYearValue.ToLower().Contains("feb"))
            {
                monthYearValue = monthYearValue.ToLower().Replace("feb ", string.Empty);
                DateTime time = new DateTime(Convert.ToInt32(monthYearValue), 2, 1);
                return time.ToString();
            }
            else if (monthYearValue.ToLower().Contains("mar"))
            {
                monthYearValue = monthYearValue.ToLower().Replace("mar ", string.Empty);
                DateTime time = new DateTime(Convert.ToInt32(monthYearValue), 3, 1);
                return time.ToString();
            }
            else if (monthYearValue.ToLower().Contains("apr"))
            {
                monthYearValue = monthYearValue.ToLower().Replace("apr ", string.Empty);
                DateTime time = new DateTime(Convert.ToInt32(monthYearValue), 4, 1);
                return time.ToString();
            }
            else if (monthYearValue.ToLower().Contains("may"))
            {
                monthYearValue = monthYearValue.ToLower().Replace("may ", string.Empty);
                DateTime time = new DateTime(Convert.ToInt32(monthYearValue), 5, 1);
                return time.ToString();
            }
            else if (monthYearValue.ToLower().Contains("jun"))
            {
                monthYearValue = monthYearValue.ToLower().Replace("jun ", string.Empty);
                DateTime time = new DateTime(Convert.ToInt32(monthYearValue), 6, 1);
                return time.ToString();
            }
            else if (monthYearValue.ToLower().Contains("jul"))
            {
                monthYearValue = monthYearValue.ToLower().Replace("jul ", string.Empty);
                DateTime time = new DateTime(Convert.ToInt32(monthYearValue), 7, 1);
                return time.ToString();
            }
            else if (monthYearValue.ToLower().Contains("aug"))
            {
                monthYearValue = monthYearValue.ToLower().Replace("aug ", string.Empty);
                DateTime time = new DateTime(Convert.ToInt32(monthYearValue), 8, 1);
                return time.ToString();
            }
            else if (monthYearValue.ToLower().Contains("sep"))
            {
                monthYearValue = monthYearValue.ToLower().Replace("sep ", string.Empty);
                DateTime time = new DateTime(Convert.ToInt32(monthYearValue), 9, 1);
                return time.ToString();
            }
            else if (monthYearValue.ToLower().Contains("oct"))
            {
                monthYearValue = monthYearValue.ToLower().Replace("oct ", string.Empty);
                DateTime time = new DateTime(Convert.ToInt32(monthYearValue), 10, 1);
                return time.ToString();
            }
            else if (monthYearValue.ToLower().Contains("nov"))
            {
                monthYearValue = monthYearValue.ToLower().Replace("nov ", string.Empty);
                DateTime time = new DateTime(Convert.ToInt32(monthYearValue), 11, 1);
                return time.ToString();
            }
            else if (monthYearValue.ToLower().Contains("dec"))
            {
                monthYearValue = monthYearValue.ToLower().Replace("dec ", string.Empty);
                DateTime time = new DateTime(Convert.ToInt32(monthYearValue), 12, 1);
                return time.ToString();
            }

            // Text with no month abbreviation yields the formatted default DateTime, 1 January of
            // year 1.
            DateTime timeDot = new DateTime();
            return timeDot.ToString();
        }

        internal static object GetNumericWeekOfYearValue(int weekOfYearValue)
        {
            // No padding is applied, so 5 gives "Week 5".
            return "Week " + weekOfYearValue.ToString("0");
        }

        internal static object GetNumericWithZerosWeekOfYear(int weekOfYearValue)
        {
            // The "00" format pads to at least two digits, so 5 gives "Week 05" and 123 gives
            // "Week 123".
            return "Week " + weekOfYearValue.ToString("00");
        }

        /// <summary>
        /// For example, "2017013114" parses as 31 January 2017 at 14:00, and text matching neither
        /// layout throws FormatException. The result is formatted with customizeDisplayFormat in
        /// the current culture.
        /// </summary>
        internal static object GetCustomDateHourValue(string value, string customizeDisplayFormat)
        {
            DateTime time;
            // Only the two listed layouts are accepted. Both read the hour on the 24-hour clock.
            time = DateTime.ParseExact(value, new string[] { "dd/MM/yyyy HH", "yyyyMMddHH" }, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None);
            time = new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second);
            return string.Format("{0:" + customizeDisplayFormat + "}", time);
        }

        /// <summary>
        /// Checks the day against January 2017 (1 to 31) and returns it unpadded, so 5 gives "5".
        /// </summary>
        internal static object GetSingleDigitDayValue(int dayValue)
        {
            DateTime time = new DateTime(2017, 1, dayValue);
            return time.Day.ToString("0");
        }

        /// <summary>
        /// Unlike GetTwelveHourValue, this keeps the 24-hour clock without padding: 14 gives "14"
        /// and 9 gives "9". Values outside 0 to 23 throw.
        /// </summary>
        internal static object GetNumericHourValue(int hourValue)
        {
            DateTime time = new DateTime(2017, 1, 1, hourValue, 10, 0);
            return time.Hour.ToString("0");
        }

        /// <summary>
        /// minuteValue must be 0 to 59 or the constructor throws; 7 gives "7".
        /// </summary>
        internal static object GetNumericMinuteValue(int minuteValue)
        {
            DateTime time = new DateTime(2017, 1, 1, 10, minuteValue, 0);
            return time.Minute.ToString("0");
        }

        /// <summary>
        /// secondValue must be 0 to 59 or the constructor throws; 4 gives "4".
        /// </summary>
        internal static object GetNumericSecondValue(int secondValue)
        {
            DateTime time = new DateTime(2017, 1, 1, 10, 20, secondValue);
            return time.Second.ToString("0");
        }

        /// <summary>
        /// There is no range check here, so 13 gives "13", unlike the switch-based month helpers
        /// that fall back to January.
        /// </summary>
        internal static object GetSingleDigitMonthValue(int monthValue)
        {
            return monthValue.ToString("0");
        }
    }
}

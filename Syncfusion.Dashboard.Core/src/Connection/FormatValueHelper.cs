/*
 * Turns raw date-part values returned by SQL date functions into display text built from the
 * localized DateResources names, and turns that display text back into values for queries.
 * GetFormatedValue takes an integer-like value and a FunctionType and hands it to the matching
 * to-string helper. GetValueFromFormatedValue, an extension on object, dispatches on the same
 * functions plus YEAR to the from-string helpers that reverse them. The field helpers choose the
 * function from the first function in a field's expression. No mutable state is shared; the only
 * static is the fixed list of specifically formatted date functions.
 */
using System;
using Syncfusion.Dashboard.Core.Properties;
using System.Linq;
using System.Globalization;

namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Format conversion helper class. 
    /// It convert the value from SQL query to corresponding underline value and vice-versa.
    /// 1. SQL query will always send the original value, so convert that original value to proper format like Jan, Feb.
    /// Also support the inverse rule of such conversion. 
    /// 2. Also provide some utility methods related to formatting.
    /// </summary>
    public static class FormatValueHelper
    {
        /// <summary>
        /// Holds the same ten functions that GetFormatedValue has a case for, so a field reported
        /// as specifically formatted always has a matching formatter. YEAR is not in the list, and
        /// GetFormatedValue returns year values unchanged.
        /// </summary>
        private static FunctionType[] specificFormatDateFunctions = new FunctionType[]
        {
            FunctionType.DAYOFWEEK,
            FunctionType.MONTH,
            FunctionType.QUARTER,
            FunctionType.QUARTERYEAR,
            FunctionType.MONTHYEAR,
            FunctionType.DATE,
            FunctionType.WEEKYEAR,
            FunctionType.DAYMONTHYEAR,
            FunctionType.MONTHDAYYEAR,
            FunctionType.DATEHOUR,
        };

        /// <summary>
        /// True only for a Date-typed field with an expression whose first function is in
        /// specificFormatDateFunctions; a null field gives false.
        /// </summary>
        public static bool IsSpecificFormattedField(QueryField field)
        {
            if (field == null)
            {
                return false;
            }

            // Only the first function from GetAllFunctions counts. A field that is not Date-typed,
            // or has no expression, gets null here and so false.
            FunctionType? function = field.DesiredType == SimplifiedDataType.Date && field.HasExpression 
                ? field.Expression.GetAllFunctions().FirstOrDefault()?.Type : (FunctionType?)null;
            return function != null && specificFormatDateFunctions.Contains(function.Value);
        }

        /// <summary>
        /// Gets the specific format function from the field for format swithching.
        /// </summary>
        /// <param name="field">The field.</param>
        public static FunctionType? GetSpecificFormatFunction(QueryField field)
        {
            // First() does not throw here, because IsSpecificFormattedField returns true only
            // after finding a first function; otherwise null is returned.
            return IsSpecificFormattedField(field) ? field?.Expression.GetAllFunctions().First().Type : null;
        }

        /// <summary>
        /// Like GetSpecificFormatFunction, but it does not require the Date desired type and checks
        /// against the date format functions from FunctionExtensions instead of the local list.
        /// </summary>
        public static FunctionType? GetDateFormatFunction(QueryField field)
        {
            if (field == null)
            {
                return null;
            }

            //get the function from the field which is valid for auto ggregation and refresh switching
            FunctionType[] dateSwitchingFormattingTypes = FunctionExtensions.GetFormatFunctions(SimplifiedDataType.Date).ToArray();
            // A field with no expression, or an expression with no functions, yields null here and
            // so a null result.
            FunctionType? formattingType = field.Expression?.GetAllFunctions().FirstOrDefault()?.Type;

            return (formattingType != null && dateSwitchingFormattingTypes.Contains(formattingType.Value)) ? formattingType : null;
        }

        /// <summary>
        /// Gets the formated value based on datatype.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="formattingType">Programatic internal format as understood by dashboard given by expression functions on query fields.</param>
        public static object GetFormatedValue(object value, FunctionType formattingType)
        {
            // Null and DBNull pass through untouched, so empty cells stay empty.
            if (value == null || value == DBNull.Value)
            {
                return value;
            }

            int valueAsInt;
            // Only values whose text parses as an int are converted; anything else, such as
            // already formatted text or a decimal, is returned as given. A yyyyMMddHH value must
            // also fit in an int (2147483647): 2024011510 parses, but larger values fall through
            // unconverted.
            if (int.TryParse(value.ToString(), out valueAsInt))
            {
                switch (formattingType)
                {
                    case FunctionType.DAYOFWEEK:
                        return value = GetDayOfWeekString(valueAsInt);
                    case FunctionType.MONTH:
                        return value = GetMonthString(valueAsInt);
                    case FunctionType.QUARTER:
                        return value = GetQuarterString(valueAsInt);
                    case FunctionType.QUARTERYEAR:
                        return value = GetQuarterYearString(valueAsInt);
                    case FunctionType.MONTHYEAR:
                        return value = GetMonthYearString(valueAsInt);
                    case FunctionType.DATE:
                        // For the full-date forms the original text, not the parsed int, is passed
                        // on, because those helpers parse it again as a date pattern; e.g.
                        // 20240115 becomes "01/15/2024".
                        return GetDateString(value.ToString());
                    case FunctionType.WEEKYEAR:
                        return GetWeekYearString(value.ToString());
                    case FunctionType.DATEHOUR:
                        // e.g. "2024011510" becomes "15/01/2024 10", the form
                        // GetDateHourFromString reads back.
                        return GetDateHourString(value.ToString());
                    case FunctionType.MONTHDAYYEAR:
                        return GetMonthDayYearString(value.ToString());
                    case FunctionType.DAYMONTHYEAR:
                        return GetDayMonthYearString(value.ToString());
                }
            }

            return value;
        }
        /// <summary>
        /// Gets the value from formatted value based on the datatype.
        /// </summary>
        /// <param name="formatedValue">The formatted value.</param>
        /// <param name="formatFunction">function for getting value.</param>
        /// <returns>Corresponding value </returns>
        public static object GetValueFromFormatedValue(this object formatedValue, FunctionType formatFunction)
        {
            // Only null passes through here. DBNull.Value has an empty ToString, so it reaches the
            // final return as an empty string.
            if (formatedValue == null)
            {
                return formatedValue;
            }

            string stringValue = formatedValue.ToString();
            // Blank text skips conversion and is returned as that string.
            if (!string.IsNullOrWhiteSpace(stringValue))
            {
                switch (formatFunction)
                {
                    case FunctionType.DAYOFWEEK:
                        return GetDayOfWeekFromString(stringValue);
                    case FunctionType.MONTH:
                        return GetMonthFromString(stringValue);
                    case FunctionType.QUARTER:
                        return GetQuarterFromString(stringValue);
                    case FunctionType.QUARTERYEAR:
                        return GetQuarterYearFromString(stringValue);
                    case FunctionType.MONTHYEAR:
                        return GetMonthYearFromString(stringValue);
                    case FunctionType.DATE:
                        return GetDateFromString(stringValue);
                    case FunctionType.WEEKYEAR:
                        return GetWeekYearFromString(stringValue);
                    case FunctionType.DAYMONTHYEAR:
                        return GetDayMonthYearFromString(stringValue);
                    case FunctionType.MONTHDAYYEAR:
                        return GetMonthDayYearFromString(stringValue);
                    case FunctionType.DATEHOUR:
                        return GetDateHourFromString(stringValue);
                    case FunctionType.YEAR:
                        return GetYearFromString(stringValue);
                }
            }

            // Unmatched functions and blank input return the string form, not the original object.
            return stringValue;
        }

        #region private members

        /// <summary>
        /// Wraps the text in single quotes, e.g. "2024" becomes "'2024'"; nothing checks that the
        /// text is numeric.
        /// </summary>
        private static string GetYearFromString(string value)
        {
            return "'" + value + "'";
        }

        /// <summary>
        /// Uses 1 for Sunday through 7 for Saturday. Any other number comes back as its invariant
        /// digits, e.g. 9 gives "9". GetDayOfWeekFromString uses the same numbering.
        /// </summary>
        private static string GetDayOfWeekString(int value)
        {
            switch (value)
            {
                case 1: return DateResources.WK_Sunday;
                case 2: return DateResources.WK_Monday;
                case 3: return DateResources.WK_Tuesday;
                case 4: return DateResources.WK_Wednesday;
                case 5: return DateResources.WK_Thursday;
                case 6: return DateResources.WK_Friday;
                case 7: return DateResources.WK_Saturday;
                default: return value.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// 1 to 12 map to the month resource names. Other numbers come back as invariant digits,
        /// which GetMonthFromString does not recognize, so it hands back the text.
        /// </summary>
        private static string GetMonthString(int value)
        {
            switch (value)
            {
                case 1: return DateResources.MH_Jan;
                case 2: return DateResources.MH_Feb;
                case 3: return DateResources.MH_March;
                case 4: return DateResources.MH_Apr;
                case 5: return DateResources.MH_May;
                case 6: return DateResources.MH_Jun;
                case 7: return DateResources.MH_Jul;
                case 8: return DateResources.MH_Aug;
                case 9: return DateResources.MH_Sep;
                case 10: return DateResources.MH_Oct;
                case 11: return DateResources.MH_Nov;
                case 12: return DateResources.MH_Dec;
                default: return value.ToString(CultureInfo.InvariantCulture);
            }
        }

        private static string GetQuarterString(int value)
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} {1}", DateResources.Quarter, value);
        }

        /// <summary>
        /// The value packs year and quarter as year*10+quarter. For example, 20243 splits into
        /// quarter 3 and year 2024, giving the Quarter resource, 3 and 2024 separated by spaces.
        /// GetQuarterYearFromString reverses this.
        /// </summary>
        private static string GetQuarterYearString(int value)
        {
            int quarter = value % 10;
            int year = (value - quarter) / 10;
            return string.Format(CultureInfo.CurrentCulture, "{0} {1}", GetQuarterString(quarter), year);
        }

        /// <summary>
        /// The value packs year and month as year*100+month. For example, 202403 splits into month
        /// 3 and year 2024, giving the MH_March resource followed by 2024. GetMonthYearFromString
        /// reverses this.
        /// </summary>
        private static string GetMonthYearString(int value)
        {
            int month = value % 100;
            int year = (value - month) / 100;
            return string.Format(CultureInfo.CurrentCulture, "{0} {1}", GetMonthString(month), year);
        }

        /// <summary>
        /// Reads a yyyyMMdd value and writes it invariantly as MM/dd/yyyy, e.g. "20240115" gives
        /// "01/15/2024". ParseExact throws FormatException for any other shape.
        /// </summary>
        public static string GetDateString(string value)
        {
            DateTime times = DateTime.ParseExact(value, "yyyyMMdd", CultureInfo.InvariantCulture);
            return times.Date.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Keeps the hour and puts the day first, e.g. "2024011510" gives "15/01/2024 10".
        /// </summary>
        public static string GetDateHourString(string value)
        {
            DateTime times = DateTime.ParseExact(value, "yyyyMMddHH", CultureInfo.InvariantCulture);
            return times.ToString("dd/MM/yyyy HH", CultureInfo.InvariantCulture);
        }

        private static string GetDayMonthYearString(string value)
        {
            DateTime times = DateTime.ParseExact(value, "yyyyMMdd", CultureInfo.InvariantCulture);
            return times.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        private static string GetMonthDayYearString(string value)
        {
            DateTime times = DateTime.ParseExact(value, "yyyyMMdd", CultureInfo.InvariantCulture);
            return times.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The value needs at least six characters, with the year in the first four and the week in
        /// the next two; e.g. "202405" gives "Week 05 2024". Shorter input makes Substring throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static string GetWeekYearString(string value)
        {
            return string.Format(CultureInfo.InvariantCulture, "Week {0} {1}", value.Substring(4, 2), value.Substring(0, 4));
        }

        /// <summary>
        /// Gets the month year value for the specified format.
        /// </summary>
        /// <param name="value">The value.</param>
        public static object GetMonthYearFromString(string value)
        {
            // Expects exactly two space-separated parts, month name then year. A month name
            // containing a space, or any other shape, returns the input unchanged.
            string[] monthYear = value.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (monthYear.Length == 2)
            {
                object month = GetMonthFromString(monthYear[0]);
                int year;
                // GetMonthFromString returns an int only for a recognized name, so an unknown name
                // fails this check. For example, the March resource and "2024" give 2024*100+3 =
                // 202403.
                if (month is int && int.TryParse(monthYear[1], out year))
                {
                    return (year * 100) + (int)month;
                }
            }
            return value;
        }

        /// <summary>
        /// Checks whether the fiscal year format is JAN format.
        /// </summary>
        /// <param name="fiscalYearFormat">format of the fiscal year.</param>
        public static bool IsJanFiscalYearFormat(FiscalYearFormat fiscalYearFormat)
        {
            return fiscalYearFormat == FiscalYearFormat.Jan;
        }

        /// <summary>
        /// Jan maps to 12 and each later month to one less, down to Dec at 1, i.e. 13 minus the
        /// month's position; any other enum value yields 0.
        /// </summary>
        public static int GetMonthIndexForFiscalYear(FiscalYearFormat fiscalYearFormat)
        {
            switch (fiscalYearFormat)
            {
                case FiscalYearFormat.Jan:
                    return 12;
                case FiscalYearFormat.Feb:
                    return 11;
                case FiscalYearFormat.Mar:
                    return 10;
                case FiscalYearFormat.Apr:
                    return 9;
                case FiscalYearFormat.May:
                    return 8;
                case FiscalYearFormat.Jun:
                    return 7;
                case FiscalYearFormat.Jul:
                    return 6;
                case FiscalYearFormat.Aug:
                    return 5;
                case FiscalYearFormat.Sep:
                    return 4;
                case FiscalYearFormat.Oct:
                    return 3;
                case FiscalYearFormat.Nov:
                    return 2;
                case FiscalYearFormat.Dec:
                    return 1;
            }

            return 0;
        }

        /// <summary>
        /// Gets the value from day of year string.
        /// </summary>
        /// <param name="value">The value.</param>
        public static object GetDateFromString(string value)
        {
            // The input is read in the invariant month/day/year order produced by GetDateString. An
            // unparsable string gives an empty string instead of an exception.
            DateTime dateResult;
            // The output is an invariant "yyyy-MM-dd HH:mm:ss" string.
            return DateTime.TryParseExact(value, "M/d/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dateResult) ? dateResult.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : string.Empty;
        }

        /// <summary>
        /// Gets the value from week of year string.
        /// </summary>
        /// <param name="value">The value.</param>
        public static object GetWeekYearFromString(string value)
        {
            // Removes the Week resource text, then joins the two remaining parts year first, e.g.
            // "Week 05 2024" gives "202405". Any other part count returns the input unchanged.
            string[] weekYear = value.Replace(DateResources.Week, string.Empty).Trim().Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            return weekYear.Length == 2 ? weekYear[1] + weekYear[0] : value;
        }

        /// <summary>
        /// Reads dd/MM/yyyy back to yyyyMMdd, e.g. "15/01/2024" gives "20240115". Unparsable text
        /// gives an empty string rather than an exception.
        /// </summary>
        public static object GetDayMonthYearFromString(string value)
        {
            DateTime dateResult;
            return DateTime.TryParseExact(value, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dateResult) ? dateResult.ToString("yyyyMMdd", CultureInfo.InvariantCulture) : string.Empty;
        }

        /// <summary>
        /// Reads MM/dd/yyyy back to yyyyMMdd, e.g. "01/15/2024" gives "20240115". Unparsable text
        /// gives an empty string.
        /// </summary>
        public static object GetMonthDayYearFromString(string value)
        {
            DateTime dateResult;
            return DateTime.TryParseExact(value, "MM/dd/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dateResult) ? dateResult.ToString("yyyyMMdd", CultureInfo.InvariantCulture) : string.Empty;
        }

        /// <summary>
        /// "(Null)" is returned as is. Any other text must match dd/MM/yyyy HH exactly or
        /// ParseExact throws FormatException; e.g. "15/01/2024 10" gives "2024011510".
        /// </summary>
        public static object GetDateHourFromString(string value)
        {
            return value == "(Null)" ? value : DateTime.ParseExact(value, "dd/MM/yyyy HH", CultureInfo.InvariantCulture).ToString("yyyyMMddHH", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Expects three space-separated parts: the Quarter word, the quarter number and the year.
        /// The first two are rejoined for GetQuarterFromString, so quarter 3 and year "2024" give
        /// 2024*10+3 = 20243. Any other shape returns the input unchanged.
        /// </summary>
        public static object GetQuarterYearFromString(string value)
        {
            string[] QuarterYear = value.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (QuarterYear.Length == 3)
            {
                object quarter = GetQuarterFromString(QuarterYear[0] + " " + QuarterYear[1]);
                int year;
                if (quarter is int && int.TryParse(QuarterYear[2], out year))
                {
                    return (year * 10) + (int)quarter;
                }
            }
            return value;
        }

        /// <summary>
        /// Strips the Quarter resource text and returns the remaining number as an int. If the
        /// remainder is not a number, the stripped text is returned, and GetQuarterYearFromString's
        /// int check rejects it.
        /// </summary>
        private static object GetQuarterFromString(string value)
        {
            string resultVal = value.Replace(DateResources.Quarter, string.Empty).Trim();
            int result;
            if (int.TryParse(resultVal, out result))
            {
                return result;
            }
            return resultVal;
        }

        /// <summary>
        /// Compares against each month resource exactly, with case-sensitive string equality. A
        /// match gives 1 to 12; no match returns the input string, so callers test the result's
        /// type.
        /// </summary>
        public static object GetMonthFromString(string value)
        {
            if (value == DateResources.MH_Jan)
            {
                return 1;
            }
            else if (value == DateResources.MH_Feb)
            {
                return 2;
            }
            else if (value == DateResources.MH_March)
            {
                return 3;
            }
            else if (value == DateResources.MH_Apr)
            {
                return 4;
            }
            else if (value == DateResources.MH_May)
            {
                return 5;
            }
            else if (value == DateResources.MH_Jun)
            {
                return 6;
            }
            else if (value == DateResources.MH_Jul)
            {
                return 7;
            }
            else if (value == DateResources.MH_Aug)
            {
                return 8;
            }
            else if (value == DateResources.MH_Sep)
            {
                return 9;
            }
            else if (value == DateResources.MH_Oct)
            {
                return 10;
            }
            else if (value == DateResources.MH_Nov)
            {
                return 11;
            }
            else if (value == DateResources.MH_Dec)
            {
                return 12;
            }

            return value;
        }

        /// <summary>
        /// Mirrors GetDayOfWeekString, from Sunday as 1 to Saturday as 7. Unmatched text is
        /// returned unchanged as a string.
        /// </summary>
        public static object GetDayOfWeekFromString(string value)
        {
            if (value == DateResources.WK_Sunday)
            {
                return 1;
            }
            else if (value == DateResources.WK_Monday)
            {
                return 2;
            }
            else if (value == DateResources.WK_Tuesday)
            {
                return 3;
            }
            else if (value == DateResources.WK_Wednesday)
            {
                return 4;
            }
            else if (value == DateResources.WK_Thursday)
            {
                return 5;
            }
            else if (value == DateResources.WK_Friday)
            {
                return 6;
            }
            else if (value == DateResources.WK_Saturday)
            {
                return 7;
            }

            return value;
        }
        #endregion
    }

}

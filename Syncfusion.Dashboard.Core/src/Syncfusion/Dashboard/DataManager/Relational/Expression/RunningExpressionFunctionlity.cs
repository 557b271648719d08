/*
 * Detects running aggregate functions in expression text, and trims an in-memory DataTable using
 * the measure and condition filters of a set of filter groups. FindIsRunning normalizes the text
 * and looks for any of the RunningExpression names followed by an opening parenthesis.
 * GetFilterForRowExpressions turns each qualifying filter element into a DataTable.Select
 * expression over one column, then removes rows from the passed table in place, so each applied
 * filter narrows what the previous ones left. ValueSplitter separates the two bounds held in one
 * value for the range operators.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Syncfusion.Dashboard.Core.Connection;

#endregion

namespace Syncfusion.Dashboard.DataManager.Relational.Expression
{
    public static class RunningExpressionFunctionlity
    {
        #region Constants and Fields

        /// <summary>
        /// Separator between the lower and upper bound in a BETWEEN or NOTBETWEEN filter value, as
        /// in "10" + ValueSplitter + "20".
        /// </summary>
        public static readonly string ValueSplitter = '\u007F'.ToString();
        
        /// <summary>
        /// Names matched by FindIsRunning; they must stay upper case because the searched text is
        /// upper-cased before matching.
        /// </summary>
        public static readonly List<string> RunningExpression = new List<string>
        {
            "RUNNINGAVG",
            "RUNNINGCOUNT",
            "RUNNINGSUM",
            "RUNNINGMAX",
            "RUNNINGMIN",
            "RUNNINGSTDEV",
            "RUNNINGVAR"
        };
        #endregion

        /// <summary>
        /// Returns true when any running function name appears directly before an opening
        /// parenthesis, ignoring case and whitespace; null or empty text returns false.
        /// </summary>
        public static bool FindIsRunning(string textExpression)
        {
            if (string.IsNullOrEmpty(textExpression))
            {
                return false;
            }

            foreach (var expression in RunningExpression)
            {
                // Whitespace is stripped so spacing between name and parenthesis doesn't matter:
                // "RunningSum ( [Sales] )" becomes "RUNNINGSUM([SALES])", which contains
                // "RUNNINGSUM(".
                if (Regex.Replace(textExpression.ToUpper(CultureInfo.InvariantCulture), @"\s", string.Empty)
                    .Contains(expression + "("))
                {
                    return true;
                }
            }

            return false;
        }
        
        /// <summary>
        /// Modifies dataTable in place and returns the same instance. Filters are applied one after
        /// another across all groups, so a row survives only if it passes every applied element,
        /// whatever grouping the AndOrFilter holds.
        /// </summary>
        public static DataTable GetFilterForRowExpressions(DataTable dataTable, string columnName,
            List<AndOrFilter> filterInfos)
        {
            foreach (AndOrFilter andOrFilter in filterInfos)
            {
                // Only elements typed as MEASURE or CONDITION are applied. Other elements leave
                // the table untouched, as does an element with no operator or with an operator not
                // handled by the switch below.
                foreach (var info in andOrFilter?.Elements.Where(
                    i => i.Element.FilterType == FunctionType.MEASURE ||
                         i.Element.FilterType == FunctionType.CONDITION))
                {
                    FunctionType? filterOperator = info?.Element.Operator;
                    var newRows = new DataRow[10];
                    if (filterOperator != null)
                    {
                        switch (filterOperator.Value)
                        {
                            case FunctionType.ISEQUAL:
                                // The value text is placed as-is into the DataTable filter
                                // expression, so it must already be valid there for the column's
                                // type. With columnName "Sales" and value "100" the expression is
                                // "Sales=100", and every row not selected is removed.
                                newRows = dataTable.Select(columnName + "=" + info?.Element?.Value?.Value);
                                // Rows are copied to an array first so that removing rows doesn't
                                // change the collection being enumerated.
                                foreach (DataRow dt in dataTable.Rows.Cast<DataRow>().ToArray())
                                {
                                    if (!newRows.Contains(dt))
                                    {
                                        dataTable.Rows.Remove(dt);
                                    }
                                }
                                break;
                            case FunctionType.NOTEQUALS:
                                // Selects the rows equal to the value and removes them, keeping
                                // all others.
                                newRows = dataTable.Select(columnName + "=" + info?.Element?.Value?.Value);
                                foreach (DataRow dt in dataTable.Rows.Cast<DataRow>().ToArray())
                                {
                                    if (newRows.Contains(dt))
                                    {
                                        dataTable.Rows.Remove(dt);
                                    }
                                }
                                break;
                            case FunctionType.GREATERTHAN:
                                newRows = dataTable.Select(columnName + ">" + info?.Element?.Value?.Value);
                                foreach (DataRow dt in dataTable.Rows.Cast<DataRow>().ToArray())
                                {
                                    if (!newRows.Contains(dt))
                                    {
                                        dataTable.Rows.Remove(dt);
                                    }
                                }
                                break;
                            case FunctionType.GREATEROREQUALS:
                                newRows = dataTable.Select(columnName + ">=" + info?.Element?.Value?.Value);
                                foreach (DataRow dt in dataTable.Rows.Cast<DataRow>().ToArray())
                                {
                                    if (!newRows.Contains(dt))
                                    {
                                        dataTable.Rows.Remove(dt);
                                    }
                                }
                                break;
                            case FunctionType.LESSTHAN:
                                newRows = dataTable.Select(columnName + "<" + info?.Element?.Value?.Value);
                                foreach (DataRow dt in dataTable.Rows.Cast<DataRow>().ToArray())
                                {
                                    if (!newRows.Contains(dt))
                                    {
                                        dataTable.Rows.Remove(dt);
                                    }
                                }
                                break;
                            case FunctionType.LESSOREQUALS:
                                newRows = dataTable.Select(columnName + "<=" + info?.Element?.Value?.Value);
                                foreach (DataRow dt in dataTable.Rows.Cast<DataRow>().ToArray())
                                {
                                    if (!newRows.Contains(dt))
                                    {
                                        dataTable.Rows.Remove(dt);
                                    }
                                }
                                break;
                            case FunctionType.BETWEEN:
                                // A value of "10" + ValueSplitter + "20" gives "Sales>=10 AND
                                // Sales<=20". Parsing and reformatting with the invariant culture
                                // writes each bound with a period as decimal separator.
                                var betweenArray = info?.Element?.Value?.Value.Split(ValueSplitter.ToCharArray());
                                // Both bounds must parse as decimal numbers, or decimal.Parse throws; a
                                // value with no separator throws IndexOutOfRangeException. The range is
                                // inclusive at both ends.
                                newRows = dataTable.Select(columnName + ">=" +
                                    decimal.Parse(betweenArray[0], CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture) + " AND " +
                                    columnName + "<=" +
                                    decimal.Parse(betweenArray[1], CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
                                foreach (DataRow dt in dataTable.Rows.Cast<DataRow>().ToArray())
                                {
                                    if (!newRows.Contains(dt))
                                    {
                                        dataTable.Rows.Remove(dt);
                                    }
                                }
                                break;
                            case FunctionType.NOTBETWEEN:
                                // Selects the same inclusive range that BETWEEN does, then removes
                                // those rows; with bounds 10 and 20, rows holding 10 through 20
                                // are dropped.
                                var notBetweenArray = info?.Element?.Value?.Value.Split(ValueSplitter.ToCharArray());
                                newRows = dataTable.Select(columnName + ">=" +
                                    decimal.Parse(notBetweenArray[0], CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture) + " AND " +
                                    columnName + "<=" +
                                    decimal.Parse(notBetweenArray[1], CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
                                foreach (DataRow dt in dataTable.Rows.Cast<DataRow>().ToArray())
                                {
                                    if (newRows.Contains(dt))
                                    {
                                        dataTable.Rows.Remove(dt);
                                    }
                                }
                                break;
                        }
                    }
                }
            }
            return dataTable;
        }
    }
}

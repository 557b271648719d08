/*
 * Appends a string column named "<column>_Bar" for every grid column whose template shows it as a
 * bar, and fills each row of it with JSON holding that column's minimum and maximum. The bounds
 * are looked up in the given dictionary under the "Max_"/"Min_" keys that GetMinAndMaxValues
 * produces or, for dotted names, under "[Measures].[MAX_..." keys. When neither form is found,
 * both bounds are 0. The same pair is written to every row of a column.
 */
using Newtonsoft.Json;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.KpiInfo;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Grid;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Syncfusion.Dashboard.Web.Serialization.Helpers
{
    public class BarHelper
    {
        /// <summary>
        /// Set the grid bar data
        /// </summary>
        /// <param name="queryResultTable">Query result table</param>
        /// <param name="gridTemplate">Grid template</param>
        /// <param name="minandMaxValues">Min and max values</param>
        public static void SetGridBarData(QueryResultTable queryResultTable, List<GridTemplate> gridTemplate, Dictionary<string, object> minandMaxValues)
        {
            // Collects the Columns of every template displayed as a bar, in template order; the
            // loop below adds one new column per entry.
            List<Column> column = new List<Column>();

            foreach (var gridColumnInfo in gridTemplate)
            {
                if (gridColumnInfo.DisplayTypeEnum == DisplayType.Bar)
                {
                    column.Add(gridColumnInfo.Columns);
                }
            }

            if (column.Count > 0)
            {
                for (int n = 0; n < column.Count; n++)
                {
                    // The added column is a string column because each cell holds serialized JSON,
                    // not a number.
                    queryResultTable.AddColumn(column[n].UniqueColumnName + "_Bar", SimplifiedDataType.String, column[n].UniqueColumnName + "_Bar");

                    foreach (var row in queryResultTable.Rows)
                    {
                        // Both bounds default to 0 and stay 0 when the dictionary is null, empty,
                        // or lacks both key forms for this column.
                        double colmax = 0;
                        double colmin = 0;

                        if (minandMaxValues != null && minandMaxValues.Count > 0)
                        {
                            // The second alternative takes the text after the first dot and applies
                            // only to names containing a dot; the keys of whichever alternative
                            // matched are read below.
                            if ((minandMaxValues.ContainsKey("Max_" + column[n].UniqueColumnName) && minandMaxValues.ContainsKey("Min_" + column[n].UniqueColumnName)) || (column[n].UniqueColumnName.Contains(".") && minandMaxValues.ContainsKey("[Measures].[MAX_" + column[n].UniqueColumnName.Split('.')[1].Replace("[", string.Empty)) && minandMaxValues.ContainsKey("[Measures].[MIN_" + column[n].UniqueColumnName.Split('.')[1].Replace("[", string.Empty))))
                            {
                                // Plain keys win when both are present; otherwise the match came
                                // from the measures form. Example: "[Measures].[Sales]" splits on
                                // '.' to "[Sales]", loses its '[' and yields
                                // "[Measures].[MAX_Sales]".
                                bool plainKeys = minandMaxValues.ContainsKey("Max_" + column[n].UniqueColumnName) && minandMaxValues.ContainsKey("Min_" + column[n].UniqueColumnName);
                                string maxKey = plainKeys ? "Max_" + column[n].UniqueColumnName : "[Measures].[MAX_" + column[n].UniqueColumnName.Split('.')[1].Replace("[", string.Empty);
                                string minKey = plainKeys ? "Min_" + column[n].UniqueColumnName : "[Measures].[MIN_" + column[n].UniqueColumnName.Split('.')[1].Replace("[", string.Empty);

                                // The stored value is turned into invariant text and parsed back
                                // with thousands separators allowed, so boxed numbers and numeric
                                // strings both work; text that fails to parse leaves the bound at
                                // 0.
                                if (!double.TryParse(Convert.ToString(minandMaxValues[maxKey], CultureInfo.InvariantCulture), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out colmax))
                                    colmax = 0;

                                if (!double.TryParse(Convert.ToString(minandMaxValues[minKey], CultureInfo.InvariantCulture), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out colmin))
                                    colmin = 0;
                            }
                        }

                        var keyValuePair = new Dictionary<string, object>();
                        // The key is the column name trimmed, upper-cased and stripped of spaces,
                        // then of every character other than letters, digits, '_' and '#':
                        // "[Measures].[Sales]" becomes "MEASURESSALES". The value is the pair
                        // (min, max), in that order.
                        keyValuePair.Add(Regex.Replace(column[n].UniqueColumnName.Trim().ToUpperInvariant().Replace(" ", string.Empty), @"[^a-zA-Z0-9_#]+", string.Empty), new Tuple<double, double>(colmin, colmax));

                        // Json.NET writes the tuple as Item1 and Item2, so a cell reads
                        // {"MEASURESSALES":{"Item1":min,"Item2":max}}.
                        row[column[n].UniqueColumnName + "_Bar"] = JsonConvert.SerializeObject(keyValuePair);
                    }
                }
            }
        }
    }
}

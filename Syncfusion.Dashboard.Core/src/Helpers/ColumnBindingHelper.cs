/*
 * Maps each visible data source field to a display name for its column. The key is the field's
 * UniqueColumnName, or its Name when that is null. The value is the source query alias or field
 * name. When the source expression has a function, GetSummaryType supplies a summary prefix,
 * except for date-typed fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Dashboard.Core.Connection;
using System.Globalization;
using Syncfusion.Dashboard.Core.DataSources;

namespace Syncfusion.Dashboard.Core.Helpers
{
    public class ColumnBindingHelper
    {
        /// <summary>
        /// Returns the source column name to binding source for cencuvert query name
        /// </summary>
        /// <param name="fields"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetColumnBindings(List<DataSourceField> fields)
        {
            Dictionary<string, string> column = new Dictionary<string, string>();

            // Fields that are not visible get no entry. Callers looking up a hidden column's key
            // will not find it.
            foreach (DataSourceField datasourceField in fields.Where(i => i.IsVisible)) // apply only visible fields for binding
            {
                // When two visible fields share a key, only the first keeps its entry. Later ones
                // are skipped, which also keeps Add from throwing on a duplicate key.
                if (!column.ContainsKey(datasourceField?.UniqueColumnName ?? datasourceField?.Name))
                {
                    //Here handling the fields consist of single aggregate function.
                    string fieldName = string.Empty;
                    // Only the first function returned by GetAllFunctions decides the prefix.
                    FunctionInfo function = ((datasourceField?.SourceQueryField?.Expression)?.GetAllFunctions())?.FirstOrDefault();
                    if (function != null)
                    {
                        // A date field keeps its plain alias unless its top-level one-argument
                        // function is COUNT or COUNTD. For example, MAX of OrderDate stays
                        // "OrderDate", while COUNT of OrderDate becomes "Count Of OrderDate".
                        if ((datasourceField.SourceQueryField.DesiredType == SimplifiedDataType.Date) && ((datasourceField.SourceQueryField?.Expression?.Expression as OneArgFunctionInfo)?.Type != FunctionType.COUNT) && ((datasourceField.SourceQueryField?.Expression?.Expression as OneArgFunctionInfo)?.Type != FunctionType.COUNTD))
                        {
                            fieldName = string.Format(CultureInfo.InvariantCulture, datasourceField.SourceQueryField.Alias ?? datasourceField.Name);
                        }
                        else
                        {
                            // AVG drops the "Of", so alias Sales gives "Avg. Sales". SUM gives
                            // "Sum Of Sales".
                            fieldName = string.Format(CultureInfo.InvariantCulture, function.Type == FunctionType.AVG ? "{0} {1}" : "{0} Of {1}", GetSummaryType(function.Type), datasourceField.SourceQueryField.Alias ?? datasourceField.Name);
                        }
                    }
                    else
                    {
                        fieldName = datasourceField.SourceQueryField.Alias ?? datasourceField.Name;
                    }
                    column.Add(datasourceField.UniqueColumnName ?? datasourceField.Name, fieldName);                    
                }
            }

            return column;
        }

        /// <summary>
        /// Returns the enum to proper string type.
        /// To use over all in datasource to handle column name string.
        /// </summary>
        /// <param name="functionType">Here mentioned for function type</param>
        /// <returns>Summary type</returns>
        public string GetSummaryType(FunctionType functionType)
        {
            // Turns a function type into the label used in column names.
            switch (functionType)
            {
                case FunctionType.AVG:
                    return "Avg.";
                case FunctionType.COUNT:
                    return "Count";
                case FunctionType.COUNTD:
                    return "Distinct Count";
                case FunctionType.MAX:
                    return "Max";
                case FunctionType.MIN:
                    return "Min";
                case FunctionType.SUM:
                    return "Sum";
                case FunctionType.VAR:
                    return "Variation";
                default:
                    // Function types without a case fall back to the enum member's own name.
                    return functionType.ToString();
            }
        }
    }
}

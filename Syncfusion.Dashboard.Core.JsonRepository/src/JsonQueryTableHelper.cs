using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.DataSources;
using System;

namespace Syncfusion.Dashboard.Core.JsonRepository
{
    /// <summary>
    /// JSON helper for query result table
    /// </summary>
    public static class JsonQueryTableHelper
    {
        #region "Public methods"

        /// <summary>
        /// Converts the specified table to JSON representation
        /// </summary>
        /// <param name="table">The table</param>
        /// <returns>The JSON</returns>
        public static string ToJsonString(this QueryResultTable table)
        {
            if (table == null)
            {
                return null;
            }

            return JsonConvert.SerializeObject(table.Rows.Select(r => r.ToDictionary(JsonCustomDateHelper.GetJsonDateTimeFormat(false))));
        }
        /// <summary>
        /// Convert blanks and nulls
        /// </summary>
        public static void ConvertNullAndBlanks(this QueryResultTable table, List<DataSourceField> requiredDSFields)
        {
            foreach (var item in table.Rows.ToList())
            {
                item.ConvertNullAndBlanks(requiredDSFields);
            }
        }
        #endregion
    }
}

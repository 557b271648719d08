/*
 * Extension methods that turn JSON text into objects and DataTable rows into JSON text, all
 * through JavaScriptSerializer. Deserialize builds plain objects for T. The DeSerializeDOM
 * overloads attach DBRDTypeResolver so "__type" entries pick concrete classes. Serialize
 * hand-builds an array in which every cell becomes a quoted string. SerializeJSON instead hands
 * row dictionaries to the serializer, so value types are kept.
 */
using System.Data;
using System.Web.Script.Serialization;
using System.Text;
using System.Collections.Generic;

namespace Syncfusion.Dashboard.Web.Serialization.Utility
{
    /// <summary>
    /// JsonConverter class.
    /// </summary>
    public static class JsonConverter
    {
        /// <summary>
        /// Deserialize method.
        /// </summary>
        /// <typeparam name="T">Generic type</typeparam>
        /// <param name="jsonstr">Json string object</param>
        /// <returns></returns>
        public static T Deserialize<T>(this string jsonstr)
        {
            // MaxJsonLength is raised to int.MaxValue because the serializer otherwise throws once
            // the JSON text exceeds its default length limit.
            JavaScriptSerializer serializer = new JavaScriptSerializer() { MaxJsonLength = int.MaxValue };
            T deserializedJSONObject = serializer.Deserialize<T>(jsonstr);
            return deserializedJSONObject;
        }

        /// <summary>
        /// DeSerializeDOM method.
        /// </summary>
        /// <typeparam name="T">Type</typeparam>
        /// <param name="jsonData">Json data</param>
        /// <returns></returns>
        public static T DeSerializeDOM<T>(this string jsonData)
        {
            // The resolver lets "__type" entries in jsonData select concrete classes, limited to
            // the names ResolveType accepts.
            JavaScriptSerializer ser = new JavaScriptSerializer(new DBRDTypeResolver()) { MaxJsonLength = int.MaxValue };
            return ser.Deserialize<T>(jsonData);
        }

        /// <summary>
        /// DeSerializeDOM method.
        /// </summary>
        /// <param name="jsonData">Json data</param>
        /// <returns></returns>
        public static object DeSerializeDOM(this string jsonData)
        {
            JavaScriptSerializer ser = new JavaScriptSerializer(new DBRDTypeResolver()) { MaxJsonLength = int.MaxValue };
            // Deserialize<object> is DeserializeObject's own form; Mono's DeserializeObject cannot fill List<T> properties.
            return ser.Deserialize<object>(jsonData);
        }

      
        /// <summary>
        /// Seriallize method.
        /// </summary>
        /// <param name="table">Table</param>
        /// <returns></returns>
        public static string Serialize(this DataTable table)
        {
            StringBuilder JSONString = new StringBuilder();
            // An empty table yields an empty string rather than "[]", unlike SerializeJSON.
            if (table.Rows.Count > 0)
            {
                JSONString.Append("[");
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    JSONString.Append("{");
                    for (int j = 0; j < table.Columns.Count; j++)
                    {
                        // Every cell except the last in a row is followed by a comma. Values go
                        // through ToString, so numbers and dates are emitted as quoted text.
                        if (j < table.Columns.Count - 1)
                        {
                            JSONString.Append("\"" + EscapeJsonString(table.Columns[j].ColumnName.ToString()) + "\":\"" + EscapeJsonString(table.Rows[i][j].ToString()) + "\",");
                        }
                        else if (j == table.Columns.Count - 1)
                        {
                            JSONString.Append("\"" + EscapeJsonString(table.Columns[j].ColumnName.ToString()) + "\":\"" + EscapeJsonString(table.Rows[i][j].ToString()) + "\"");
                        }
                    }
                    // Example: columns Id and Name with rows (1, x) and (2, y) give
                    // [{"Id":"1","Name":"x"},{"Id":"2","Name":"y"}].
                    if (i == table.Rows.Count - 1)
                    {
                        JSONString.Append("}");
                    }
                    else
                    {
                        JSONString.Append("},");
                    }
                }
                JSONString.Append("]");
            }
            return JSONString.ToString();
        }

        private static string EscapeJsonString(string value)
        {
            // Serializing a string yields a quoted JSON literal with quotes, backslashes and
            // control characters escaped. Dropping the first and last characters keeps only the
            // escaped content, so a"b becomes a\"b.
            string quoted = new JavaScriptSerializer().Serialize(value);
            return quoted.Substring(1, quoted.Length - 2);
        }

        /// <summary>
        /// SerializeJSON method.
        /// </summary>
        /// <param name="table">Table</param>
        /// <returns></returns>
        public static string SerializeJSON(this DataTable table)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer() { MaxJsonLength = int.MaxValue };
            List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
            // DateTimeJavaScriptConverter is registered before Serialize runs, so it handles the
            // types it declares when cell values are written.
            serializer.RegisterConverters(new JavaScriptConverter[]{new DateTimeJavaScriptConverter()});
            Dictionary<string, object> row;
            foreach (DataRow dr in table.Rows)
            {
                row = new Dictionary<string, object>();
                foreach (DataColumn col in table.Columns)
                {
                    // Each row becomes a dictionary keyed by column name that holds the raw cell
                    // value, so the serializer keeps numbers and booleans unquoted.
                    row.Add(col.ColumnName, dr[col]);
                }
                rows.Add(row);
            }
            serializer.MaxJsonLength = int.MaxValue;
            // An empty table serializes as "[]".
            string json = serializer.Serialize(rows);
            return json;
        }
    }

}

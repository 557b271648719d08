/*
 * Reads an extract source (a delimited text file, a JSON file, an Excel workbook or a web reply)
 * into DataTables whose column types are inferred from the values. ReadTables chooses a reader
 * from SourceConnectionType. Each reader turns its input into a header list plus rows of objects,
 * and every table is built by BuildTable, which picks each column's type with ColumnType and
 * converts the cells with ConvertValue. Column names given at construction are forced to text, but
 * only for a Google Analytics web connection. Web tables are cut to MaxRecordLimit rows after the
 * whole reply has been downloaded and parsed.
 */
namespace Syncfusion.Dashboard.Web.Data.Handler.DataProviders
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using ExcelDataReader;
    using Newtonsoft.Json.Linq;
    using Syncfusion.Dashboard.Core.Helpers;
    using Syncfusion.Dashboard.Json.Base.Google_Analytics;
    using Syncfusion.Dashboard.Web.Data.Handler.ConnectionParameters;
    using Syncfusion.Dashboard.Web.Data.Handler.Model;

    /// <summary>
    /// Reads the tables of an extract source (CSV, JSON, Excel file or a web URL) into typed DataTables.
    /// </summary>
    internal class SourceReader
    {
        private readonly ConnectionStringBuilder connection;

        /// <summary>
        /// Case-insensitive names of the columns BuildTable types as string whatever their values
        /// hold; it is empty unless the source is a Google Analytics web connection.
        /// </summary>
        private readonly HashSet<string> textColumns;

        /// <summary>
        /// Initializes a new instance of the SourceReader class.
        /// </summary>
        /// <param name="connection">The source to read</param>
        /// <param name="gaColumns">Google Analytics columns kept as text</param>
        internal SourceReader(ConnectionStringBuilder connection, Collection<GaColumn> gaColumns)
        {
            this.connection = connection;
            // The null-conditional chain makes a connection without web parameters count as not
            // Google Analytics instead of throwing.
            bool isAnalytics = connection.ConnectionParametersInfo?.WebConnectionParameters?.JsonHandlerConnectionType == JsonHandlerConnectionType.GoogleAnalytics;
            this.textColumns = new HashSet<string>(isAnalytics && gaColumns != null ? gaColumns.Select(i => i.Name) : Enumerable.Empty<string>(), StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Reads every table of the source.
        /// </summary>
        /// <returns>The tables, named as they are extracted</returns>
        internal List<DataTable> ReadTables()
        {
            ConnectionParametersInfo info = this.connection.ConnectionParametersInfo;
            switch (this.connection.SourceConnectionType)
            {
                case ConnectionType.Csv:
                case ConnectionType.Text:
                    // Csv and Text sources share the delimited reader and always treat the first
                    // row as the header. The table is named from FileName, falling back to
                    // FilePath, so "C:\data\sales.csv" gives "sales".
                    return new List<DataTable> { this.ReadDelimited(File.ReadAllText(info.CsvConnectionParameters.FilePath), info.CsvConnectionParameters.SeparatorType, true, TableName(info.CsvConnectionParameters.FileName ?? info.CsvConnectionParameters.FilePath)) };
                case ConnectionType.Json:
                    return this.ReadJson(File.ReadAllText(info.JsonConnectionParameters.FilePath), TableName(info.JsonConnectionParameters.FilePath));
                case ConnectionType.Excel:
                    return this.ReadExcel(info.ExcelConnectionParameters.FilePath);
                case ConnectionType.Web:
                    WebConnectionParameters web = info.WebConnectionParameters;
                    string text = Download(web);
                    // The CSV format honours IsCSVFirstRowHeader; any other data format is parsed
                    // as JSON. Tables without a file name are named "WebData".
                    List<DataTable> tables = web.DataFormat == DataFormat.Csv
                        ? new List<DataTable> { this.ReadDelimited(text, web.SeparatorType, web.IsCSVFirstRowHeader, TableName(web.FileName ?? "WebData")) }
                        : this.ReadJson(text, TableName(web.FileName ?? "WebData"));
                    if (web.MaxRecordLimit > 0)
                    {
                        // Rows are removed from the end, so a limit of 100 on 250 rows keeps the
                        // first 100. A limit of zero or less keeps every row.
                        tables.ForEach(table => { while (table.Rows.Count > web.MaxRecordLimit) { table.Rows.RemoveAt(table.Rows.Count - 1); } });
                    }

                    return tables;
                default:
                    // PreviewDataProvider catches this exception and reports its message as the
                    // preview error.
                    throw new NotSupportedException(string.Format("A {0} source cannot be reached from this server.", this.connection.SourceConnectionType));
            }
        }

        /// <summary>
        /// Gets the table name for a file: its name without the folder and the extension.
        /// </summary>
        private static string TableName(string fileName)
        {
            // Backslashes become slashes so that Windows-style paths are split into folder and
            // file name on any platform.
            return Path.GetFileNameWithoutExtension(fileName.Replace('\\', '/'));
        }

        /// <summary>
        /// Calls the web source and returns its reply.
        /// </summary>
        private static string Download(WebConnectionParameters web)
        {
            // Keys and values are percent-escaped, and null values become empty, so {a: "1 2", b:
            // null} gives "a=1%202&b=". The query is null when there are no parameters.
            string query = web.Parameters != null && web.Parameters.Count > 0 ? string.Join("&", web.Parameters.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? string.Empty))) : null;
            bool isPost = web.MethodType == MethodType.Post;
            // GET appends the query with "?" or "&" depending on whether the URL already has one.
            // POST keeps the URL as it is and sends the query in the body instead.
            string url = !isPost && query != null ? web.Url + (web.Url.Contains("?") ? "&" : "?") + query : web.Url;
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = isPost ? "POST" : "GET";
            web.Headers?.ForEach(header => request.Headers[header.Key] = header.Value);
            // This runs after the custom headers, so Basic authentication replaces any
            // Authorization header given there.
            if (web.AuthenticationType == AuthenticationType.BasicHttpAuthentication)
            {
                // The credentials are "user:password" in UTF-8, Base64-encoded; "a:b" becomes
                // "YTpi".
                request.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(web.UserName + ":" + web.Password));
            }

            if (isPost)
            {
                bool raw = web.BodyType == WebRequestBodyType.Raw;
                // A raw body sends RawData; otherwise the form-encoded query is sent. A null value
                // gives an empty body.
                byte[] body = Encoding.UTF8.GetBytes((raw ? web.RawData : query) ?? string.Empty);
                // A default content type is set only when none has been set yet, which keeps a
                // content type the caller chose.
                if (request.ContentType == null)
                {
                    request.ContentType = raw ? "application/json" : "application/x-www-form-urlencoded";
                }

                // The body has to be written before GetResponse is called.
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
            }

            // The whole reply is read as one string; an error status from the server ends the read
            // with an exception that ReadTables passes on.
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Reads delimited text: quoted fields may hold separators, line breaks and doubled quotes.
        /// </summary>
        private DataTable ReadDelimited(string text, SeparatorType separatorType, bool firstRowHeader, string name)
        {
            // Comma, or any other value, maps to ','.
            char separator = separatorType == SeparatorType.SemiColon ? ';' : separatorType == SeparatorType.Space ? ' ' : separatorType == SeparatorType.Tab ? '\t' : ',';
            List<List<string>> rows = new List<List<string>>();
            List<string> row = new List<string>();
            StringBuilder field = new StringBuilder();
            // While quoted is set, separators and line breaks belong to the field.
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    // A doubled quote inside quotes adds one literal quote and skips the second
                    // quote.
                    if (c == '"' && i + 1 < text.Length && text[i + 1] == '"')
                    {
                        field.Append('"');
                        i++;
                    }
                    else if (c == '"')
                    {
                        // A lone quote only ends the quoted run, and later characters go on
                        // filling the same field, so "ab"c reads as abc.
                        quoted = false;
                    }
                    else
                    {
                        field.Append(c);
                    }
                }
                else if (c == '"')
                {
                    // A quote outside quotes opens a quoted run even in the middle of a field.
                    quoted = true;
                }
                else if (c == separator)
                {
                    row.Add(field.ToString());
                    field.Clear();
                }
                else if (c == '\n' || c == '\r')
                {
                    // CRLF counts as one line break; a lone CR or a lone LF also ends the row.
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                    {
                        i++;
                    }

                    row.Add(field.ToString());
                    field.Clear();
                    rows.Add(row);
                    row = new List<string>();
                }
                else
                {
                    field.Append(c);
                }
            }

            // This adds a last line that has no trailing newline. After a trailing newline both
            // the field and the row are empty, so no extra row is added.
            if (field.Length > 0 || row.Count > 0)
            {
                row.Add(field.ToString());
                rows.Add(row);
            }

            // Blank lines (a single empty field) are dropped, but a line of bare separators such
            // as ",," stays as a row of empty fields.
            rows.RemoveAll(r => r.Count == 1 && r[0].Length == 0);
            // The width matters only for the generated names. With a header row, BuildTable keeps
            // just as many columns as the header has and ignores extra cells.
            int width = rows.Count > 0 ? rows.Max(r => r.Count) : 0;
            // Without a header row, the columns are named Column1 to ColumnN.
            List<string> header = firstRowHeader && rows.Count > 0 ? rows[0] : Enumerable.Range(1, width).Select(i => "Column" + i).ToList();
            return this.BuildTable(name, header, rows.Skip(firstRowHeader ? 1 : 0).Select(r => r.Cast<object>().ToList()).ToList());
        }

        /// <summary>
        /// Reads JSON: an array of objects is one table; an object gives a table per property holding an array of objects, or one row.
        /// Nested objects and arrays inside a row are kept as their JSON text.
        /// </summary>
        private List<DataTable> ReadJson(string text, string name)
        {
            // Malformed JSON makes Parse throw, and the exception reaches the caller.
            JToken root = JToken.Parse(text);
            List<KeyValuePair<string, JArray>> arrays = new List<KeyValuePair<string, JArray>>();
            if (root is JArray)
            {
                arrays.Add(new KeyValuePair<string, JArray>(name, (JArray)root));
            }
            else
            {
                // Each property whose value is a non-empty array of only objects becomes a table
                // named after that property, so {"orders":[{...}],"meta":{...}} gives a single
                // table, "orders".
                arrays.AddRange(((JObject)root).Properties().Where(p => p.Value is JArray && p.Value.Any() && p.Value.All(v => v is JObject)).Select(p => new KeyValuePair<string, JArray>(p.Name, (JArray)p.Value)));
                if (arrays.Count == 0)
                {
                    // When no property qualifies, the root object itself becomes a single-row
                    // table under the file's name.
                    arrays.Add(new KeyValuePair<string, JArray>(name, new JArray(root)));
                }
            }

            return arrays.Select(array =>
            {
                // Array elements that are not objects are skipped.
                List<JObject> items = array.Value.OfType<JObject>().ToList();
                // The header is the union of property names in order of first appearance; an
                // object missing a property gets null in that column.
                List<string> header = items.SelectMany(i => i.Properties().Select(p => p.Name)).Distinct().ToList();
                List<List<object>> rows = items.Select(item => header.Select(column =>
                {
                    JToken value = item[column];
                    // Plain values keep their CLR value (for example long, double, bool or
                    // string), while nested objects and arrays become compact JSON text.
                    return value == null || value.Type == JTokenType.Null ? null : value is JValue ? (object)((JValue)value).Value : value.ToString(Newtonsoft.Json.Formatting.None);
                }).ToList()).ToList();
                return this.BuildTable(array.Key, header, rows);
            }).ToList();
        }

        /// <summary>
        /// Reads every sheet of a workbook; the first row of a sheet holds the column names.
        /// </summary>
        private List<DataTable> ReadExcel(string path)
        {
            List<DataTable> tables = new List<DataTable>();
            using (FileStream stream = File.OpenRead(path))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                // The reader starts on the first sheet, so the loop body runs before NextResult
                // moves to the next sheet.
                do
                {
                    List<List<object>> rows = new List<List<object>>();
                    while (reader.Read())
                    {
                        rows.Add(Enumerable.Range(0, reader.FieldCount).Select(i => reader.GetValue(i)).ToList());
                    }

                    // Sheets without any rows produce no table.
                    if (rows.Count > 0)
                    {
                        // Header cells are turned into invariant text. A null cell becomes empty,
                        // and BuildTable then names that column by its position.
                        tables.Add(this.BuildTable(reader.Name, rows[0].Select(i => Convert.ToString(i, CultureInfo.InvariantCulture)).ToList(), rows.Skip(1).ToList()));
                    }
                }
                while (reader.NextResult());
            }

            return tables;
        }

        /// <summary>
        /// Builds a table whose column types are the narrowest that hold every value: integer, decimal number, date, boolean, else text.
        /// </summary>
        private DataTable BuildTable(string name, List<string> header, List<List<object>> rows)
        {
            DataTable table = new DataTable(name);
            for (int column = 0; column < header.Count; column++)
            {
                // A blank header becomes "Column" plus its 1-based position; any other header is
                // trimmed.
                string columnName = string.IsNullOrWhiteSpace(header[column]) ? "Column" + (column + 1) : header[column].Trim();
                // Rows shorter than the header are padded with null.
                List<object> values = rows.Select(r => column < r.Count ? r[column] : null).ToList();
                // The type is chosen before any renaming, so the text-column lookup uses the
                // trimmed header name.
                Type type = this.textColumns.Contains(columnName) ? typeof(string) : ColumnType(values);
                // A duplicate name gets "_" and its position appended until it is unique; two "Id"
                // headers in positions 1 and 3 become "Id" and "Id_3".
                while (table.Columns.Contains(columnName))
                {
                    columnName += "_" + (column + 1);
                }

                table.Columns.Add(columnName, type);
            }

            foreach (List<object> row in rows)
            {
                // Cells are matched to columns by position and converted to the column's type;
                // cells beyond the header are ignored.
                table.Rows.Add(Enumerable.Range(0, header.Count).Select(i => ConvertValue(i < row.Count ? row[i] : null, table.Columns[i].DataType)).ToArray());
            }

            return table;
        }

        private static Type ColumnType(List<object> values)
        {
            // Nulls and empty strings do not affect the type. DateTimes are formatted round-trip
            // ("o") and other values as invariant text, so the type tests and ConvertValue both
            // work from the same text.
            List<string> texts = values.Where(v => v != null && !(v is string && ((string)v).Length == 0)).Select(v => v is DateTime ? ((DateTime)v).ToString("o") : Convert.ToString(v, CultureInfo.InvariantCulture)).ToList();
            // A column with no values at all is typed as text.
            if (texts.Count == 0)
            {
                return typeof(string);
            }

            // The order of the checks matters: "1","2" gives long, "1","2.5" gives double, and
            // "1e3" fails the integer test but passes the decimal one. Numeric text is never typed
            // as a date.
            if (texts.All(t => long.TryParse(t, NumberStyles.Integer, CultureInfo.InvariantCulture, out long l)))
            {
                return typeof(long);
            }

            if (texts.All(t => double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out double d)))
            {
                return typeof(double);
            }

            // The boolean test ignores case, so the "True" text of a JSON true value passes it.
            if (texts.All(t => bool.TryParse(t, out bool b)))
            {
                return typeof(bool);
            }

            if (texts.All(t => DateTime.TryParse(t, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d)))
            {
                return typeof(DateTime);
            }

            return typeof(string);
        }

        private static object ConvertValue(object value, Type type)
        {
            // Null, or an empty string in a non-text column, is stored as DBNull; an empty string
            // in a text column stays empty.
            if (value == null || (value is string && ((string)value).Length == 0 && type != typeof(string)))
            {
                return DBNull.Value;
            }

            if (type == typeof(DateTime))
            {
                return value is DateTime ? value : DateTime.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            }

            if (type == typeof(string))
            {
                // Text columns keep DateTimes in round-trip form so that they match the text
                // ColumnType tested.
                return value is DateTime ? ((DateTime)value).ToString("o") : Convert.ToString(value, CultureInfo.InvariantCulture);
            }

            // Values are converted from their invariant text, so an Excel double 3.0 in a long
            // column becomes "3" and then 3.
            return Convert.ChangeType(value is string ? value : Convert.ToString(value, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
        }
    }
}

/*
 * Reads one flat source into a DataTable. GetTableData is the core: OpenSource picks the stream,
 * SourceType picks the reader (ExcelDataReader, a JSON parse, or the ReadCsv loop), and ToTable
 * turns the rows into columns and rows. The connection test, the query schema, the schema and the
 * schema size all call GetTableData, so each of them reads the whole source again. A derived class
 * can change where the bytes come from and what the table is called by overriding OpenSource,
 * SourceType and TableName.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using ExcelDataReader;
using Newtonsoft.Json.Linq;
using Syncfusion.Dashboard.Core.Helpers;

namespace Syncfusion.Dashboard.Web.Serialization.Data
{
    /// <summary>
    /// A file source: FileStream when given (left open), else the file at FilePath, or FileName inside the folder
    /// FilePath. FileType tells how it is read: CSV and Text by SeparatorType, with the first row as header when
    /// IsCSVFirstRowHeader; JSON as an array of objects (or the first array inside an object); Excel's first sheet with
    /// its first row as header. File columns are read as text.
    /// </summary>
    public class FileExtension : DataExtension
    {
        protected virtual FileType SourceType => FileType;

        /// <summary>
        /// The first of OriginalFileName, FileName and FilePath that is set names the table,
        /// without its extension: "sales.csv" gives "sales".
        /// </summary>
        protected virtual string TableName => Path.GetFileNameWithoutExtension(OriginalFileName ?? FileName ?? FilePath);

        /// <summary>
        /// The connectionString argument is ignored; the source counts as valid when it can be read
        /// in full.
        /// </summary>
        public override bool ValidateConnection(string connectionString)
        {
            return IsTestConnection(out _);
        }

        public override bool IsTestConnection(out string error)
        {
            error = string.Empty;
            try
            {
                // The table is read only to see whether this throws; any exception, such as a
                // missing file or bad JSON, becomes the error message.
                GetTableData();
                return true;
            }
            catch (Exception e)
            {
                error = e.Message;
                return false;
            }
        }

        public override DataTable GetDatabases()
        {
            return null;
        }

        public override DataTable GetTableData()
        {
            var stream = OpenSource();
            try
            {
                if (SourceType == FileType.Excel)
                {
                    // LeaveOpen keeps the reader from closing the stream, so the finally block
                    // alone decides whether it is disposed. Read walks only the current (first)
                    // sheet.
                    using (var reader = ExcelReaderFactory.CreateReader(stream, new ExcelReaderConfiguration { LeaveOpen = true }))
                    {
                        var rows = new List<object[]>();
                        while (reader.Read())
                        {
                            // Each row is sized by its own FieldCount, so rows can differ in
                            // length; ToTable adds columns as wider rows appear.
                            var row = new object[reader.FieldCount];
                            reader.GetValues(row);
                            rows.Add(row);
                        }
                        return ToTable(rows, true);
                    }
                }
                using (var reader = new StreamReader(stream, Encoding.UTF8, true, 4096, true))
                {
                    if (SourceType == FileType.Json)
                    {
                        var token = JToken.Parse(reader.ReadToEnd());
                        // A top-level array is used as is. Otherwise the first property of an
                        // object that holds an array is used, so {"meta":1,"rows":[...]} gives
                        // "rows". Any other token is wrapped as a one-item array.
                        var array = token as JArray ?? (token as JObject)?.Properties().Select(p => p.Value).OfType<JArray>().FirstOrDefault() ?? new JArray(token);
                        return array.ToObject<DataTable>();
                    }
                    // The integer value of SeparatorType indexes Separators.
                    return ToTable(ReadCsv(reader, Separators[(int)SeparatorType]), IsCSVFirstRowHeader);
                }
            }
            finally
            {
                // Only a stream this method opened is disposed; a caller's FileStream stays open
                // and is rewound by OpenSource on the next read.
                if (stream != FileStream)
                    stream.Dispose();
            }
        }

        public override DataTable GetQuerySchema()
        {
            // Clone keeps the columns and drops the rows, but the whole source is still read to
            // get them.
            return GetTableData().Clone();
        }

        public override Dictionary<string, DataTable> GetSchema()
        {
            return new Dictionary<string, DataTable> { [TableName] = GetQuerySchema() };
        }

        public override DataTable GetSchemaSize()
        {
            var size = new DataTable();
            size.Columns.Add("TABLE_NAME");
            size.Columns.Add("COLUMN_COUNT", typeof(int));
            size.Rows.Add(TableName, GetQuerySchema().Columns.Count);
            return size;
        }

        protected virtual Stream OpenSource()
        {
            if (FileStream != null)
            {
                // Rewinding lets the same stream be read again on each call; the stream must
                // support seeking.
                FileStream.Position = 0;
                return FileStream;
            }
            // An existing file at FilePath is opened directly. Otherwise FilePath is taken as a
            // folder: Path.Combine("data", "a.csv") gives "data\a.csv" on Windows.
            return File.OpenRead(File.Exists(FilePath) ? FilePath : Path.Combine(FilePath ?? string.Empty, FileName ?? string.Empty));
        }

        /// <summary>
        /// The separator of each SeparatorType, in its member order.
        /// </summary>
        private static readonly char[] Separators = { ',', ';', ' ', '\t' };

        private static IEnumerable<object[]> ReadCsv(TextReader reader, char separator)
        {
            while (reader.Peek() >= 0)
            {
                var fields = new List<object>();
                var field = new StringBuilder();
                bool quoted = false;
                int c;
                // A newline inside quotes belongs to the field, so a quoted value can span lines.
                while ((c = reader.Read()) >= 0 && (quoted || c != '\n'))
                {
                    // A doubled quote inside a quoted field gives one quote character: "a""b"
                    // gives a"b.
                    if (c == '"' && quoted && reader.Peek() == '"')
                        field.Append((char)reader.Read());
                    else if (c == '"')
                        quoted = !quoted;
                    else if (c == separator && !quoted)
                    {
                        fields.Add(field.ToString());
                        field.Clear();
                    }
                    else if (c != '\r' || quoted)
                        field.Append((char)c);
                }
                fields.Add(field.ToString());
                // A blank line yields one empty field and is skipped; a line with only "," yields
                // two empty fields and is kept.
                if (fields.Count > 1 || field.Length > 0)
                    yield return fields.ToArray();
            }
        }

        private static DataTable ToTable(IEnumerable<object[]> rows, bool firstRowHeader)
        {
            var table = new DataTable();
            bool first = true;
            foreach (var row in rows)
            {
                // Columns are added only for positions past the current count; a shorter row
                // leaves its missing cells null.
                for (int i = table.Columns.Count; i < row.Length; i++)
                {
                    var name = first && firstRowHeader ? Convert.ToString(row[i], CultureInfo.InvariantCulture) : null;
                    // An empty or repeated header takes "Column" plus its 1-based position:
                    // headers "id,id" give "id" and "Column2".
                    table.Columns.Add(string.IsNullOrEmpty(name) || table.Columns.Contains(name) ? "Column" + (i + 1) : name);
                }
                if (!(first && firstRowHeader))
                    table.Rows.Add(row.Select(v => v == null || v is DBNull ? null : Convert.ToString(v, CultureInfo.InvariantCulture)).ToArray());
                first = false;
            }
            return table;
        }
    }
}

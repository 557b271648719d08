/*
 * Runs the database, file and web data extensions against real sources and checks what they
 * return. A class fixture rebuilds two related tables in a MySQL and a PostgreSQL test database
 * before the database tests run, and each theory repeats its checks against both servers through
 * an extension built by the Extension helper. The file test writes a CSV into a new temporary
 * folder and removes it afterwards. The web test serves JSON from an HttpListener on a free local
 * port and checks the query string and authorization header that the extension sent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using MySqlConnector;
using Npgsql;
using Syncfusion.Dashboard.Core.Helpers;
using Syncfusion.Dashboard.Web.Serialization.Data;
using Xunit;

namespace Tests.Data
{
    /// <summary>
    /// Creates ext_customers and ext_orders (with a foreign key) in the dashboard_test databases that .ci/run makes.
    /// </summary>
    public class DataExtensionFixture
    {
        /// <summary>
        /// xUnit builds this fixture once for the test class before any of its tests, so both
        /// servers must be reachable; if this constructor throws, every test in the class fails.
        /// </summary>
        public DataExtensionFixture()
        {
            Run(new MySqlConnection(DataExtensionTests.MySql), "DECIMAL(10,2)");
            Run(new NpgsqlConnection(DataExtensionTests.PgSql), "NUMERIC(10,2)");
        }

        /// <summary>
        /// Takes ownership of the connection and disposes it. The amount column's type is passed in
        /// because each server gets its own spelling.
        /// </summary>
        private static void Run(DbConnection connection, string decimalType)
        {
            using (connection)
            {
                connection.Open();
                // Orders are dropped before customers because the foreign key on ext_orders blocks
                // dropping the table it references. Creation and inserts go the other way, so
                // every customer_id points at a customer that already exists.
                foreach (var sql in new[]
                {
                    "DROP TABLE IF EXISTS ext_orders", "DROP TABLE IF EXISTS ext_customers",
                    "CREATE TABLE ext_customers (id INT PRIMARY KEY, name VARCHAR(40) NOT NULL)",
                    "CREATE TABLE ext_orders (id INT PRIMARY KEY, customer_id INT, amount " + decimalType + ", " +
                        "FOREIGN KEY (customer_id) REFERENCES ext_customers (id))",
                    "INSERT INTO ext_customers VALUES (1, 'Ann'), (2, 'Bob')",
                    "INSERT INTO ext_orders VALUES (10, 1, 5.50), (11, 2, 7.25), (12, 2, 1.00)"
                })
                {
                    // Each statement runs as its own command with no transaction, so a failing
                    // statement leaves the earlier ones applied.
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = sql;
                        command.ExecuteNonQuery();
                    }
                }
            }
        }
    }

    public class DataExtensionTests : IClassFixture<DataExtensionFixture>
    {
        /// <summary>
        /// The same server, database and credentials appear as separate properties in Extension, so
        /// the connection-string tests and the property-built tests reach the same database.
        /// </summary>
        internal const string MySql = "Server=127.0.0.1;Port=3306;Database=dashboard_test;User ID=dashboard;Password=dashboard";
        internal const string PgSql = "Host=127.0.0.1;Port=5432;Database=dashboard_test;Username=dashboard;Password=dashboard";

        /// <summary>
        /// Builds the extension from separate properties rather than a connection string; only the
        /// connection test uses the string form.
        /// </summary>
        private static DataExtension Extension(string kind)
        {
            if (kind == "mysql")
                return new MySQLExtension { ServerName = "127.0.0.1", Port = "3306", Database = "dashboard_test", Username = "dashboard", Password = "dashboard" };
            return new PostgreSqlExtension { ServerName = "127.0.0.1", Port = "5432", Database = "dashboard_test", Username = "dashboard", Password = "dashboard" };
        }

        [Theory, InlineData("mysql"), InlineData("pgsql")]
        public void TestConnectionTakesConnectionStringAndRejectsAWrongPassword(string kind)
        {
            // Casting the first branch gives the conditional expression a common type,
            // DataExtension.
            DataExtension good = kind == "mysql" ? (DataExtension)new MySQLExtension { ConnectionString = MySql } : new PostgreSqlExtension { ConnectionString = PgSql };
            // The out error is passed as the assertion message, so a failed connection shows the
            // driver's own message.
            Assert.True(good.IsTestConnection(out var error), error);
            Assert.Equal(string.Empty, error);

            // A password property set beside the connection string replaces the string's.
            good.Password = "wrong";
            Assert.False(good.IsTestConnection(out error));
            Assert.False(string.IsNullOrEmpty(error));
        }

        [Theory, InlineData("mysql"), InlineData("pgsql")]
        public void ListsTheDatabases(string kind)
        {
            var extension = Extension(kind);
            // Database is cleared, so listing must work with no database selected; each row
            // carries the name in a "name" column.
            extension.Database = null;
            var names = extension.GetDatabases().Rows.Cast<DataRow>().Select(r => r["name"].ToString()).ToList();
            Assert.Contains("dashboard_test", names);
        }

        [Theory, InlineData("mysql"), InlineData("pgsql")]
        public void ReadsTheSchemaTablesColumnsAndKeys(string kind)
        {
            var schema = Extension(kind).GetSchema();
            // Only ext_ tables are compared, because the test database may hold other tables.
            var tables = schema["Tables"].Rows.Cast<DataRow>().Where(r => r["TABLE_NAME"].ToString().StartsWith("ext_")).ToList();
            Assert.Equal(new[] { "ext_customers", "ext_orders" }, tables.Select(r => r["TABLE_NAME"].ToString()).OrderBy(n => n));
            Assert.All(tables, r => Assert.Equal("BASE TABLE", r["TABLE_TYPE"]));
            Assert.DoesNotContain(schema["Tables"].Rows.Cast<DataRow>(), r => r["TABLE_SCHEMA"].ToString() == "information_schema");

            var columns = schema["Columns"].Rows.Cast<DataRow>().Where(r => r["TABLE_NAME"].ToString() == "ext_customers").ToList();
            // The rows are ordered by ORDINAL_POSITION before comparing because their order is not
            // guaranteed. Both columns are NOT NULL (id as primary key), so index 1 yields "NO" in
            // either order.
            Assert.Equal(new[] { "id", "name" }, columns.OrderBy(r => Convert.ToInt32(r["ORDINAL_POSITION"])).Select(r => r["COLUMN_NAME"].ToString()));
            Assert.Equal("NO", columns[1]["IS_NULLABLE"]);

            var primaryKeys = schema["PrimaryKeys"].Rows.Cast<DataRow>().Where(r => r["TABLE_NAME"].ToString().StartsWith("ext_"));
            // Each table has a one-column key named id, so two rows are expected, one per table.
            Assert.Equal(new[] { "id", "id" }, primaryKeys.Select(r => r["COLUMN_NAME"].ToString()));

            // The foreign-key table uses its own column names, and exactly one row must belong to
            // ext_orders.
            var foreignKey = Assert.Single(schema["ForeignKeys"].Rows.Cast<DataRow>(), r => r["Table_Name"].ToString() == "ext_orders");
            Assert.Equal("customer_id", foreignKey["Table_Field"]);
            Assert.Equal("ext_customers", foreignKey["Table_Rname"]);
            Assert.Equal("id", foreignKey["Table_Rfield"]);
            // Both tables were created in the connection's default schema, so the referencing and
            // the referenced schema match.
            Assert.Equal(foreignKey["Table_Schema"], foreignKey["Table_Rschma"]);
        }

        [Theory, InlineData("mysql"), InlineData("pgsql")]
        public void GivesTheSchemaSizePerTable(string kind)
        {
            var orders = Extension(kind).GetSchemaSize().Rows.Cast<DataRow>().Single(r => r["TABLE_NAME"].ToString() == "ext_orders");
            // ext_orders was created with three columns: id, customer_id and amount.
            Assert.Equal(3, Convert.ToInt32(orders["COLUMN_COUNT"]));
        }

        [Theory, InlineData("mysql"), InlineData("pgsql")]
        public void ReadsTableDataWithDesignParameters(string kind)
        {
            var extension = Extension(kind);
            // The @id placeholder is filled from DesignQueryParameters. Value 2 keeps only the
            // second customer's two orders, and ordering by o.id gives 7.25 before 1.00.
            extension.CommandText = "SELECT c.name, o.amount FROM ext_orders o JOIN ext_customers c ON c.id = o.customer_id WHERE c.id = @id ORDER BY o.id";
            extension.DesignQueryParameters = new List<DesignParameter> { new DesignParameter { Name = "id", Value = 2 } };
            var table = extension.GetTableData();
            // The amount is cast to decimal and formatted with two places in the invariant
            // culture, so the expected text does not depend on the machine's culture.
            Assert.Equal(new[] { "Bob|7.25", "Bob|1.00" }, table.Rows.Cast<DataRow>().Select(r => r[0] + "|" + ((decimal)r[1]).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)));
        }

        [Theory, InlineData("mysql"), InlineData("pgsql")]
        public void GivesAQuerysColumnsWithoutRows(string kind)
        {
            var extension = Extension(kind);
            // The id column is selected twice, so the extension must make the names unique; the
            // test expects the second one as id2.
            extension.CommandText = "SELECT id, name, id FROM ext_customers";
            var table = extension.GetQuerySchema();
            // GetQuerySchema returns column names and types with no rows, as asserted here and on
            // the next two lines.
            Assert.Equal(0, table.Rows.Count);
            Assert.Equal(new[] { "id", "name", "id2" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(new[] { typeof(int), typeof(string), typeof(int) }, table.Columns.Cast<DataColumn>().Select(c => c.DataType));
        }

        [Fact]
        public void OracleSaysItHasNoProvider()
        {
            // No connection settings are given; the check must fail and the error must name
            // Oracle.
            Assert.False(new OracleExtension().IsTestConnection(out var error));
            Assert.Contains("Oracle", error);
        }
    }

    public class FileExtensionTests
    {
        [Fact]
        public void ReadsACsvFileBySeparatorAndHeaderFlag()
        {
            var folder = Path.Combine(Path.GetTempPath(), "ext-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Semicolon-separated content with a quoted field holding the separator, doubled
            // quotes and a trailing space, an empty line, a quoted field with an embedded LF, and
            // mixed CRLF and LF line ends. The expected rows show quotes removed, "" turned into
            // one quote, the space kept and the empty line skipped.
            File.WriteAllText(Path.Combine(folder, "sales.csv"), "region;note;units\r\nNorth;\"a;b \"\"x\"\"\";3\r\n\r\nSouth;\"two\nlines\";4\n");
            try
            {
                var extension = new FileExtension { FilePath = folder, FileName = "sales.csv", FileType = FileType.Csv, SeparatorType = SeparatorType.SemiColon, IsCSVFirstRowHeader = true };
                Assert.True(extension.IsTestConnection(out var error), error);
                var table = extension.GetTableData();
                Assert.Equal(new[] { "region", "note", "units" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                Assert.Equal(new[] { "North|a;b \"x\"|3", "South|two\nlines|4" }, table.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)));
                // The schema is keyed by the file name without its extension.
                Assert.Equal("sales", extension.GetSchema().Keys.Single());

                extension.IsCSVFirstRowHeader = false;
                // With the header flag off, the header line becomes a data row (three rows), and
                // columns get generated names starting at Column1.
                Assert.Equal(3, extension.GetTableData().Rows.Count);
                Assert.Equal("Column1", extension.GetQuerySchema().Columns[0].ColumnName);

                extension.FileName = "missing.csv";
                // Pointing at a file that does not exist must fail the connection test with an
                // error that names the file.
                Assert.False(extension.IsTestConnection(out error));
                Assert.Contains("missing.csv", error);
            }
            finally
            {
                // Deletes the folder recursively even when an assertion throws.
                Directory.Delete(folder, true);
            }
        }
    }

    public class WebExtensionTests
    {
        [Fact]
        public async System.Threading.Tasks.Task ReadsJsonFromAUrlWithItsParametersAndBasicAuthentication()
        {
            // Binding to port 0 lets the operating system pick a free port. The listener is
            // stopped right away so HttpListener can bind that port.
            var port = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            port.Start();
            var url = "http://127.0.0.1:" + ((System.Net.IPEndPoint)port.LocalEndpoint).Port + "/orders";
            port.Stop();
            var listener = new System.Net.HttpListener();
            // HttpListener prefixes must end with '/', and the extension is given the same URL so
            // the request matches the prefix.
            listener.Prefixes.Add(url + "/");
            listener.Start();
            try
            {
                // Serves a single request on a background task. GetContext blocks until the
                // extension calls in, and the task hands back the query string and Authorization
                // header for checking after the call.
                var request = System.Threading.Tasks.Task.Run(() =>
                {
                    var context = listener.GetContext();
                    // The JSON holds a count and a value array; the expected table is built only
                    // from the value array's objects.
                    var body = System.Text.Encoding.UTF8.GetBytes("{\"count\":2,\"value\":[{\"id\":1,\"name\":\"Ann\"},{\"id\":2,\"name\":\"Bob\"}]}");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                    return context.Request.Url.Query + " " + context.Request.Headers["Authorization"];
                });
                var extension = new WebExtension
                {
                    WebConnectParameters = new WebConnectParameters
                    {
                        Url = url + "/",
                        Parameters = new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("region", "North & East") },
                        AuthenticationType = AuthenticationType.BasicHttpAuthentication,
                        UserName = "ann",
                        Password = "secret"
                    }
                };
                // The synchronous read runs while the background task answers it.
                var table = extension.GetTableData();
                // Spaces must be sent as %20 and the ampersand as %26, and the Basic header must
                // be the Base64 of the UTF-8 "user:password" pair.
                Assert.Equal("?region=North%20%26%20East Basic " + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("ann:secret")), await request);
                Assert.Equal(new[] { "1|Ann", "2|Bob" }, table.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)));
            }
            finally
            {
                // Closing the listener frees the prefix even when the request or an assertion
                // fails.
                listener.Close();
            }
        }
    }
}

/*
 * Drives DataServiceHelper end to end against a local PostgreSQL database. The test uploads a CSV,
 * reads its schema, extracts chosen columns into a table in a schema named after the client id,
 * appends a row to the cached file and refreshes, then drops everything. Scalar opens its own
 * connection per query to check what the helper wrote. DesEncrypt produces the encrypted
 * connection string carried by the published data source given to RefreshDataSource. Each step
 * depends on the one before, all within one test method.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Npgsql;
using Syncfusion.Dashboard.Service.Base.Implementation.DataService;
using Xunit;
using Published = Syncfusion.Dashboard.Base.Serialization;
using Dom = Syncfusion.Dashboard.Web.Serialization.Model.DataSources;

namespace Tests.Service
{
	public class DataServiceHelperTests
	{
		/// <summary>
		/// The test needs a reachable PostgreSQL database at this connection string.
		/// </summary>
		internal const string Postgres = "Host=127.0.0.1;Port=5432;Database=dashboard_test;Username=dashboard;Password=dashboard";

		/// <summary>
		/// Opens a fresh connection for each query and returns the first column of the first row;
		/// PostgreSQL counts come back as bigint, which is why the asserts compare with long
		/// values.
		/// </summary>
		internal static object Scalar(string sql)
		{
			using (var db = new NpgsqlConnection(Postgres))
			{
				db.Open();
				using (var command = new NpgsqlCommand(sql, db))
				{
					return command.ExecuteScalar();
				}
			}
		}

		// The desktop designer's encryption of a published data source's connection string.
		static string DesEncrypt(string text)
		{
			using (var des = new DESCryptoServiceProvider())
			using (var memory = new MemoryStream())
			{
				// Encrypts the UTF-8 text with DES and returns it as Base64.
				using (var crypto = new CryptoStream(memory, des.CreateEncryptor(Encoding.ASCII.GetBytes("64BitKey"), Encoding.ASCII.GetBytes("InitVector")), CryptoStreamMode.Write))
				{
					var bytes = Encoding.UTF8.GetBytes(text);
					crypto.Write(bytes, 0, bytes.Length);
				}

				// The CryptoStream is disposed before ToArray, so the final padded block is
				// already in memory.
				return Convert.ToBase64String(memory.ToArray());
			}
		}

		[Fact]
		public void UploadedCsvIsExtractedIntoPostgresRefreshedAndDropped()
		{
			TestConfiguration.Restore();
			// The schema name is ds_ plus the client id, unique for each run.
			string clientId = Guid.NewGuid().ToString("N"), schema = "ds_" + clientId;
			var helper = new DataServiceHelper(clientId);
			// One value is quoted and holds a comma, so parsing must keep it as a single field.
			var upload = helper.SaveFile(new MemoryStream(Encoding.UTF8.GetBytes("Id,Name,Price\n1,\"Pen, blue\",1.5\n2,Ink,2\n")), "sales.csv");
			var uploaded = JObject.FromObject(upload.Data);
			Assert.Equal("sales.csv", (string)uploaded["originalFileName"]);
			var source = new Dom.DataSource { Id = schema, Provider = "file", FileType = Dom.Common.FileType.Csv, FileName = (string)uploaded["fileName"], OriginalFileName = "sales.csv" };

			var schemaResponse = helper.ValidateAndGetSchema(source);
			Assert.True(schemaResponse.Status, schemaResponse.Message);
			// Price, holding 1.5 and 2, is typed Double.
			Assert.Contains("\"dataType\":\"Double\"", JsonConvert.SerializeObject(schemaResponse.Data));

			// Only Id and Price are extracted; the count of 2 columns below confirms Name was left
			// out, and 1.5 + 2 gives the sum 3.5.
			var created = helper.CreateTableFromSchema(new Dictionary<string, object>
			{
				["schemas"] = "[{\"Name\":\"sales\",\"Items\":[{\"Name\":\"Id\"},{\"Name\":\"Price\"}]}]",
				["datasource"] = JsonConvert.SerializeObject(source),
				["intermediateDb"] = string.Empty,
				["intermediateDbTotalRows"] = 100
			});
			Assert.True(created.Status, created.Message);
			Assert.Equal(3.5, Convert.ToDouble(Scalar($"SELECT sum(\"Price\") FROM \"{schema}\".\"sales\"")));
			Assert.Equal(2L, Scalar($"SELECT count(*) FROM information_schema.columns WHERE table_schema = '{schema}'"));

			// Appends a third row to the cached upload under DesignTimeCache/files/clientId, so
			// the refresh must pick up Price 4: 3.5 + 4 = 7.5.
			File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DesignTimeCache", "files", clientId, source.FileName), "3,Pad,4\n");
			var published = new Published.DataSource
			{
				SourceConnectionParameters = new Published.SourceConnection { ProviderType = Published.ProviderType.File, File = new Published.Filetypes { FileName = source.FileName, OriginalFileName = "sales.csv", FileType = Published.FileType.Csv } },
				// One pooled connection: a schema lookup that keeps its connection would leave none for the copy.
				TempConnectionString = DesEncrypt(Postgres + ";Maximum Pool Size=1;Timeout=5")
			};
			var table = new Published.Table { Caption = "sales", SchemaName = schema };
			table.Fields.Add(new Published.FieldInfo { Caption = "Id" });
			table.Fields.Add(new Published.FieldInfo { Caption = "Price" });
			published.TreeViewSchemaInfo.Add(table);
			var refreshed = helper.RefreshDataSource(new Dictionary<string, object> { ["dataSource"] = JsonConvert.SerializeObject(published) });
			Assert.True(refreshed.Status, refreshed.Message);
			Assert.Equal(7.5, Convert.ToDouble(Scalar($"SELECT sum(\"Price\") FROM \"{schema}\".\"sales\"")));

			// Dropping removes both the schema and its row in DataSourceLookup.
			var dropped = helper.DropTable(JsonConvert.SerializeObject(new { TargetConnectionString = Postgres, SchemaName = schema }));
			Assert.True(dropped.Status, dropped.Message);
			Assert.Equal(0L, Scalar($"SELECT count(*) FROM information_schema.schemata WHERE schema_name = '{schema}'"));
			Assert.Equal(0L, Scalar($"SELECT count(*) FROM \"DataSourceLookup\" WHERE \"SchemaName\" = '{schema}'"));
		}
	}
}

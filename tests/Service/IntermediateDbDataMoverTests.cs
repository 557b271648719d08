using System;
using System.Collections.Generic;
using System.IO;
using Npgsql;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Web.Data.Handler;
using Syncfusion.Dashboard.Web.Data.Handler.ConnectionParameters;
using Syncfusion.Dashboard.Web.Data.Handler.DataProviders;
using Syncfusion.Dashboard.Web.Data.Handler.Model;
using Xunit;

namespace Tests.Service
{
	public class IntermediateDbDataMoverTests
	{
		internal const string Postgres = "Host=127.0.0.1;Port=5432;Database=dashboard_test;Username=dashboard;Password=dashboard";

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

		[Fact]
		public void CsvIsExtractedIntoPostgresRefreshedAndDropped()
		{
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
			File.WriteAllText(file, "Id,Name,Price,Sold\n1,\"Pen, blue\",1.5,2024-01-02\n2,Ink,2,2024-02-03\n");
			string schema = "ds_" + Guid.NewGuid().ToString("N");
			var builder = new ConnectionStringBuilder
			{
				SourceConnectionType = ConnectionType.Csv,
				TargetConnectionType = ConnectionType.PostgreSql,
				UniqueId = "client1",
				ConnectionParametersInfo = new ConnectionParametersInfo
				{
					CsvConnectionParameters = new CsvConnectionParameters { FilePath = file, SeparatorType = SeparatorType.Comma, FileName = "sales.csv" },
					PostgreSqlConnectParameters = new PostgreSqlConnectParameters { ConnectionStringBuilder = new NpgsqlConnectionStringBuilder(Postgres) }
				}
			};
			var mover = new IntermediateDbDataMover(builder) { ParentSchemaName = schema };

			var populated = mover.PopulateSchemaFromSource();
			Assert.True(populated.Result, populated.ErrorMessage);
			var table = Assert.Single(populated.TableSchemaInfo);
			Assert.Equal("sales", table.ColumnName);
			Assert.Equal(new[] { "Int64", "String", "Double", "DateTime" }, table.ColumnSchemaInfoCollection.ConvertAll(i => i.DataType));

			var created = mover.CreateAndInsertDataInTargetServer(populated.TableSchemaInfo);
			Assert.True(created.Result, created.ErrorMessage);
			Assert.Equal(3.5, Convert.ToDouble(Scalar($"SELECT sum(\"Price\") FROM \"{schema}\".\"sales\" WHERE \"Name\" IN ('Pen, blue', 'Ink')")));
			Assert.Equal(1L, Scalar($"SELECT count(*) FROM \"DataSourceLookup\" WHERE \"SchemaName\" = '{schema}' AND \"TableName\" = 'sales'"));

			File.AppendAllText(file, "3,Pad,4,2024-03-04\n");
			mover.RefreshTables(new List<TableSchemaInfo> { new TableSchemaInfo { ColumnName = "sales", ParentSchemaName = schema } }, null, false);
			Assert.Equal(3L, Scalar($"SELECT count(*) FROM \"{schema}\".\"sales\""));

			new IntermediateDbDataMover(new ConnectionStringBuilder()).RemoveSchemaFromTargetServer(Postgres, schema);
			Assert.Equal(0L, Scalar($"SELECT count(*) FROM information_schema.schemata WHERE schema_name = '{schema}'"));
			Assert.Equal(0L, Scalar($"SELECT count(*) FROM \"DataSourceLookup\" WHERE \"SchemaName\" = '{schema}'"));
		}
	}
}

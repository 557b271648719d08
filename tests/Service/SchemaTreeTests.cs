/*
 * Builds a connection schema of categories, tables and fields in memory and turns it into JSON
 * with GetTreeViewSchema. The tree nests schema name, category key, table name and field name
 * under a top-level Schemas object. Tables and views of the same schema share one schema node.
 * Tables in the Custom category have no schema and land under a Custom node instead.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.CoreHelpers;
using Xunit;

namespace Tests.Service
{
	public class SchemaTreeTests
	{
		/// <summary>
		/// The new table and fields are never stored here; the tree reaches them only through the
		/// parent object passed to each constructor. The type name is the enum name, which is what
		/// DataType shows in the tree.
		/// </summary>
		static void Table(SchemaCategory category, string schema, string id, params (string Id, SimplifiedDataType Type)[] fields)
		{
			var table = new SchemaTable(category) { Id = id, Schema = schema };
			foreach (var field in fields)
			{
				new SchemaField(table) { Id = field.Id, Type = new DataTypeInfo(field.Type, field.Type.ToString()) };
			}
		}

		[Fact]
		public void SchemaTreeGroupsTablesAndViewsBySchema()
		{
			var connection = new ConnectionSchema("c1");
			var tables = new SchemaCategory(connection) { Id = "Tables" };
			Table(tables, "sales", "orders", ("id", SimplifiedDataType.Integer), ("placed", SimplifiedDataType.Date));
			Table(tables, "hr", "staff", ("name", SimplifiedDataType.String));
			Table(new SchemaCategory(connection) { Id = "Views" }, "sales", "big_orders", ("total", SimplifiedDataType.Real));
			var custom = new SchemaCategory(connection) { Id = "Custom" };
			Table(custom, null, "q1", ("a", SimplifiedDataType.String));
			Table(custom, null, "q2", ("b", SimplifiedDataType.Integer));

			// GetTreeViewSchema returns an object that holds the JSON text, so it is cast to a
			// string before parsing.
			var tree = JObject.Parse((string)new CoreConfigurationHelper(null).GetTreeViewSchema(connection.Categories));

			var sales = tree["Schemas"]["sales"];
			Assert.Equal("Date", (string)sales["Tables"]["orders"]["placed"]["DataType"]);
			// The Views category appears under the key Viewes, and its table sits in the same
			// sales node as the orders table.
			Assert.Equal("Real", (string)sales["Viewes"]["big_orders"]["total"]["DataType"]);
			Assert.Equal("name", (string)tree["Schemas"]["hr"]["Tables"]["staff"]["name"]["Name"]);
			// Custom tables keep the order they were added in.
			Assert.Equal(new[] { "q1", "q2" }, ((JObject)tree["Schemas"]["Custom"]["Tables"]).Properties().Select(i => i.Name));
		}
	}
}

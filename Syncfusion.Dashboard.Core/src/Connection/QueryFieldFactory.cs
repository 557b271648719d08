using System.Collections.Generic;
using System.Linq;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Core.Exceptions;

namespace Syncfusion.Dashboard.Core.Connection
{
	/// <summary>
	/// Utility class for Query fields, creates a query field from a datasource field and vice-versa
	/// </summary>
	public static class QueryFieldFactory
	{
		/// <summary>
		/// Utility function to create a query field from a schema field
		/// </summary>
		/// <param name="field">Schema field</param>
		/// <param name="dsTable">Target datasource table</param>
		public static QueryField Build(SchemaField field, DataSourceTable dsTable)
		{
			if (field == null)
			{
				// dsTable is not checked and a null one throws when its Id is read; field.Type
				// must also be set.
				throw new DashboardParameterNullException(nameof(field));
			}

			return new QueryField(dsTable.Id)
			{
				Id = field.Id,
				Type = field.Type.Clone()
			};
		}

		/// <summary>
		/// Gets a query field from database fields
		/// </summary>
		/// <param name="dataSourceFields">Datasource fields to convert</param>
		/// <returns>List of database fields</returns>
		public static IEnumerable<QueryField> GetQueryField(IEnumerable<DataSourceField> dataSourceFields)
		{
			// Deferred: the clones are made on each enumeration, and each datasource field must
			// have a SourceQueryField.
			return dataSourceFields.Select(f =>
			{
				// Cloning keeps the datasource's query field unchanged while its identity fields
				// are overwritten.
				QueryField qf = f.SourceQueryField.Clone();

				qf.DataSourceFieldId = f.Id;
				qf.UniqueColumnName = f.UniqueColumnName;
				qf.ParentFieldId = f.ParentFieldId;

				return qf;
			});
		}

		/// <summary>
		/// Utility function to create a query field from a schema fields collection
		/// </summary>
		/// <param name="fields">Schema fields</param>
		/// <param name="dsTable">Target datasource table</param>
		public static IEnumerable<QueryField> Build(IEnumerable<SchemaField> fields, DataSourceTable dsTable)
		{
			// Deferred; a null field throws only when reached during enumeration.
			return fields.Select(f => Build(f, dsTable));
		}
	}
}

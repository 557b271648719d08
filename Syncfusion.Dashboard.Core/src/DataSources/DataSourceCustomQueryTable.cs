/*
 * Builds and refreshes the field list of a data source table whose rows come from custom query
 * text run on one of the dashboard's connections. BuildSourceFieldsAsync first checks for
 * cancellation, the connection id, that the connection exists in the dashboard, and that the query
 * text is present. It then asks that connection for the query's schema fields and rebuilds Fields
 * from them through DataSourceFieldFactory. Existing fields whose source id still appears in the
 * schema keep their id, name, visibility and unique column name. Any failure comes back on the
 * returned OperationResult, either as its Exception or as WasCancelled. Clone copies identity,
 * query, connection, schema and bounds, along with cloned fields.
 */
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.Exceptions;
using Syncfusion.Dashboard.Core.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Syncfusion.Dashboard.Core.DataSources
{
    /// <summary>
    /// Class DataSourceCustomQueryTable
    /// </summary>
    public class DataSourceCustomQueryTable : DataSourceTable
    {
        /// <summary>
        /// The dashboard
        /// </summary>
        private readonly DashboardContainer dashboard;
        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceCustomQueryTable" /> class.
        /// </summary>
        /// <param name="dashboard">The dashboard.</param>
        /// <exception cref="System.ArgumentNullException">dashboard</exception>
        public DataSourceCustomQueryTable(DashboardContainer dashboard)
        {
            // Connection lookup and field building both go through the dashboard, so a null
            // dashboard is rejected here and later calls do not need to check it.
            this.dashboard = dashboard ?? throw new ArgumentNullException(nameof(dashboard));
        }

        /// <summary>
        /// Gets or sets the custom query.
        /// </summary>
        /// <value>The custom query.</value>
        public string CustomQuery { get; set; }

        /// <summary>
        /// Returns the duplicate object.
        /// </summary>
        /// <returns>Table.</returns>
        public override DataSourceTable Clone()
        {
            var clone = new DataSourceCustomQueryTable(dashboard)
            {
                Id = Id,
                Name = Name,
                CustomQuery = CustomQuery,
                ConnectionId = ConnectionId,
                Schema = Schema
            };
            // Each field is copied with its own Clone, so the clone gets separate field objects
            // rather than the same instances as the original.
            clone.Fields.AddRange(Fields?.Select(f => f.Clone()));
            // Bounds are copied value by value into the clone's Bounds object instead of the
            // reference being assigned.
            clone.Bounds.X = Bounds.X;
            clone.Bounds.Y = Bounds.Y;
            clone.Bounds.Width = Bounds.Width;
            clone.Bounds.Height = Bounds.Height;
            return clone;
        }

        /// <summary>
        /// Determines whether if the specified variable id references this instance.
        /// </summary>
        /// <param name="variableId">The variable id.</param>
        /// <returns><c>true</c> if the specified variable id does referencing this instance; otherwise, <c>false</c>.</returns>
        public bool DoesReferenceVariable(string variableId)
        {
            // A custom query table always reports that it references no variable.
            return false;
        }

        /// <summary>
        /// Builds the source fields asynchronous.
        /// </summary>
        /// <returns>Task&lt;OperationResult&lt;System.Boolean&gt;&gt;.</returns>
        public async Task<OperationResult<bool>> BuildSourceFieldsAsync()
        {
            // Same as the overload below, but with a token that can never be cancelled.
            return await BuildSourceFieldsAsync(CancellationToken.None);
        }

        /// <summary>
        /// Builds the source fields asynchronous.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns>Task&lt;OperationResult&lt;System.Boolean&gt;&gt;.</returns>
        public async Task<OperationResult<bool>> BuildSourceFieldsAsync(CancellationToken token)
        {
            var result = new OperationResult<bool>();
            // Cancellation is checked before validation, so a call that is already cancelled
            // returns with no Exception set.
            if (token.IsCancellationRequested)
            {
                result.WasCancelled = true;
                return result;
            }

            // The checks run in order: connection id, then whether the connection exists, then the
            // query text. The first check that fails sets its own error code and returns.
            if (string.IsNullOrWhiteSpace(ConnectionId))
            {
                result.Exception = new DashboardException(DashboardErrorCode.IC_ConnectionNull, Resources.Err_ConnectionNull);
                return result;
            }


            // If the dashboard has no Connections collection, conn is null and the call reports
            // the connection as not found.
            var conn = dashboard.Connections?.Get(ConnectionId);

            if (conn == null)
            {
                result.Exception = new DashboardException(DashboardErrorCode.IQ_ConnectionNotFound, string.Format(CultureInfo.CurrentCulture, Resources.Err_ConnectionNotFoundFormat, ConnectionId));
                return result;
            }

	        if (string.IsNullOrEmpty(CustomQuery))
	        {
		        result.Exception = new DashboardException(DashboardErrorCode.IQ_CustomQueryNull, Resources.Err_CustomQueryNull);
				return result;
			}

            try
            {
                // A temporary CustomQueryTable carries only the id, query and connection id for
                // the schema lookup. If the token is cancelled during the lookup, the catch clause
                // below handles it.
                var schemaFieldResult = await conn.GetCustomQuerySchemaFieldsAsync(new CustomQueryTable(dashboard)
                {
                    Id = Id,
                    CustomQuery = CustomQuery,
                    ConnectionId = ConnectionId
                }, token);

                if (schemaFieldResult.HasError)
                {
                    result.Exception = schemaFieldResult.Exception;
                    return result;
                }

                // The schema fields are put in a list because they are enumerated several times
                // below.
                var schemaFields = schemaFieldResult.Result.ToList();

                // A query that returns no schema fields counts as a failure, not as an empty
                // table.
                if (!schemaFields.Any())
                {
                    result.Exception = new DashboardException(DashboardErrorCode.IQ_CustomQueryFailedOrNoFields, Resources.Err_QueryFailedOrNoFields);
                    return result;
                }

                if (Fields == null || !Fields.Any())
                {
                    Fields.AddRange(DataSourceFieldFactory.Build(dashboard, schemaFields, this));
                    result.Result = true;
                    return result;
                }

                // Ids are matched case-insensitively, so "Amount" matches "AMOUNT". Matching
                // fields are cloned before Clear discards the originals.
                var usedFields = new List<DataSourceField>();
                foreach (var fld in Fields)
                    if (schemaFields.Any(fi => fi.Id.ToUpperInvariant() == fld.SourceQueryField.Id.ToUpperInvariant()))
                        usedFields.Add(fld.Clone());

                Fields.Clear();
                // The whole list is rebuilt from the schema, so new columns appear and columns
                // that were dropped from the query disappear.
                Fields.AddRange(DataSourceFieldFactory.Build(dashboard, schemaFields, this));

                foreach (var fld in usedFields)
                {
                    var srcPFId = Fields.First(field => field.SourceQueryField.Id.ToUpperInvariant() == fld.SourceQueryField.Id.ToUpperInvariant());
                    // The previous SourceQueryField is restored below, but its Id is reset to the
                    // schema's spelling. For example, a saved "amount" becomes "Amount".
                    var orgId = srcPFId.SourceQueryField.Id;

                    srcPFId.Id = fld.Id;
                    srcPFId.SourceQueryField = fld.SourceQueryField;
                    srcPFId.SourceQueryField.Id = orgId;
                    srcPFId.IsVisible = fld.IsVisible;
                    srcPFId.Name = fld.Name;
                    srcPFId.UniqueColumnName = fld.UniqueColumnName;
                }

                result.Result = true;
                return result;
            }
            catch (Exception ex) when (ex is OperationCanceledException || ex is TaskCanceledException)
            {
                // Cancellation during the lookup sets WasCancelled, and the result is returned at
                // the end with no Exception.
                result.WasCancelled = true;
            }
            catch (Exception ex)
            {
                // Any other error is wrapped with the original message as the reason.
                result.Exception = new DashboardException(
                    DashboardErrorCode.IS_UnableToRetrieveSchemaFieldsFromCustomQuery,
                    string.Format(CultureInfo.CurrentCulture, Resources.Err_MessageWithReasonFormat,
                        Resources.Err_UnableToRetrieveSchemaFields, ex.Message));
            }
            return result;
        }
    }
}

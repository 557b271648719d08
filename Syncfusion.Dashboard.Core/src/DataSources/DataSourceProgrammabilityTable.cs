/*
 * Represents a stored procedure or function as a data-source table and rebuilds its fields from
 * the live connection schema. Both connection methods look up the connection on the dashboard by
 * ConnectionId, build a QueryProgrammabilityTable from this table through QueryTableFactory, and
 * hand it to the connection. BuildSourceFieldsAsync rebuilds the field list from the returned
 * schema fields and carries over the name, visibility and source query field of fields whose ids
 * still match, ignoring case. It reports cancellation and failures through its OperationResult
 * instead of throwing them.
 */
namespace Syncfusion.Dashboard.Core.DataSources
{
    using Syncfusion.Dashboard.Core.Connection;
    using Syncfusion.Dashboard.Core.Exceptions;
    using Syncfusion.Dashboard.Core.Properties;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Object used for DataSource table representation. 
    /// </summary>
    public class DataSourceProgrammabilityTable : DataSourceTable
    {
        #region Constructor
        /// <summary>
        /// Used to resolve the connection and passed to the query-table and field factories; both
        /// constructors reject null.
        /// </summary>
        private readonly DashboardContainer dashboard;
        /// <summary>
        /// Created on first access of Parameters; the parameterless Lazy constructor produces an
        /// empty list.
        /// </summary>
        private Lazy<List<DataSourceProgrammabilityParameter>> parameters = new Lazy<List<DataSourceProgrammabilityParameter>>();

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceProgrammabilityTable"/> class.
        /// </summary>
        /// <param name="dashboard">The dashboard.</param>
        /// <exception cref="System.ArgumentNullException">dashboard</exception>
        public DataSourceProgrammabilityTable(DashboardContainer dashboard)
        {
            if (dashboard == null)
            {
                throw new ArgumentNullException("dashboard");
            }
            this.dashboard = dashboard;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceProgrammabilityTable"/> class.
        /// </summary>
        /// <param name="id">The table identifier.</param>
        public DataSourceProgrammabilityTable(DashboardContainer dashboard, string programmabilityId, string id) : base(id)
        {
            if (dashboard == null)
            {
                throw new ArgumentNullException("dashboard");
            }
            this.dashboard = dashboard;
            // Id is set through base(id), and ProgrammabilityId is kept separately;
            // DataSourceTableFactory uses it as the table Name for stored procedures.
            this.ProgrammabilityId = programmabilityId;
        }

        #endregion 

        #region Properties

        /// <summary>
        /// Gets or sets the programmability identifier.
        /// </summary>
        /// <value>
        /// The programmability identifier.
        /// </value>
        public string ProgrammabilityId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the type of the programmability.
        /// </summary>
        /// <value>
        /// The type of the programmability.
        /// </value>
        public ProgrammabilityType Type
        {
            get;
            set;
        }
         
        /// <summary>
        /// Gets or sets the utilized parameters.
        /// </summary>
        /// <value>
        /// The parameters.
        /// </value>
        public List<DataSourceProgrammabilityParameter> Parameters
        {
            get
            {
                return this.parameters.Value;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Copies to DataSourceTable.
        /// </summary>
        /// <returns></returns>
        public override DataSourceTable Clone()
        {
            // Uses the single-argument constructor, so Id is set in the initializer along with the
            // other scalar properties.
            var table = new DataSourceProgrammabilityTable(this.dashboard)
            {
                Id = this.Id,
                Name = this.Name,
                Type = this.Type,
                ProgrammabilityId = this.ProgrammabilityId,
                ConnectionId = this.ConnectionId,
                Schema = this.Schema
            };
            // Parameters and fields are copied item by item through their own Clone methods, so
            // the copy does not share list entries with this table.
            table.Parameters.AddRange(this.Parameters?.Select(p => p.Clone()));
            table.Fields.AddRange(this.Fields?.Select(f => f.Clone()).ToList());
            // Bounds has a private setter, so its values are copied into the Bounds object that
            // the base constructor created.
            table.Bounds.X = this.Bounds.X;
            table.Bounds.Y = this.Bounds.Y;
            table.Bounds.Width = this.Bounds.Width;
            table.Bounds.Height = this.Bounds.Height;
            return table;
        }

        /// <summary>
        /// Builds the source fields.
        /// </summary>
        /// <returns></returns>
        public async Task<OperationResult<bool>> BuildSourceFieldsAsync()
        {
            // Overload that cannot be cancelled.
            return await this.BuildSourceFieldsAsync(CancellationToken.None);
        }

        /// <summary>
        /// Runs synchronously. For stored procedures it resolves the connection and passes a query
        /// table built from this table to the connection's temporary-table schema call. For other
        /// types it returns a new result without doing anything.
        /// </summary>
        public OperationResult<bool> BuildTemporaryTableAsync()
        {
            OperationResult<bool> result = new OperationResult<bool>();
            if (this.Type == ProgrammabilityType.StoredProcedure)
            {
                var con = this.dashboard.Connections?.Get(this.ConnectionId);

                if (con == null)
                {
                    result.Exception = new DashboardException(
                        DashboardErrorCode.IQ_ConnectionNotFound,
                        string.Format(CultureInfo.CurrentCulture, Resources.Err_ConnectionNotFoundFormat, this.ConnectionId),
                        true);
                    return result;
                }

                // The 'as' cast yields null if the factory returns a different table type.
                var table = QueryTableFactory.Build(this.dashboard, this) as QueryProgrammabilityTable;
                // The value this call returns is not read, so the result records only whether the
                // connection was found.
                con.GetTemporaryTableSchemaFieldsAsync(table);
            }
            return result;
        }
        /// <summary>
        /// Builds the source fields.
        /// </summary>
        /// <returns></returns>
        public async Task<OperationResult<bool>> BuildSourceFieldsAsync(CancellationToken token)
        {
            OperationResult<bool> result = new OperationResult<bool>();
            // An already-cancelled token returns before any connection work, with WasCancelled
            // set.
            if (token.IsCancellationRequested)
            {
                result.WasCancelled = true;
                return result;
            }

            // Functions skip the schema query and report success without touching Fields.
            if (this.Type == ProgrammabilityType.Function)
            {
                result.Result = true;
                return result;
            }

            // If Connections is null, the null-conditional yields null, which takes the not-found
            // branch below.
            var con = this.dashboard.Connections?.Get(this.ConnectionId);

            if (con == null)
            {
                // A missing connection becomes an error in the result instead of a thrown
                // exception.
                result.Exception = new DashboardException(
                    DashboardErrorCode.IQ_ConnectionNotFound,
                    string.Format(CultureInfo.CurrentCulture, Resources.Err_ConnectionNotFoundFormat, this.ConnectionId),
                    true);
                return result;
            }

            try
            {
                var table = QueryTableFactory.Build(this.dashboard, this) as QueryProgrammabilityTable;
                var schemaFieldsResult =
                    await con.GetProgrammibilitySchemaFieldsAsync(table, token);
                // Errors from the connection are passed on unchanged.
                if (schemaFieldsResult.HasError)
                {
                    result.Exception = schemaFieldsResult.Exception;
                    return result;
                }

                // Materialised once with ToList because the list is searched again for every
                // existing field below.
                IEnumerable<SchemaField> schemaFields = schemaFieldsResult.Result.ToList();
                // An empty schema is treated as a failure, so an existing field list is never
                // replaced by an empty one.
                if (!schemaFields.Any())
                {
                    result.Exception = new DashboardException(
                        DashboardErrorCode.IQ_ProgrammabilityFailedNoFields,
                        Resources.Err_QueryFailedOrNoFields,
                        true);
                    return result;
                }

                // On the first build there are no earlier settings to keep, so the fields come
                // straight from the schema.
                if (this.Fields == null || !this.Fields.Any())
                {
                    this.Fields.AddRange(DataSourceFieldFactory.Build(this.dashboard, schemaFields, this));
                    result.Result = true;
                    return result;
                }

                List<DataSourceField> updatedFields = new List<DataSourceField>();

                // move fields which are still in the new schemaTable to updatedFields
                foreach (DataSourceField f in this.Fields)
                {
                    // The match on SourceQueryField.Id ignores case: an existing field with id
                    // "OrderId" survives if the schema now returns "ORDERID". Surviving fields are
                    // cloned before Fields is cleared.
                    if (schemaFields.Any(fi => fi.Id.ToUpperInvariant() == f.SourceQueryField.Id.ToUpperInvariant()))
                    {
                        updatedFields.Add(f.Clone());
                    }
                }
                // Clearing and then rebuilding drops fields the schema no longer returns and adds
                // new ones with the factory's defaults.
                this.Fields.Clear();
                this.Fields.AddRange(DataSourceFieldFactory.Build(this.dashboard, schemaFields, this));

                // for all fields which are still in table update source query field, visibility and name
                foreach (DataSourceField f in updatedFields)
                {
                    // Finds the rebuilt field with the same id, ignoring case; if none exists,
                    // First throws and the general catch below turns that into an error result.
                    DataSourceField fieldToUpdate = this.Fields.First(field => field.SourceQueryField.Id.ToUpperInvariant() == f.SourceQueryField.Id.ToUpperInvariant());
                    // The saved SourceQueryField replaces the rebuilt one, but it takes the
                    // rebuilt field's id casing; for example, saved "orderid" becomes "OrderID" if
                    // the rebuilt field uses that casing.
                    string id = fieldToUpdate.SourceQueryField.Id; // Preserve ID while copying
                    fieldToUpdate.SourceQueryField = f.SourceQueryField;
                    fieldToUpdate.SourceQueryField.Id = id;
                    fieldToUpdate.IsVisible = f.IsVisible;
                    fieldToUpdate.Name = f.Name;
                }
                result.Result = true;
            }
            catch (Exception e) when (e is OperationCanceledException || e is TaskCanceledException)
            {
                // Cancellation raised during the connection call sets WasCancelled instead of an
                // error.
                result.WasCancelled = true;
            }
            catch (Exception e)
            {
                // Any other exception is wrapped together with its message. Fields may already be
                // cleared or partly updated by the time this runs.
                result.Exception = new DashboardException(
                    DashboardErrorCode.IS_UnableToRetrieveSchemaFieldsFromStoreProcedure,
                    string.Format(CultureInfo.CurrentCulture, Resources.Err_MessageWithReasonFormat, Resources.Err_UnableToRetrieveSchemaFields, e.Message),
                    true);
            }
            return result;
        }

        #endregion
    }
}

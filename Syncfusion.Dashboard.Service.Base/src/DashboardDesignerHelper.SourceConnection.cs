/*
 * Handles source connections for the dashboard designer. It fetches a source's schema tree through
 * the client-mode connection plugin, copies source data into an intermediate SQL Server or
 * PostgreSQL database (chosen by the "IntermediateDatabaseType" app setting), and registers a
 * dashboard connection that points at that database. It also keeps source definitions in a
 * per-client, per-user "sourcewebconnections.json" file, adds OAuth Authorization headers, reads
 * row counts, and rebinds stored-procedure parameters. The methods share DashboardObject, UserData
 * and _token. LoadDashboard must run before DashboardObject is read, and the source definition is
 * saved before the dashboard is reloaded and given its new connection.
 */
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Core.Helpers;
using Syncfusion.Dashboard.CoreHelpers;
using Syncfusion.Dashboard.Service.Base.CoreHelpers;
using Syncfusion.Dashboard.Service.Base.Implementation;
using Syncfusion.Dashboard.Service.Base.Implementation.DataService;
using Syncfusion.Dashboard.Web.Data.Handler;
using Syncfusion.Dashboard.Web.Data.Handler.ConnectionParameters;
using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers;
using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model;
using Syncfusion.Dashboard.Web.Data.Handler.Model;
using Syncfusion.Dashboard.Web.OAuth.Model;
using Syncfusion.Dashboard.Web.Serialization;
using Syncfusion.Dashboard.Web.Serialization.Data;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Data;
using Syncfusion.Server.Base.Encryption;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Xml;
using OAuthProviderType = Syncfusion.Dashboard.Web.OAuth.Model.OAuthProviderType;

namespace Syncfusion.Dashboard.Service.Base
{
    public partial class DashboardDesignerHelper
    {
        #region Private method

        /// <summary>
        /// Builds the stored procedure for codeview.
        /// </summary>
        /// <param name="sqlQuery">The SQL query.</param>
        /// <param name="dataSet">The dataset.</param>
        /// <exception cref="Exception"></exception>
        private void BuildStoredProcedureforCodeview(string sqlQuery, Core.DataSources.DataSource dataSet)
        {
            string requiredTable = string.Empty;
            string requiredSchema = string.Empty;
            // The query is parsed into parameter name/value pairs, and the out arguments receive
            // the procedure's table and schema names, which drive the schema lookup below.
            List<Syncfusion.Dashboard.Web.Serialization.Model.DOM.Data.Parameter> parameters = this.getStoreProcedureParameters(sqlQuery, out requiredTable, out requiredSchema);
            // The connection is found by comparing its Id with the dataset's Id. If dataSet is
            // null or nothing matches, connectionBase is null, schemaInfo becomes null, and the
            // loop below runs over an empty sequence, so the method does nothing.
            ConnectionBase connectionBase = this.DashboardObject.Connections.FirstOrDefault(i => i.Id.Equals(dataSet?.Id));
            SchemaDetails schemaDetails = new SchemaDetails() { schemaName = requiredSchema, tableName = requiredTable };
            // Only the requested schema and table are asked for. The returned task is blocked on
            // through .Result in the loop header.
            var schemaInfo = connectionBase?.GetSchemaAsync(null, schemaDetails, false);
            SchemaTable storedProcedure = null;
            // storedProcedure is reassigned for every category, so each category that yields a
            // match runs the processing block again.
            foreach (SchemaCategory schemaCategory in schemaInfo?.Result.Categories ?? Enumerable.Empty<SchemaCategory>())
            {
                // In the "Stored Procedures" category, tables are matched on ProgrammabilityId. In
                // every other category they are matched on Id. Both cases also require an exact,
                // case-sensitive schema match.
                if (schemaCategory.Id == "Stored Procedures")
                {
                    storedProcedure = schemaCategory.Tables.FirstOrDefault(i => (i as SchemaProgrammabilityTable).ProgrammabilityId.Equals(requiredTable) && i.Schema.Equals(requiredSchema));
                }
                else
                {
                    storedProcedure = schemaCategory.Tables.FirstOrDefault(i => i.Id.Equals(requiredTable) && i.Schema.Equals(requiredSchema));
                }

                // A match in any category leads to rebinding of all programmability tables in the
                // dataset, not only the matched one.
                if (storedProcedure != null)
                {
                    if (schemaCategory.Id == "Stored Procedures")
                    {
                        // The existing table with this identifier is removed before the freshly
                        // fetched definition is added back under a new Guid. The dataset therefore
                        // keeps one copy, taken from the current schema.
                        dataSet.RemoveTable(storedProcedure.TableIdentifier);
                        dataSet.AddTable(storedProcedure, Guid.NewGuid().ToString());
                    }

                    // Only DataSourceProgrammabilityTable entries are processed. Other table kinds
                    // are skipped.
                    foreach (DataSourceTable dataTable in dataSet.Tables)
                    {
                        if (dataTable is DataSourceProgrammabilityTable)
                        {
                            foreach (DataSourceProgrammabilityParameter para in (dataTable as DataSourceProgrammabilityTable).Parameters)
                            {
                                // Names are compared after trimming, so " @p " matches "@p". Each
                                // table parameter with no counterpart in the parsed query keeps
                                // its current value.
                                var matchedParameter = parameters.Find(i => i.Name.Trim() == para.Id.Trim());
                                if (matchedParameter != null)
                                {
                                    // Only the inner Value of the parameter's value object is
                                    // overwritten. For a query call with "@id = 5", a parameter
                                    // whose Id is "@id" receives the parsed value.
                                    para.Value.Value = matchedParameter.Value;
                                }
                            }

                            // Source fields are rebuilt from the new parameter values. The call
                            // blocks on .Result.
                            var task = ((DataSourceProgrammabilityTable)dataTable).BuildSourceFieldsAsync();
                            // A build error is rethrown at once. Tables after this one in the loop
                            // are then left unprocessed.
                            if (task.Result.HasError)
                            {
                                throw task.Result.Exception;
                            }

                            ((DataSourceProgrammabilityTable)dataTable).BuildTemporaryTableAsync();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Check Column Name is from KPI Column...
        /// </summary>
        /// <param name="columnBindings"></param>
        /// <param name="_fieldInfo"></param>
        private Dictionary<string, string> KpiColumnNameCheck(Dictionary<string, string> columnBindings, List<Web.Serialization.Model.DataSources.Common.FieldInfo> _fieldInfo)
        {
            // Only fields flagged as KPI columns are considered. A binding whose key equals such a
            // field's UniqueColumnName gets that field's KPI display column name as its value.
            foreach (var field in _fieldInfo.Where(i => i.IsKPIColumn))
            {
                // Keys with no binding are not added. The same dictionary instance is changed and
                // returned, so callers holding it see the change.
                if (columnBindings.ContainsKey(field.UniqueColumnName))
                {
                    columnBindings[field.UniqueColumnName] = field.KPIColumnInfo.DisplayColumnName;
                }
            }
            return columnBindings;
        }

        /// <summary>
        /// Ports the connection string builder.
        /// </summary>
        /// <param name="connectionParameters">The connection parameters.</param>
        /// <param name="type">The type.</param>
        /// <returns>It Return ConnectionStringBuilder</returns>
        /// <exception cref="ArgumentNullException"></exception>
        private ConnectionStringBuilder PortConnectionStringBuilder(Dictionary<string, string> connectionParameters, string type)
        {
            // A null dictionary, or a null or empty type, throws before any key is read.
            if (connectionParameters == null || string.IsNullOrEmpty(type))
            {
                throw new ArgumentNullException();
            }

            // The type is matched case-sensitively against "SQL" and "PostgreSQL". Any other value
            // falls through and returns null.
            switch (type)
            {
                // This case reads the keys DataSource, UserName, Password, IntegratedSecurity and
                // InitialCatalog. A missing key makes the indexer throw KeyNotFoundException.
                // IntegratedSecurity is true only when the value, lowercased, is "true". For
                // example, "True" gives true and "yes" gives false.
                case "SQL":
                    return new ConnectionStringBuilder()
                    {
                        ConnectionParametersInfo = new ConnectionParametersInfo()
                        {
                            SqlConnectionParameters = new SqlConnectionParameters()
                            {
                                ConnectionStringBuilder = new SqlConnectionStringBuilder()
                                {
                                    DataSource = connectionParameters["DataSource"],
                                    UserID = connectionParameters["UserName"],
                                    Password = connectionParameters["Password"],
                                    IntegratedSecurity = connectionParameters["IntegratedSecurity"].ToLower() == "true" ? true : false,
                                    InitialCatalog = connectionParameters["InitialCatalog"]
                                }
                            }
                        },
                        TargetConnectionType = ConnectionType.SqlServer
                    };

                // This case uses different keys: ServerName, Port, UserName, Password and
                // Database. The port goes through Convert.ToInt32, so "5432" becomes 5432, a null
                // string becomes 0, and non-numeric text throws FormatException.
                case "PostgreSQL":
                    return new ConnectionStringBuilder()
                    {
                        ConnectionParametersInfo = new ConnectionParametersInfo()
                        {
                            PostgreSqlConnectParameters = new PostgreSqlConnectParameters()
                            {
                                ConnectionStringBuilder = new Npgsql.NpgsqlConnectionStringBuilder()
                                {
                                    Host = connectionParameters["ServerName"],
                                    Port = Convert.ToInt32(connectionParameters["Port"]),
                                    Username = connectionParameters["UserName"],
                                    Password = connectionParameters["Password"],
                                    Database = connectionParameters["Database"]
                                }
                            }
                        },
                        TargetConnectionType = ConnectionType.PostgreSql
                    };
            }

            return null;
        }

        /// <summary>
        /// Gets the source schema details.
        /// </summary>
        /// <param name="connectionDetails">The connection details.</param>
        /// <param name="clientId">The client id.</param>
        /// <returns>
        /// It Return ApiResponse with Source Schema Details
        /// </returns>
        public ApiResponse GetSourceSchemaDetails(object connectionDetails, string clientId)
        {
            try
            {
                // A null argument skips all work and returns a default ApiResponse.
                if (connectionDetails != null)
                {
                    // The argument is turned into text with ToString, so any object whose string
                    // form is JSON for a data source is accepted.
                    var dataSource = Newtonsoft.Json.JsonConvert.DeserializeObject<Web.Serialization.Model.DataSources.DataSource>(connectionDetails.ToString());
                    var dataupdateHelper = new DataUpdateHelper(clientId);
                    // The credential starts as a new, empty instance. It is replaced only for
                    // OAuth sources, and FillOAuthDetails may return null, which the check below
                    // guards against.
                    var oauthCredential = new OAuthUserCredential();
                    if (dataSource.OAuthConnection != null)
                    {
                        // FillOAuthDetails also writes an Authorization header into
                        // dataSource.Headers, so the schema request below carries the token.
                        oauthCredential = this.FillOAuthDetails(dataSource);
                    }

                    // The dashboard must be loaded before the configuration helper is built,
                    // because the connection plugin is resolved against DashboardObject.
                    this.LoadDashboard(clientId);
                    var coreConfigurationHelper = new CoreConfigurationHelper(this.DashboardObject);
                    var connectionBase = coreConfigurationHelper.GetConnectionPlugin(GetConnectionId("clientmodeConnections"));
                    // Only a connection built as a client-mode connection can fetch the tree-view
                    // schema. Any other result falls through to the default response.
                    if (connectionBase.BuildNewConnection(this.DashboardObject) is ClientModeConnectionBase clientModeConnection)
                    {
                        var extenstion = new Dictionary<string, object>();
                        if (oauthCredential != null)
                        {
                            // The credential is passed on only for the Microsoft provider, or for
                            // the Generic provider when the service name equals the lowercased
                            // enum name "generic".
                            if (oauthCredential.Provider == OAuthProviderType.Microsoft || (oauthCredential.Provider == OAuthProviderType.Generic && dataSource?.OAuthConnection?.Service == OAuthProviderType.Generic.ToString().ToLower()))
                            {
                                extenstion.Add("oAuthInfo", oauthCredential);
                            }
                        }

                        // When no credential was attached, null is passed as the OAuth argument.
                        var dbServiceResponse = clientModeConnection.GetTreeViewSchema(clientId, dataSource, extenstion.ContainsKey("oAuthInfo") ? extenstion["oAuthInfo"] : null);
                        // The schema data is returned as a JSON string in Data, not as an object.
                        return new ApiResponse() { Status = dbServiceResponse.Status, Message = dbServiceResponse.Message, Data = Newtonsoft.Json.JsonConvert.SerializeObject(dbServiceResponse.Data) };
                    }
                }

                return new ApiResponse();
            }
            catch (Exception ex)
            {
                // Any failure, including throws from FillOAuthDetails, is logged and returned as
                // Status false with the exception message.
                BaseLogHandler.LogError(ex.Message, true, ex, MethodBase.GetCurrentMethod());
                return new ApiResponse() { Status = false, Message = ex.Message };
            }
        }

        /// <summary>
        /// Fills the oauth details.
        /// </summary>
        /// <param name="sourceConnection">Source connection details input.</param>
        /// <returns>
        /// Return Oauth user credential
        /// </returns>
        /// <exception cref="System.Exception">Intermediate DB connection information is empty</exception>
        private OAuthUserCredential FillOAuthDetails(Web.Serialization.Model.DataSources.DataSource sourceConnection)
        {
            var oauthUserCredential = new OAuthUserCredential();
            // The intermediate database connection string is needed to look up the stored OAuth
            // data for the user. An empty value throws before the lookup.
            var intermediateDbConnectionString = this.GetConnectionStringForIntermediateDB();
            if (string.IsNullOrEmpty(intermediateDbConnectionString))
            {
                throw new Exception("Intermediate DB connection information is empty");
            }

            // When no user is set, "-1" is used as the user id.
            oauthUserCredential = this.GetOAuthUserDataForProvider(sourceConnection.OAuthConnection.Provider.ToString(), this.UserData?.UserId ?? "-1", sourceConnection.OAuthConnection.Service, sourceConnection.OAuthConnection.ServiceId, intermediateDbConnectionString);
            // With null Headers the credential is still returned, but no header is written.
            if (oauthUserCredential != null && sourceConnection.Headers != null)
            {
                // An existing "Authorization" header is replaced in place, keeping its position.
                // Otherwise one is appended. The value is the token type, a space, then the access
                // token, for example "Bearer abc123".
                var existingIndex = sourceConnection.Headers.FindIndex(i => i.Key == "Authorization");
                if (existingIndex == -1)
                {
                    sourceConnection.Headers.Add(new System.Collections.Generic.KeyValuePair<string, string>("Authorization", $"{oauthUserCredential.TokenType} {oauthUserCredential.AccessToken}"));
                }
                else
                {
                    sourceConnection.Headers[existingIndex] = new System.Collections.Generic.KeyValuePair<string, string>("Authorization", $"{oauthUserCredential.TokenType} {oauthUserCredential.AccessToken}");
                }
            }

            return oauthUserCredential;
        }

        /// <summary>
        /// Creates the tables in remote server with old flow.
        /// </summary>
        /// <param name="jsonData">The JSON data.</param>
        /// <param name="clientId">The client id.</param>
        /// <param name="ignoreSchemaFetch">if set to <c>true</c> [ignore schema fetch].</param>
        /// <param name="isTemplate">if set to <c>true</c> [is template].</param>
        /// <returns>
        /// It Return ApiResponse about result information
        /// </returns>
        /// <exception cref="System.Exception">
        /// Intermediate DB connection information is empty
        /// </exception>
        public ApiResponse CreateTablesInRemoteServer(Dictionary<string, object> jsonData, string clientId, bool ignoreSchemaFetch = false, bool isTemplate = false)
        {
            try
            {
                // An already-loaded dashboard is reused. Template calls never load one here.
                if (this.DashboardObject == null && !isTemplate)
                {
                    this.LoadDashboard(clientId);
                }

                var coreConfigurationHelper = new CoreConfigurationHelper(this.DashboardObject);
                var connectionBase = coreConfigurationHelper.GetConnectionPlugin(GetConnectionId("clientmodeConnections"));
                // A connection that does not build as client mode ends in the Status false
                // response at the bottom of the method.
                if (connectionBase.BuildNewConnection(this.DashboardObject) is Core.Connection.ClientModeConnectionBase clientModeConnection)
                {
                    ApiResponse response = new ApiResponse();
                    // The app setting picks the intermediate engine. The comparison below is
                    // case-insensitive, and any value other than "postgresql" takes the SQL Server
                    // path.
                    var intermediateDbType = System.Configuration.ConfigurationManager.AppSettings["IntermediateDatabaseType"];
                    // Without both "schemas" and "datasource" keys, nothing is moved and an empty
                    // response is returned.
                    if (jsonData != null && jsonData.ContainsKey("schemas") && jsonData.ContainsKey("datasource"))
                    {
                        ApiResponse intermediateConnection = new ApiResponse();
                        string intermediateDbConnectionString = string.Empty;
                        // The PostgreSQL path uses a portable database connection string, which is
                        // put into jsonData as plain text with an "intermediateDbTotalRows" value
                        // of 0.
                        if (intermediateDbType.ToLower().Equals("postgresql"))
                        {
                            intermediateDbConnectionString = GetConnectionStringOfPortablePostgreSQLDatabase(null);
                            // Dictionary.Add throws if jsonData already holds this key. The catch
                            // block turns that into a failed response.
                            jsonData.Add("intermediateDb", intermediateDbConnectionString);
                            jsonData.Add("intermediateDbTotalRows", 0);
                            intermediateConnection.Data = intermediateDbConnectionString;
                        }
                        else
                        {
                            intermediateConnection = this.GetIntermediateDBConnectionData();
                            // All three checks must pass. A false Status, a false ApiStatus or
                            // missing Data all mean no usable settings.
                            if (!intermediateConnection.Status || !intermediateConnection.ApiStatus || intermediateConnection.Data == null)
                            {
                                throw new Exception("Intermediate DB connection information is empty");
                            }

                            // The stored, encrypted string is what goes into jsonData. The next
                            // line decrypts it for local use, such as the OAuth lookup and
                            // building the data extension.
                            jsonData.Add("intermediateDb", (intermediateConnection.Data as Web.Data.Handler.DashboardServerHelpers.Model.ApiIntermediateDBSettings).ConnectionString);
                            intermediateDbConnectionString = new TokenCryptography().Decrypt((intermediateConnection.Data as Web.Data.Handler.DashboardServerHelpers.Model.ApiIntermediateDBSettings).ConnectionString, EncryptionKeyLength.HashSize256);
                        }

                        var dataupdateHelper = new DataUpdateHelper(clientId);
                        // The datasource entry may already be a typed object or may be JSON text.
                        // In the latter case it is deserialized through ToString.
                        var sourceConnection = jsonData["datasource"].GetType() == typeof(Web.Serialization.Model.DataSources.DataSource) ? (Web.Serialization.Model.DataSources.DataSource)jsonData["datasource"] : Newtonsoft.Json.JsonConvert.DeserializeObject<Web.Serialization.Model.DataSources.DataSource>(jsonData["datasource"].ToString());
                        // The clone is taken before any OAuth header is added. This clone, not
                        // sourceConnection, later receives the table schema and is saved to the
                        // source connections file.
                        var source = (Web.Serialization.Model.DataSources.DataSource)sourceConnection.Clone();
                        DBServiceResponse dbServiceResponse;

                        if (sourceConnection.OAuthConnection != null)
                        {
                            // This uses the same header logic as FillOAuthDetails, but passes the
                            // connection string already decrypted above instead of fetching it
                            // again.
                            var oauthCredential = this.GetOAuthUserDataForProvider(sourceConnection.OAuthConnection.Provider.ToString(), this.UserData?.UserId ?? "-1", sourceConnection.OAuthConnection.Service, sourceConnection.OAuthConnection.ServiceId, intermediateDbConnectionString);
                            if (oauthCredential != null && sourceConnection.Headers != null)
                            {
                                var existingIndex = sourceConnection.Headers.FindIndex(i => i.Key == "Authorization");
                                if (existingIndex == -1)
                                {
                                    sourceConnection.Headers.Add(new System.Collections.Generic.KeyValuePair<string, string>("Authorization", $"{oauthCredential.TokenType} {oauthCredential.AccessToken}"));
                                }
                                else
                                {
                                    sourceConnection.Headers[existingIndex] = new System.Collections.Generic.KeyValuePair<string, string>("Authorization", $"{oauthCredential.TokenType} {oauthCredential.AccessToken}");
                                }
                            }

                            // The datasource is written back as JSON text so the injected
                            // Authorization header reaches the data move call.
                            jsonData["datasource"] = Newtonsoft.Json.JsonConvert.SerializeObject(sourceConnection);
                            jsonData.Add("oAuthInfo", oauthCredential);
                        }

                        // The data move receives jsonData with the intermediate connection
                        // entries, the datasource and any OAuth info added above.
                        dbServiceResponse = clientModeConnection.MoveDataToIntermediateDB(ignoreSchemaFetch, clientId, jsonData, intermediateDbConnectionString);
                        if (dbServiceResponse.Status)
                        {
                            // serialize source table schema
                            var schemaToken = jsonData["schemas"];
                            if (schemaToken != null)
                            {
                                // The "schemas" value is read as a list of selected table schemas
                                // and converted to TableSchemaInfo entries before being stored on
                                // the clone.
                                var selectedTableSchemaList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Dashboard.Web.Data.Handler.SelectedTableSchema>>(schemaToken.ToString());
                                List<TableSchemaInfo> tableSchema = new DataServiceHelper(clientId).PortTableSchema(selectedTableSchemaList);
                                source.SelectedTableSchema = tableSchema;
                            }

                            // The source definition is saved before the dashboard is reloaded,
                            // keyed by the data source Id.
                            this.SaveSourceConnection(source, clientId);

                            ConnectionBase connectionBase1 = null;
                            if (!isTemplate)
                            {
                                // For non-template calls, the dashboard is reloaded before the new
                                // connection is added to it.
                                this.LoadDashboard(clientId);

                                if (intermediateDbType.ToLower().Equals("postgresql"))
                                {
                                    // The connection plugin matches the intermediate engine, so
                                    // the dashboard queries the copied data rather than the
                                    // original source.
                                    connectionBase1 = coreConfigurationHelper.GetConnectionPlugin(GetConnectionId("PostgreSQL")).BuildNewConnection(this.DashboardObject);
                                }
                                else
                                {
                                    connectionBase1 = coreConfigurationHelper.GetConnectionPlugin(GetConnectionId("SQL")).BuildNewConnection(this.DashboardObject);
                                }

                                // The new connection takes the source's Name and Id, so lookups by
                                // the data source Id, like the one in
                                // BuildStoredProcedureforCodeview, find it.
                                connectionBase1.Name = source.Name;
                                connectionBase1.Id = source.Id;
                                this.DashboardObject.Connections.Add(connectionBase1);
                            }
                            else if (jsonData.ContainsKey("connectionid"))
                            {
                                // Template calls reuse an existing connection named by
                                // "connectionid". If that key is absent, no extension is attached.
                                string connId = jsonData["connectionid"].ToString();
                                connectionBase1 = this.DashboardObject.Connections.FirstOrDefault(i => i.Id == connId);
                            }

                            // Create extension based on db and call port connection
                            if (connectionBase1 != null)
                            {
                                IDataExtension dataExtension;
                                if (intermediateDbType.ToLower().Equals("postgresql"))
                                {
                                    // Host, port, database and credentials are parsed from the
                                    // decrypted intermediate connection string. The source's
                                    // CommandTimeout is carried over.
                                    var builder = new Npgsql.NpgsqlConnectionStringBuilder(intermediateDbConnectionString);
                                    dataExtension = new PostgreSqlExtension() { ConnectionString = intermediateDbConnectionString, Username = builder.Username, Password = builder.Password, Port = builder.Port.ToString(), Database = builder.Database, ServerName = builder.Host, CommandTimeout = source.CommandTimeout };
                                }
                                else
                                {
                                    // The SQL Server extension takes its user, password and
                                    // integrated-security flag from the decrypted string and does
                                    // not set a server or database name separately.
                                    var builder = new SqlConnectionStringBuilder(intermediateDbConnectionString);
                                    dataExtension = new SQLExtension() { ConnectionString = intermediateDbConnectionString, Username = builder.UserID, Password = builder.Password, IntegratedSecurity = builder.IntegratedSecurity, CommandTimeout = source.CommandTimeout };
                                }

                                // The extension is attached first, and then the connection is
                                // updated in the dashboard's collection so the change is recorded.
                                connectionBase1.PortConnection(dataExtension);
                                this.DashboardObject.Connections.Update(connectionBase1);
                            }

                            // A missing "mode" key gives null, which skips the server-mode step.
                            var mode = jsonData.ContainsKey("mode") ? jsonData["mode"].ToString() : null;

                            // For Server Mode
                            if (mode != null && mode == "connection")
                            {
                                // Server mode receives sourceConnection, which includes any
                                // injected Authorization header, rather than the saved clone.
                                this.AddDataSourceForServerMode(clientId, sourceConnection);
                            }

                            // The report is auto-saved only after a successful move, once the
                            // connection changes above are in place.
                            this.AutoSaveReport(clientId);
                            return new ApiResponse() { Status = dbServiceResponse.Status, ApiStatus = dbServiceResponse.Status, Data = dbServiceResponse.Data, Message = dbServiceResponse.Message };
                        }
                        else
                        {
                            // On a failed move, the service message is copied into both Message
                            // and StatusMessage, and Status keeps its default.
                            response.Message = response.StatusMessage = dbServiceResponse.Message;
                            return response;
                        }
                    }

                    return response;
                }

                return new ApiResponse() { Status = false, Message = "This is not client mode connection" };
            }
            catch (Exception ex)
            {
                // The full exception text, including the stack trace, is logged and returned by
                // default.
                var exceptionMessage = ex.ToString();
                if (ex is WebException && (ex as WebException).Response != null)
                {
                    // For a WebException that carries an HTTP response, the response body replaces
                    // the exception text, so the caller sees the server's error payload.
                    exceptionMessage = new StreamReader((ex as WebException).Response?.GetResponseStream()).ReadToEnd();
                }

                BaseLogHandler.LogError(exceptionMessage, true, ex, MethodBase.GetCurrentMethod());
                return new ApiResponse() { Status = false, Message = exceptionMessage };
            }
        }

        /// <summary>
        /// Gets the allocated row count from the intermediate database.
        /// </summary>
        /// <returns>It Return ApiResponse about result information</returns>
        public ApiResponse GetTotalRowsCount()
        {
            ApiResponse response = new ApiResponse();
            try
            {
                // The allocated count is requested through a ServerRequestHandler created with the
                // current token.
                response = new ServerRequestHandler(this._token).GetAllocatedRowCountFromIntermediateDb();
            }
            catch (Exception exception)
            {
                BaseLogHandler.LogError(exception.Message, true, exception, MethodBase.GetCurrentMethod());
                // On failure, only the message is set on the empty response created above. Other
                // fields keep their defaults.
                response.Message = exception.Message;
            }

            return response;
        }

        /// <summary>
        /// Get used row count from intermediate database.
        /// </summary>
        /// <returns>It Return ApiResponse about result information</returns>
        /// <exception cref="System.Exception">Intermediate DB connection information is empty</exception>
        public ApiResponse GetUsedRowsCount()
        {
            ApiResponse response = new ApiResponse();
            try
            {
                // The used count is read directly from the intermediate database, so an empty
                // connection string is turned into a thrown error and reported through Message.
                var intermediateDbConnectionString = this.GetConnectionStringForIntermediateDB();
                if (string.IsNullOrEmpty(intermediateDbConnectionString))
                {
                    throw new Exception("Intermediate DB connection information is empty");
                }

                response = this.GetUsedRowCount(intermediateDbConnectionString);
            }
            catch (Exception exception)
            {
                BaseLogHandler.LogError(exception.Message, true, exception, MethodBase.GetCurrentMethod());
                response.Message = exception.Message;
            }

            return response;
        }

        /// <summary>
        /// Save source connection in json for data connection.
        /// </summary>
        /// <param name="ds">Data source json.</param>
        /// <param name="clientId">Client Id.</param>
        private void SaveSourceConnection(Web.Serialization.Model.DataSources.DataSource ds, string clientId)
        {
            // Source definitions are kept in "sourcewebconnections.json" as a dictionary keyed by
            // data source Id, scoped by client id, user id and the configured storage settings.
            Dictionary<string, Dashboard.Base.Serialization.SourceConnection> sourceConnections = new Dictionary<string, Dashboard.Base.Serialization.SourceConnection>();
            // When the file does not exist yet, it is created with this one entry.
            if (!this.CheckifSourceWebconnectionsFileExist(clientId, this.UserData?.UserId, this.GetAzureBlobSettings(this._token)))
            {
                sourceConnections.Add(ds.Id, this.PortToSourceConnection(ds));
                FilePathHelper.WriteTextFile(Newtonsoft.Json.JsonConvert.SerializeObject(sourceConnections).ToString(), this.GetAzureBlobSettings(this._token), clientId, System.IO.Path.ChangeExtension("sourcewebconnections", "json"), this.UserData?.UserId);
            }
            else
            {
                // Otherwise the whole file is read and deserialized. The entry for ds.Id is
                // replaced if present or added if not, and the full dictionary is written back.
                sourceConnections = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, Dashboard.Base.Serialization.SourceConnection>>(FilePathHelper.ReadTextFile(System.IO.Path.ChangeExtension("sourcewebconnections", "json"), clientId, this.UserData?.UserId, this.GetAzureBlobSettings(this._token)));
                if (sourceConnections.ContainsKey(ds.Id))
                {
                    sourceConnections[ds.Id] = this.PortToSourceConnection(ds);
                }
                else
                {
                    sourceConnections.Add(ds.Id, this.PortToSourceConnection(ds));
                }

                FilePathHelper.WriteTextFile(Newtonsoft.Json.JsonConvert.SerializeObject(sourceConnections).ToString(), this.GetAzureBlobSettings(this._token), clientId, System.IO.Path.ChangeExtension("sourcewebconnections", "json"), this.UserData?.UserId);
            }
        }

        /// <summary>
        /// Loads the saved source connection.
        /// </summary>
        /// <param name="clientId">The client identifier.</param>
        /// <param name="ds">The ds.</param>
        /// <returns>
        /// source Connection output
        /// </returns>
        private Dashboard.Base.Serialization.SourceConnection LoadSavedSourceConnection(string clientId, Web.Serialization.Model.DataSources.DataSource ds)
        {
            // The dictionary stays empty when the file is missing, so the lookup below returns
            // null.
            Dictionary<string, Dashboard.Base.Serialization.SourceConnection> sourceConnections = new Dictionary<string, Dashboard.Base.Serialization.SourceConnection>();
            if (this.CheckifSourceWebconnectionsFileExist(clientId, this.UserData?.UserId, this.GetAzureBlobSettings(this._token)))
            {
                sourceConnections = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, Dashboard.Base.Serialization.SourceConnection>>(FilePathHelper.ReadTextFile(System.IO.Path.ChangeExtension("sourcewebconnections", "json"), clientId, this.UserData?.UserId, this.GetAzureBlobSettings(this._token)));
            }

            // A data source Id that is not stored also yields null, so callers must handle a null
            // result.
            if (!sourceConnections.ContainsKey(ds.Id))
            {
                return null;
            }

            return sourceConnections[ds.Id];
        }

        /// <summary>
        /// Determines whether [is supported SQL data type] [source connection specified].
        /// </summary>
        /// <param name="sourceConnection">Source Connection about Data type check.</param>
        /// <returns>
        /// <c>true</c> if [is supported SQL data type] [source connection specified]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsSupportedSqlDataType(Dashboard.Base.Serialization.SourceConnection sourceConnection)
        {
            // Four provider types count as supported: SQL, PostgreSQL, Web and File. Any other
            // ProviderType returns false.
            var sqlTypes = new ProviderType[] { ProviderType.SQL, ProviderType.PostgreSQL, ProviderType.Web, ProviderType.File };
            return sqlTypes.Contains(sourceConnection.ProviderType);
        }
        #endregion
    }
}

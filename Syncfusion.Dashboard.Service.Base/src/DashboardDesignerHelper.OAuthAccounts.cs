/*
 * Reads and changes a user's OAuth account records in an intermediate database, and builds the
 * shared-table schema tree for a dashboard data source. Every method follows the same path: find a
 * connection string, wrap it in a ConnectionStringBuilder, hand that to an
 * IntermediateDbDataMover, and read or rewrite the user's saved credentials as a single JSON list.
 * Deleting and renaming need an encrypted request that decrypts to a JSON object; they act only
 * when that object's validation and decryption keys equal the machineKey section of the web
 * configuration. GetOAuthDetailsForProvider calls GetOAuthAccounts and then filters the accounts
 * by provider. Most failures are logged and reported through the Message of the returned
 * ApiResponse.
 */
using Newtonsoft.Json;
using Npgsql;
using Syncfusion.Dashboard.CoreHelpers;
using Syncfusion.Dashboard.Web.Data.Handler;
using Syncfusion.Dashboard.Web.Data.Handler.ConnectionParameters;
using Syncfusion.Dashboard.Web.Data.Handler.Model;
using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model;
using Syncfusion.Dashboard.Web.OAuth;
using Syncfusion.Dashboard.Web.OAuth.Model;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Dynamic;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Configuration;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Syncfusion.Dashboard.Core;
using Syncfusion.Server.Base.Encryption;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Core.Connection;

namespace Syncfusion.Dashboard.Service.Base
{
    /// <summary>
    /// It contains methods to handle all the requests sent to the web service.
    /// </summary>
    public partial class DashboardDesignerHelper
    {
        /// <summary>
        /// Builds the tree-view schema of extract-mode tables that belong to other shared data
        /// sources, for the data source given in jsonData["datasource"]. ignoreInfoLoad skips
        /// reloading the dashboard. When schemas is non-empty it replaces a live schema fetch.
        /// tables holds the caller's existing tables and is checked against what was found. Status
        /// codes: 4005 means no connection, 4004 means no extract tables, 4006 means some given
        /// tables are missing.
        /// </summary>
        public ApiResponse GetSharedTableSchema(Dictionary<string, object> jsonData, bool ignoreInfoLoad = false, List<DataSourceTable> tables = null, List<SchemaCategory> schemas = null)
        {
            ApiResponse reponse = new ApiResponse();
            try
            {
                // Status is set to true before any checks, so only the catch block clears it. An
                // unknown data source id leaves Status true with no Data and no StatusCode.
                reponse.Status = true;
                if (jsonData == null || !jsonData.ContainsKey("datasource"))
                {
                    throw new Exception("Required parameters are missing in the request.");
                }

                // Only the Id of the deserialized data source is used later.
                var dataSource = JsonConvert.DeserializeObject<Syncfusion.Dashboard.Web.Serialization.Model.DataSources.DataSource>(jsonData["datasource"].ToString());

                if (!ignoreInfoLoad)
                {
                    // DashboardObject is read on the next line, so when ignoreInfoLoad is true the
                    // caller is expected to have loaded it already.
                    LoadDashboard(ClientId);
                }
                var requiredDs = DashboardObject.DataSources.Get(dataSource.Id);

                if (requiredDs != null)
                {
                    var sharedSourceList = GetSharedDatasources();

                    // The explicit comparison with true treats any ApiStatus value other than true
                    // as failure.
                    if (sharedSourceList.Status && sharedSourceList.ApiStatus == true)
                    {
                        var intDbResponse = GetIntermediateDBConnectionData();

                        if (!intDbResponse.Status || intDbResponse.ApiStatus != true || intDbResponse.Data == null)
                        {
                            string message = "Intermediate DB connection information is empty";

                            throw new Exception(message);
                        }

                        // The intermediate DB settings store the connection string encrypted, so
                        // it is decrypted before use.
                        string connectionString = new TokenCryptography().Decrypt((intDbResponse.Data as ApiIntermediateDBSettings).ConnectionString, EncryptionKeyLength.HashSize256);
                        // The connection is looked up with the data source's Id, so a data source
                        // and its connection share that Id.
                        var connection = DashboardObject.Connections.Get(requiredDs.Id);

                        if (connection == null)
                        {
                            reponse.StatusCode = "4005";
                        }
                        else
                        {
                            // This method always treats the intermediate database as SQL Server
                            // and does not read the IntermediateDatabaseType setting that the
                            // OAuth methods below check.
                            var connectionStringBuilder = new ConnectionStringBuilder();
                            connectionStringBuilder.TargetConnectionType = ConnectionType.SqlServer;
                            connectionStringBuilder.ConnectionParametersInfo = new ConnectionParametersInfo()
                            {
                                SqlConnectionParameters = new SqlConnectionParameters()
                                {
                                    ConnectionStringBuilder = new SqlConnectionStringBuilder(connectionString)
                                }
                            };

                            // The using block disposes the data mover once the schema has been
                            // built.
                            using (var idme = new IntermediateDbDataMover(connectionStringBuilder))
                            {

                                // Takes the ids of all shared data sources except the one whose
                                // name matches the requested source. Example: shared sources A, B
                                // and C with the requested source named B gives the lookup ids of
                                // A and C.
                                var lookupTables = (from tbs in (sharedSourceList.Data as List<SharedDatasource>).Where(j => j.Name != requiredDs?.Name) select tbs.Id).ToList();
                                var tableModels = idme.GetExtractModeTables(lookupTables);

                                if (tableModels.Count > 0)
                                {
                                    // Supplied schemas win when non-empty. Otherwise the
                                    // connection's asynchronous schema fetch is awaited
                                    // synchronously through .Result.
                                    var schemaList = schemas == null || schemas.Count == 0 ? connection?.GetSchemaAsync()?.Result?.Categories : schemas;
                                    // Keeps only the schema tables that match an extract-mode
                                    // table on schema name and on table Id compared with
                                    // TableName.
                                    var schemaTables = (from i in schemaList?.SelectMany(i => i.Tables) where tableModels.Any(k => k.SchemaName == i.Schema && k.TableName == i.Id) select i).ToList();

                                    var helper = new CoreConfigurationHelper(DashboardObject);

                                    reponse.ApiStatus = true;
                                    reponse.Data = helper.GetTreeViewSchemaForSharedTables(schemaTables, sharedSourceList.Data as List<SharedDatasource>, tableModels);

                                    // Intersect yields distinct ids, so this compares the number
                                    // of distinct source ids that still exist against the number
                                    // of tables. Example: tables with SourceIds s1 and s2, and
                                    // models carrying only s1, give a count of 1 against 2, so
                                    // 4006. When tables is null both sides are null, they compare
                                    // equal, and no code is set.
                                    if (tables?.Select(i => i.SourceId)?.Intersect(tableModels?.Select(j => j.DataSourceId))?.Count() != tables?.Count)
                                        reponse.StatusCode = "4006";
                                }
                                else
                                {
                                    // Here tableModels is empty, so the intersection is empty. A
                                    // non-empty tables list with ignoreInfoLoad true gives 4006 (0
                                    // ≠ n). A null or empty tables list, or ignoreInfoLoad false,
                                    // gives 4004.
                                    reponse.StatusCode = (tables?.Select(i => i.SourceId)?.Intersect(tableModels?.Select(j => j.TableName))?.Count() != tables?.Count) && ignoreInfoLoad ? "4006" : "4004";
                                }
                                
                            }
                        }

                    }
                    else
                    {
                        // Passes on the failure code and message from the shared data source
                        // request.
                        reponse.StatusCode = sharedSourceList.StatusCode;
                        reponse.Message = sharedSourceList.Message;
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception is logged, while the caller receives only its message.
                BaseLogHandler.LogError(ex.ToString(), true, ex, MethodBase.GetCurrentMethod());
                reponse.Status = false;
                reponse.Message = ex.Message;
            }
            return reponse;
        }

        /// <summary>
        /// Delete an Account by account Id.
        /// </summary>
        /// <param name="request">The request object with account list to delete.</param>
        /// <returns>API response of the result.</returns>
        public ApiResponse DeleteOAuthAccount(ItemRequest request)
        {
            // ApiStatus is true on every response this method builds. Status is set to true only
            // after the user's saved accounts were read.
            ApiResponse response = new ApiResponse() { ApiStatus = true };
            // The configured machine keys are compared below with the keys carried inside the
            // encrypted request, and they serve as the authorization check.
            MachineKeySection section = (System.Web.Configuration.MachineKeySection)ConfigurationManager.GetSection("system.web/machineKey");
            try
            {
                // These early returns carry only a message and leave Status unchanged.
                if (request == null || string.IsNullOrEmpty(request.EncryptedString))
                {
                    response.Message = "Requst data is incomplete / Authotization information is empty";
                    return response;
                }

                if (request.AccountIds == null || request.AccountIds.Count == 0)
                {
                    response.Message = "No Accounts to delete.";
                    return response;
                }

                // The decrypted text is a JSON object of string pairs. Any of validationKey,
                // decryptionKey, connectionString or userId that is absent becomes an empty
                // string.
                var decrptedString = new TokenCryptography().Decrypt(request.EncryptedString, EncryptionKeyLength.HashSize256);

                var authParamsList = JsonConvert.DeserializeObject<Dictionary<string, string>>(decrptedString);

                var validationKey = authParamsList.ContainsKey("validationKey") ? authParamsList["validationKey"] : "";
                var decryptionKey = authParamsList.ContainsKey("decryptionKey") ? authParamsList["decryptionKey"] : "";
                var connectionString = authParamsList.ContainsKey("connectionString") ? authParamsList["connectionString"] : "";
                var userId = authParamsList.ContainsKey("userId") ? authParamsList["userId"] : "";

                if (string.IsNullOrEmpty(connectionString))
                {
                    return new ApiResponse()
                    {
                        Status = false,
                        ApiStatus = true,
                        Message = "Connection string is empty",
                        Data = null
                    };
                }

                // Both keys must equal the configured values exactly, using ordinal string
                // comparison.
                if (section.ValidationKey == validationKey && section.DecryptionKey == decryptionKey)
                {
                    IntermediateDbDataMover idbDataMover;
                    // The connection string from the request is always treated as SQL Server here,
                    // whatever IntermediateDatabaseType says.
                    idbDataMover = new IntermediateDbDataMover(new ConnectionStringBuilder()
                    {
                        TargetConnectionType = ConnectionType.SqlServer,
                        ConnectionParametersInfo = new ConnectionParametersInfo
                        {
                            SqlConnectionParameters = new SqlConnectionParameters
                            {
                                ConnectionStringBuilder = new SqlConnectionStringBuilder(connectionString)
                            }
                        }
                    });

                    // The result of GetOAuthDetails is cast to ApiResponse, and its Data holds the
                    // saved accounts as JSON text. If the cast gives null, the branch for missing
                    // authentication information runs.
                    var responseData = (idbDataMover.GetOAuthDetails(userId) as ApiResponse)?.Data;

                    if (responseData != null)
                    {
                        List<OAuthUserCredential> savedAccounts = JsonConvert.DeserializeObject<List<OAuthUserCredential>>(responseData.ToString());

                        var accounts = new List<string>();

                        // Each requested id that is found has its token revoked with its provider
                        // and is removed from the list. Ids that are not found are collected in
                        // accounts so they can be reported.
                        foreach (var accountId in request.AccountIds)
                        {

                            var account = savedAccounts?.FirstOrDefault(i => i.Id == accountId);

                            if (account != null)
                            {
                                var provider = account.Provider;
                                var helper = new OAuth2Helper(new OAuth2RequestParams() { Provider = provider});
                                var result = helper.RevokeToken(account);
                                // A failed revoke is only logged, and the account is still removed
                                // from the saved list.
                                if (!result.Status)
                                {
                                    BaseLogHandler.LogError(result.Data.ToString(), true, new Exception(result.Data.ToString()), System.Reflection.MethodBase.GetCurrentMethod());

                                }

                                savedAccounts.Remove(account);

                            }
                            else
                            {
                                accounts.Add(accountId);
                            }
                        }

                        // accounts holds only the ids that were not found, so differing counts
                        // mean at least one removal and the list is saved back. Example:
                        // requesting [a, a] removes a the first time; the second a is not found
                        // and is collected, so the counts are 1 against 2, the list is saved, and
                        // a is reported.
                        if (accounts.Count != request.AccountIds.Count)
                        {
                            idbDataMover.UpdateOAuthDetails(userId, JsonConvert.SerializeObject(savedAccounts));

                            response.Message = "Successfully deleted";
                        }
                        // This replaces the success message and joins the missing ids with commas.
                        // Example: [b, c] gives "b,c".
                        if (accounts.Count != 0)
                        {
                            response.Message = $"Following data sources are not found. {accounts.Aggregate((i, j) => $"{i},{j}")}";
                        }
                        // Status is true even when none of the requested ids were found.
                        response.Status = true;
                    }
                    else
                    {
                        response.Message = "No Authenitcation information present for the user.";
                    }
                }
                else
                {
                    response.Message = "Machine Key or Decryption key is not Valid";
                }

            }
            catch (Exception ex)
            {
                // Status is left unchanged on an exception; only the message is returned.
                BaseLogHandler.LogError(ex.ToString(), true, ex, System.Reflection.MethodBase.GetCurrentMethod());
                response.Message = ex.Message;
            }

            return response;
        }

        /// <summary>
        /// Update the account name for an account id.
        /// </summary>
        /// <param name="accountId">The account id.</param>
        /// <param name="request">The request object with name for the account Id.</param>
        /// <returns>API response of the result.</returns>
        public ApiResponse UpdateOAuthAccountName(string accountId, ItemRequest request)
        {
            ApiResponse response = new ApiResponse() { ApiStatus = true };
            MachineKeySection section = (System.Web.Configuration.MachineKeySection)ConfigurationManager.GetSection("system.web/machineKey");
            try
            {
                if (request == null || string.IsNullOrEmpty(request.EncryptedString))
                {
                    response.Message = "Requst data is incomplete / Authotization information is empty";
                    return response;
                }

                if (string.IsNullOrEmpty(accountId))
                {
                    response.Message = "Account id is not valid or is empty";
                    return response;
                }

                // Names made only of whitespace are rejected as well as empty ones.
                if (string.IsNullOrWhiteSpace(request.Name))
                {
                    response.Message = "Name cannot be empty";
                    return response;
                }
                // When this setting is "postgresql" (compared after ToLower), the portable
                // PostgreSQL database is used and the request's connectionString is ignored. Any
                // other value uses the request's connection string as SQL Server.
                var intermediateDatabaseType = ConfigurationManager.AppSettings["IntermediateDatabaseType"];
                var decrptedString = new TokenCryptography().Decrypt(request.EncryptedString, EncryptionKeyLength.HashSize256);

                var authParamsList = JsonConvert.DeserializeObject<Dictionary<string, string>>(decrptedString);

                var validationKey = authParamsList.ContainsKey("validationKey") ? authParamsList["validationKey"] : "";
                var decryptionKey = authParamsList.ContainsKey("decryptionKey") ? authParamsList["decryptionKey"] : "";
                // The nested conditional picks the PostgreSQL string first and otherwise falls
                // back to the request value or an empty string.
                var connectionString = intermediateDatabaseType.ToLower().Equals("postgresql") ? GetConnectionStringOfPortablePostgreSQLDatabase() : authParamsList.ContainsKey("connectionString") ? authParamsList["connectionString"] : "";
                var userId = authParamsList.ContainsKey("userId") ? authParamsList["userId"] : "";

                if (string.IsNullOrEmpty(connectionString))
                {
                    return new ApiResponse()
                    {
                        Status = false,
                        ApiStatus = true,
                        Message = "Connection string is empty",
                        Data = null
                    };
                }

                if (section.ValidationKey == validationKey && section.DecryptionKey == decryptionKey)
                {
                    ConnectionStringBuilder connectionBuilder;
                    // The builder type follows the same setting, so each connection string is
                    // parsed by the builder of its own provider: Npgsql or SqlClient.
                    if (intermediateDatabaseType.ToLower().Equals("postgresql"))
                    {
                        connectionBuilder = new ConnectionStringBuilder()
                        {
                            TargetConnectionType = ConnectionType.PostgreSql,
                            ConnectionParametersInfo = new ConnectionParametersInfo
                            {
                                PostgreSqlConnectParameters = new PostgreSqlConnectParameters
                                {
                                    ConnectionStringBuilder = new NpgsqlConnectionStringBuilder(connectionString)
                                }
                            }
                        };
                    }
                    else
                    {
                        connectionBuilder = new ConnectionStringBuilder()
                        {
                            TargetConnectionType = ConnectionType.SqlServer,
                            ConnectionParametersInfo = new ConnectionParametersInfo
                            {
                                SqlConnectionParameters = new SqlConnectionParameters
                                {
                                    ConnectionStringBuilder = new SqlConnectionStringBuilder(connectionString)
                                }
                            }
                        };
                    }
                    IntermediateDbDataMover idbDataMover = new IntermediateDbDataMover(connectionBuilder);

                    // Reads the stored credential list in the same way as DeleteOAuthAccount.
                    var responseData = (idbDataMover.GetOAuthDetails(userId) as ApiResponse)?.Data;

                    if (responseData != null)
                    {
                        List<OAuthUserCredential> oAuthUserCredentials = JsonConvert.DeserializeObject<List<OAuthUserCredential>>(responseData.ToString());

                        // The first account with a matching Id is renamed. The whole list is then
                        // serialized again and replaces the stored list.
                        var account = oAuthUserCredentials.FirstOrDefault(i => i.Id == accountId);

                        if (account != null)
                        {
                            account.FullName = request.Name;
                            idbDataMover.UpdateOAuthDetails(userId, JsonConvert.SerializeObject(oAuthUserCredentials));

                            response.Message = "Successfully Updated";
                            response.Status = true;
                        }
                        else
                        {
                            response.Message = "Account not found";
                        }
                    }
                    else
                    {
                        response.Message = "No Authenitcation information present for the user.";
                    }
                }
                else
                {
                    response.Message = "Machine Key or Decryption key is not Valid";
                }

            }
            catch (Exception ex)
            {
                BaseLogHandler.LogError(ex.ToString(), true, ex, System.Reflection.MethodBase.GetCurrentMethod());
                response.Message = ex.Message;
            }

            return response;
        }

        /// <summary>
        /// Get the linked accounts of the given provider.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <returns>The API response with the linked accounts.</returns>
        public ApiResponse GetOAuthDetailsForProvider(string provider)
        {
            ApiResponse outputResponse = new ApiResponse() { ApiStatus = true };
            if (string.IsNullOrEmpty(provider))
            {
                outputResponse.Message = "Provider name is invalid or empty";
                return outputResponse;
            }

            // The parse ignores case. It sits outside the try block, so a name that is not an
            // OAuthProviderType member throws to the caller instead of being reported in the
            // response.
            OAuthProviderType providerType = (OAuthProviderType)Enum.Parse(typeof(OAuthProviderType), provider, true);
            try
            {
                var intermediateDatabaseType = ConfigurationManager.AppSettings["IntermediateDatabaseType"];
                var connectionString = string.Empty;
                // The connection string is resolved here only to pass it to UpdateOAuthDataIfAny;
                // the accounts themselves come from GetOAuthAccounts.
                if (intermediateDatabaseType.ToLower().Equals("postgresql"))
                {
                    connectionString = GetConnectionStringOfPortablePostgreSQLDatabase();
                }
                else
                {
                    var intDbResponse = GetIntermediateDBConnectionData();

                    if (intDbResponse == null || !intDbResponse.Status || intDbResponse.Data == null)
                    {
                        outputResponse.Message = "Intermediate DB information is empty";
                        return outputResponse;
                    }

                    connectionString = new TokenCryptography().Decrypt((intDbResponse.Data as ApiIntermediateDBSettings).ConnectionString, EncryptionKeyLength.HashSize256);
                }

                // GetOAuthAccounts puts the ApiResponse returned by GetOAuthDetails into its Data,
                // which is why the next line unwraps it twice.
                var response = GetOAuthAccounts();

                if (response.Status && response.Data != null && !string.IsNullOrEmpty(response.Data.ToString()))
                {
                    // The inner Data is the JSON text of all the user's saved accounts.
                    List<OAuthUserCredential> savedAccounts = JsonConvert.DeserializeObject<List<OAuthUserCredential>>(((response.Data as ApiResponse).Data as object).ToString());

                    // UpdateOAuthDataIfAny receives the full list before it is filtered by
                    // provider.
                    UpdateOAuthDataIfAny(savedAccounts, UserData?.UserId, connectionString);

                    // Keeps only the accounts of the requested provider.
                    savedAccounts = savedAccounts.Where(i => i.Provider == providerType).ToList();

                    List<LinkedAccountResponse> linkedAccounts = new List<LinkedAccountResponse>();

                    // Copies each credential into a response shape: FullName becomes Name,
                    // InstanceUrl becomes BaseUrl, and the provider is turned into its name.
                    savedAccounts.ForEach(item =>
                    {
                        linkedAccounts.Add(new LinkedAccountResponse
                        {

                            AuthorizedOn = item.AuthorizedOn,
                            CreatedOn = item.CreatedOn,
                            Id = item.Id,
                            Name = item.FullName,
                            Provider = item.Provider.ToString(),
                            Services = item.Services,
                            BaseUrl = item.InstanceUrl

                        });
                    });

                    outputResponse.Data = linkedAccounts;
                }
                // Status is true even when no accounts were read, and in that case Data stays
                // unset.
                outputResponse.Status = true;
            }
            catch (Exception ex)
            {
                BaseLogHandler.LogError(ex.ToString(), true, ex, System.Reflection.MethodBase.GetCurrentMethod());
                outputResponse.Message = ex.Message;
            }

            return outputResponse;
        }

        /// <summary>
        /// Get the linked accounts and it providers.
        /// </summary>
        /// <returns>The API response for the request.</returns>
        public ApiResponse GetOAuthAccounts()
        {
            // Data is set to the raw result of GetOAuthDetails without parsing it, and callers
            // such as GetOAuthDetailsForProvider unwrap it.
            ApiResponse response = new ApiResponse() { ApiStatus = true };
            try
            {
                // The PostgreSQL branch needs no intermediate DB settings, because its connection
                // string comes from GetConnectionStringOfPortablePostgreSQLDatabase.
                if (ConfigurationManager.AppSettings["IntermediateDatabaseType"].ToLower().Equals("postgresql"))
                {
                    string connectionString = GetConnectionStringOfPortablePostgreSQLDatabase();

                    IntermediateDbDataMover idbDataMover;
                    idbDataMover = new IntermediateDbDataMover(new ConnectionStringBuilder()
                    {
                        TargetConnectionType = ConnectionType.PostgreSql,
                        ConnectionParametersInfo = new ConnectionParametersInfo
                        {
                            PostgreSqlConnectParameters = new PostgreSqlConnectParameters
                            {
                                ConnectionStringBuilder = new NpgsqlConnectionStringBuilder(connectionString)
                            }
                        }
                    });

                    // If there is no UserData, a null user id is passed to GetOAuthDetails.
                    response.Data = idbDataMover.GetOAuthDetails(UserData?.UserId);
                    response.Status = true;
                }
                else
                {
                    var intDbResponse = GetIntermediateDBConnectionData();

                    // Missing intermediate DB settings leave Status unchanged and set only a
                    // message.
                    if (intDbResponse == null || !intDbResponse.Status || intDbResponse.Data == null)
                    {
                        response.Message = "Intermediate DB information is empty";
                    }
                    else
                    {

                        // As in the other methods, the stored SQL Server connection string is
                        // encrypted and must be decrypted before it is used.
                        string connectionString = new TokenCryptography().Decrypt((intDbResponse.Data as ApiIntermediateDBSettings).ConnectionString, EncryptionKeyLength.HashSize256);

                        IntermediateDbDataMover idbDataMover;
                        idbDataMover = new IntermediateDbDataMover(new ConnectionStringBuilder()
                        {
                            TargetConnectionType = ConnectionType.SqlServer,
                            ConnectionParametersInfo = new ConnectionParametersInfo
                            {
                                SqlConnectionParameters = new SqlConnectionParameters
                                {
                                    ConnectionStringBuilder = new SqlConnectionStringBuilder(connectionString)
                                }
                            }
                        });

                        response.Data = idbDataMover.GetOAuthDetails(UserData?.UserId);
                        response.Status = true;
                    }
                }

            }
            catch (Exception ex)
            {
                BaseLogHandler.LogError(ex.ToString(), true, ex, MethodBase.GetCurrentMethod());
                response.Message = ex.Message;
            }
            return response;
        }
    }
}

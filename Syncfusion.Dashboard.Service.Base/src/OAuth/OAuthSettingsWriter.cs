/*
 * Keeps each user's OAuth credentials as a single JSON array in an intermediate database, reached
 * through IntermediateDbDataMover. GetOAuthUserCredentials reads and deserializes that array.
 * SaveOAuthCredentials calls it first, merges the new credential by Id, and then either inserts or
 * updates the user's stored array. Both methods take the database type from the
 * IntermediateDatabaseType app setting, whatever the dbType argument holds.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using Syncfusion.Dashboard.Web.OAuth.Model;
using Newtonsoft.Json;
using Syncfusion.Dashboard.Web.Data.Handler;
using Syncfusion.Dashboard.Web.Data.Handler.Model;
using Syncfusion.Dashboard.Web.Data.Handler.ConnectionParameters;
using Syncfusion.Dashboard.Service.Base.Implementation;
using Npgsql;
using System.Configuration;

namespace Syncfusion.Dashboard.Service.Base.OAuth
{
    public class OAuthSettingsWriter
    {
        public List<OAuthUserCredential> GetOAuthUserCredentials(string userId, string connectionString, string dbType = "sql")
        {
            // The argument, including its "sql" default, is overwritten, so the app setting alone
            // decides the database type.
            dbType = ConfigurationManager.AppSettings["IntermediateDatabaseType"];
            var intermediateData = new IntermediateDbDataMover(DashboardDesignerHelper.GetConnectionStringBuilderForIntermediateDb(connectionString, dbType)).GetOAuthDetails(userId);
            // The mover's result is cast to ApiResponse and its Data to string. A result of
            // another type throws InvalidCastException instead of yielding null.
            var data = intermediateData != null ? (string)(intermediateData as Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model.ApiResponse).Data : null;
            // With no stored text, callers receive null, not an empty list.
            if (string.IsNullOrWhiteSpace(data))
            {
                return null;
            }
            var result = JsonConvert.DeserializeObject<List<OAuthUserCredential>>(data);
            return result;
        }

        public void SaveOAuthCredentials(OAuthUserCredential authUserCredential, string userId, string connectionString, string dbType)
        {
            // The previous list is read first so that a new credential is added to it rather
            // than replacing it; a credential with the same Id is replaced in its place.
            var previousUserCredentials = GetOAuthUserCredentials(userId, connectionString, dbType);
            // Written to the database type the list was read from (the IntermediateDatabaseType app setting).
            dbType = ConfigurationManager.AppSettings["IntermediateDatabaseType"];
            var builder = new ConnectionStringBuilder();
            // The comparison is case-insensitive, so "PostgreSQL" picks the Npgsql branch. ToLower
            // is called on the setting, so the setting must be present. Other values leave the
            // builder without connection parameters.
            switch (dbType.ToLower())
            {
                case "sql":
                    builder.ConnectionParametersInfo = new ConnectionParametersInfo { 
                        SqlConnectionParameters = new SqlConnectionParameters
                        {
                            ConnectionStringBuilder = new SqlConnectionStringBuilder(connectionString)
                            }
                        };
                    builder.TargetConnectionType = ConnectionType.SqlServer;                        
                    break;
                case "postgresql":
                    builder.ConnectionParametersInfo = new ConnectionParametersInfo { 
                        PostgreSqlConnectParameters = new PostgreSqlConnectParameters
                        {
                            ConnectionStringBuilder = new NpgsqlConnectionStringBuilder(connectionString)
                            }
                        };                        
                    builder.TargetConnectionType = ConnectionType.PostgreSql;
                    break;
            }
            var intermediateDbDataMover = new IntermediateDbDataMover(builder);
            // With no stored list, a new row is added; otherwise the existing row is updated.
            if (previousUserCredentials == null || previousUserCredentials.Count == 0)
            {
                // Even a single credential is stored as a one-element array, so
                // GetOAuthUserCredentials can always deserialize into a list.
                intermediateDbDataMover.AddOAuthDetails(userId, JsonConvert.SerializeObject(new List<OAuthUserCredential> { authUserCredential }, Newtonsoft.Json.Formatting.None));
            }
            else
            {
                // For example, with stored [A, B], saving B' with B's Id replaces index 1 and
                // keeps the order; saving a new C appends it and gives [A, B, C].
                var index = previousUserCredentials.FindIndex(i => i.Id == authUserCredential.Id);
                if (index < 0)
                {
                    previousUserCredentials.Add(authUserCredential);
                }
                else
                {
                    previousUserCredentials[index] = authUserCredential;
                }

                // The whole merged list is rewritten as compact JSON, replacing the stored array.
                intermediateDbDataMover.UpdateOAuthDetails(userId, JsonConvert.SerializeObject(previousUserCredentials, Newtonsoft.Json.Formatting.None));
            }
        }
    }
}

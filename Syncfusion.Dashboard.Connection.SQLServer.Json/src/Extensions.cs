/*
 * Converts SQL Server connection models to their JSON form and back, copying each connection
 * setting field by field. ToJson also carries the id, name, plugin id and an optional validation
 * rule. The reverse path builds the model with the dashboard container, id, name and password,
 * then sets the rest. Both directions return null for null input.
 */
using Syncfusion.Dashboard.Connection.SQLServer.Model;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.JsonRepository;

namespace Syncfusion.Dashboard.Connection.SQLServer.Json
{
    internal static class Extensions
    {
        public static JsonSQLConnection ToJson(this SQLServerConnection model)
        {
            if (model != null)
            {
                var json = new JsonSQLConnection()
                {
                    DataSource = model.DataSource,
                    InitialCatalog = model.InitialCatalog,
                    IntegratedSecurity = model.IntegratedSecurity,
                    Password = model.Password,
                    UserName = model.UserName,
                    CommandTimeout = model.CommandTimeout
                };

                json.Id = model.Id;
                json.Name = model.Name;

                json.PluginUID = model.PluginUID;
                // The null-conditional keeps a missing validation rule as null instead of
                // throwing.
                json.ValidationRule = model.ValidationRule?.ToJson();

                return json;
            }
            return null;
        }

        public static SQLServerConnection ToModelSQLServerConnection(this JsonSQLConnection json, DashboardContainer dashboard)
        {
            if (json != null)
            {
                // The password goes through the constructor, not the initializer, so it is
                // available as soon as the model is created.
                var model = new SQLServerConnection(dashboard, json.Id, json.Name, json.Password)
                {
                    DataSource = json.DataSource,
                    InitialCatalog = json.InitialCatalog,
                    IntegratedSecurity = json.IntegratedSecurity,
                    UserName = json.UserName,
                    CommandTimeout = json.CommandTimeout
                };
                model.ValidationRule = json.ValidationRule?.ToModelTimeValidationRule();

                return model;
            }
            return null;
        }
    }
}

/*
 * Defines the contract a data connector implements: connection, command and file settings held in
 * read-write properties, plus methods that test the connection, fetch data and describe databases
 * and schema. Enums for request method, refresh interval and CSV separator follow the interface.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace Syncfusion.Dashboard.Core.Helpers
{
    public interface IDataExtension
    {
        string Username { get; set; }
        string Password { get; set; }
        string Impersonate { get; set; }
        bool IntegratedSecurity { get; set; }
        string ConnectionString { get; set; }
        string ServerName { get; set; }
        /// <summary>
        /// Typed as object, so implementers choose their own representation of the security
        /// setting.
        /// </summary>
        object SecurityType { get; set; }
        int ConnectionTimeout { get; set; }
        int CommandTimeout { get; set; }
        string CommandText { get; set; }
        string DataProvider { get; set; }
        string Driver { get; set; }
        string Database { get; set; }
        string Port { get; set; }
        string Service { get; set; }
        string FilePath { get; set; }
        string FileName { get; set; }
        string OriginalFileName { get; set; }
        FileStream FileStream { get; set; }
        FileType FileType { get; set; }
        SeparatorType SeparatorType { get; set; }
        bool IsCSVFirstRowHeader { get; set; }
        Dictionary<string, object> QueryParameters { get; set; }
        WebConnectParameters WebConnectParameters { get; set; }
        CommandType CommandType { get; set; }
        List<DesignParameter> DesignQueryParameters { get; set; }

        /// <summary>
        /// Validates the string passed in rather than reading the ConnectionString property.
        /// </summary>
        bool ValidateConnection(string connectionString);
        object GetData();
        object GetSchemaData();
        /// <summary>
        /// The return value reports success, and any error message comes back through the out
        /// parameter.
        /// </summary>
        bool IsTestConnection(out string error);
        DataTable GetDatabases();
        DataTable GetTableData();
        DataTable GetQuerySchema();
        /// <summary>
        /// Returns schema as several tables, each under its own string key.
        /// </summary>
        Dictionary<string, DataTable> GetSchema();
        DataTable GetSchemaSize();
    }

    /// <summary>
    /// Get is the value 0, so it is also the default of an unset field.
    /// </summary>
    public enum MethodType
    {
        Get,
        Post
    }

    public enum RefreshInterval
    {
        FiveMinutes,
        TenMinutes,
        FifteenMinutes,
        TwentyMinutes,
        ThirtyMinutes
    }

    /// <summary>
    /// Comma is the value 0, so an unset SeparatorType means comma.
    /// </summary>
    public enum SeparatorType
    {
        Comma,
        SemiColon,
        Space,
        Tab,
    }
}

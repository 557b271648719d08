/*
 * Holds the connection, query and file settings a data extension needs as plain settable
 * properties, and leaves the data work to derived classes through the abstract members. GetData
 * and GetSchemaData are virtual and by default return GetTableData and GetSchema, so a derived
 * class that implements only the abstract members still answers both.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using Syncfusion.Dashboard.Core.Helpers;

namespace Syncfusion.Dashboard.Web.Serialization.Data
{
    /// <summary>
    /// The connection properties every data extension carries; the derived extensions do the data work.
    /// </summary>
    public abstract class DataExtension : IDataExtension
    {
        public string Username { get; set; }

        public string Password { get; set; }

        public string Impersonate { get; set; }

        public bool IntegratedSecurity { get; set; }

        public string ConnectionString { get; set; }

        public string ServerName { get; set; }

        public object SecurityType { get; set; }

        public int ConnectionTimeout { get; set; }

        public int CommandTimeout { get; set; }

        public string CommandText { get; set; }

        public string DataProvider { get; set; }

        public string Driver { get; set; }

        public string Database { get; set; }

        public string Port { get; set; }

        public string Service { get; set; }

        public string FilePath { get; set; }

        public string FileName { get; set; }

        public string OriginalFileName { get; set; }

        public FileStream FileStream { get; set; }

        public FileType FileType { get; set; }

        public SeparatorType SeparatorType { get; set; }

        public bool IsCSVFirstRowHeader { get; set; }

        public Dictionary<string, object> QueryParameters { get; set; }

        public WebConnectParameters WebConnectParameters { get; set; }

        /// <summary>
        /// Starts as Text because the default value of CommandType is not one of its members.
        /// </summary>
        public CommandType CommandType { get; set; } = CommandType.Text;

        public List<DesignParameter> DesignQueryParameters { get; set; }

        public abstract bool ValidateConnection(string connectionString);

        /// <summary>
        /// Returns the DataTable from GetTableData typed as object, so an override can return
        /// another shape.
        /// </summary>
        public virtual object GetData()
        {
            return GetTableData();
        }

        /// <summary>
        /// Returns the name-to-table dictionary from GetSchema, typed as object.
        /// </summary>
        public virtual object GetSchemaData()
        {
            return GetSchema();
        }

        public abstract bool IsTestConnection(out string error);

        public abstract DataTable GetDatabases();

        public abstract DataTable GetTableData();

        public abstract DataTable GetQuerySchema();

        public abstract Dictionary<string, DataTable> GetSchema();

        public abstract DataTable GetSchemaSize();
    }
}

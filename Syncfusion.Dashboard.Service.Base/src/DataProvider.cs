/*
 * Wraps a dashboard data source and turns designer requests (testing a connection, listing
 * servers, databases and schemas, reading table data or query columns) into calls on a
 * provider-specific IDataExtension. Each public request follows the same path. GetExtension picks
 * an extension class from the exact Provider string. UpdateExtension then copies the connection
 * settings, command text, parameters and web options onto it, and the result is serialized to
 * JSON. The constructors fill the shared state that UpdateExtension reads (DataSource,
 * CommandText, CommandType, Parameters), so they must run before any request. Private helpers also
 * map an information-schema dataset into a schema tree and map SQL type names to type categories.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Web.Configuration;
using System.Web.Script.Serialization;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Core.Helpers;
using Syncfusion.Dashboard.Designer.Logger;
using Syncfusion.Dashboard.Web.Serialization.Data;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources;
using Syncfusion.Dashboard.Web.Serialization.Utility;
using DataSource = Syncfusion.Dashboard.Web.Serialization.Model.DataSources.DataSource;
using DataBase = Syncfusion.Dashboard.Web.Serialization.Data.DataBase;
using RefreshInterval = Syncfusion.Dashboard.Core.Helpers.RefreshInterval;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common;
using System.Data.SqlClient;
namespace Syncfusion.Dashboard.Service.Base
{
    /// <summary>
    /// This Class defines the Designer tasks on DataSources are defined here.
    /// </summary>
    public class DataProvider
    {
        #region Properties
        /// <summary>
        /// The Datasource Information
        /// </summary>
        public DataSource DataSource { get; set; }
        /// <summary>
        /// The CommandText 
        /// </summary>
        public string CommandText { get; set; }
        /// <summary>
        /// The Type of Query 
        /// </summary>
        public CommandType CommandType { get; set; }
        /// <summary>
        /// The Parameters 
        /// </summary>
        public List<DesignParameter> Parameters { get; set; }
        #endregion
        /// <summary>
        /// Reused for the column-list JSON in GetTableData and GetQuerySchema. It is created once
        /// per instance by the parameterless constructor, which the other constructors chain to.
        /// </summary>
        JavaScriptSerializer _serializer;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataProvider"/> class.
        /// </summary>
        public DataProvider()
        {
            // MaxJsonLength is raised to its maximum so that serializing long column lists does
            // not hit the serializer's default length limit, which would make Serialize throw.
            _serializer = new JavaScriptSerializer { MaxJsonLength = Int32.MaxValue };
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataProvider"/> class.
        /// </summary>
        /// <param name="datasoucre">The datasoucre.</param>
        public DataProvider(DataSource datasoucre)
            : this()
        {
            // DataSource and the argument are the same object, so the assignments below write
            // values back into the caller's data source rather than into a copy.
            DataSource = datasoucre;
            // Without ConnectionProperties, the flat fields already on the data source are used
            // unchanged. With them, the connection string, password and user name are passed
            // through DashboardUtil.DecodeFrom64, and the other settings are copied up to the
            // top-level fields that UpdateExtension reads.
            if (datasoucre.ConnectionProperties != null)
            {
                DataSource.ConnectionString = DashboardUtil.DecodeFrom64(datasoucre.ConnectionProperties.ConnectionString);
                DataSource.IsIntegrated = datasoucre.ConnectionProperties.IntegratedSecurity;
                DataSource.SecurityType = datasoucre.SecurityType;
                DataSource.Name = datasoucre.Name;
                DataSource.Port = datasoucre.ConnectionProperties.Port;
                DataSource.ServerName = datasoucre.ConnectionProperties.ServerName;
                DataSource.Database = datasoucre.ConnectionProperties.Database;
                DataSource.Password = DashboardUtil.DecodeFrom64(datasoucre.ConnectionProperties.PassWord);
                DataSource.Provider = datasoucre.ConnectionProperties.DataProvider;
                DataSource.Username = DashboardUtil.DecodeFrom64(datasoucre.ConnectionProperties.UserName);
                DataSource.Driver = datasoucre.ConnectionProperties.Driver;
                DataSource.ServerName = datasoucre.ServerName;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataProvider" /> class.
        /// </summary>
        /// <param name="datasoucre">The datasoucre.</param>
        /// <param name="query">The query.</param>
        public DataProvider(DataSource datasoucre, string query, String commandType = "", List<DesignParameter> parameters = null)
            : this(datasoucre)
        {
            CommandText = query;
            // Only a commandType equal to "procedure" in any letter case, such as "Procedure",
            // gives StoredProcedure; null, empty or any other text gives Text.
            CommandType = (!String.IsNullOrEmpty(commandType) && commandType.ToLower() == "procedure") ? CommandType.StoredProcedure : CommandType.Text;
            // An empty list is not stored, so Parameters stays null and the extension receives
            // null design parameters rather than an empty list.
            if (parameters != null && parameters.Count > 0)
            {
                Parameters = parameters;
            }
        }

        /// <summary>
        /// Get the Server names from the DataSource
        /// </summary>
        /// <returns>The Servernames in server</returns>
        public string GetServerNames()
        {
            // Every public request starts with this pair. A freshly created extension has none of
            // this data source's settings until UpdateExtension copies them, so the order matters.
            IDataExtension extension = GetExtension();
            UpdateExtension(extension);
            // Only providers that map to SQLExtension ("SQL" and "AzureSQLDataWarehouse") can list
            // servers; every other provider gets null.
            if (extension is Web.Serialization.Data.SQLExtension)
            {
                SQLExtension pro = extension as SQLExtension;
                return JsonConverter.Serialize(pro.GetServerNames());
            }
            return null;
        }

        /// <summary>
        /// Testing the Connection 
        /// </summary>
        /// <returns>The Result of the connection</returns>
        public string IsTestConnection()
        {
            // The extension reports failure through its out parameter. The caller gets either that
            // message or the literal string "true", so callers compare text rather than a bool.
            string errorMessage;
            IDataExtension extension = GetExtension();
            UpdateExtension(extension);
            if (!extension.IsTestConnection(out errorMessage))
                return errorMessage;
            return "true";
        }

        /// <summary>
        /// This is Used for retrieving data provider detail.
        /// </summary>
        /// <returns>Return data provider detail.</returns>
        public IDataExtension GetConnectionExtension()
        {
            // Returns the configured extension itself, for callers that need to run further
            // operations on it directly.
            IDataExtension extension = GetExtension();
            UpdateExtension(extension);
            return extension;
        }

        /// <summary>
        /// Used to Get the Databases
        /// </summary>
        /// <returns>The Database as JSON</returns>
        public string GetDataBases()
        {
            IDataExtension extension = GetExtension();
            UpdateExtension(extension);

            // A null result becomes the text "Not Found" rather than null, unlike GetSchema and
            // GetServerNames, which return null.
            DataTable databases = extension.GetDatabases();
            if (databases != null)
            {
                return JsonConverter.Serialize(databases);
            }
            return "Not Found";
        }

        /// <summary>
        /// Get the Schema in DataSources
        /// </summary>
        /// <returns>The Schema in DataSource as JSON</returns>
        public string GetSchema()
        {

            IDataExtension extension = GetExtension();
            UpdateExtension(extension);
            // Reads the schema through GetSchemaSize and returns null when the extension yields no
            // table.
            DataTable table = extension.GetSchemaSize();
            if (table != null)
            {
                return JsonConverter.Serialize(table);
            }
            return null;
        }

        /// <summary>
        /// Get the Table Data from the Datasource
        /// </summary>
        /// <returns>The Table data as JSON</returns>
        public Tuple<string, string> GetTableData()
        {
            IDataExtension extension = GetExtension();
            UpdateExtension(extension);
            // Returns two JSON strings: Item1 holds the rows serialized by
            // JsonConverter.SerializeJSON, and Item2 holds a list of column name and type pairs.
            // The result is null when no table comes back.
            DataTable table = extension.GetTableData();
            if (table != null)
            {
                string serializedJSONString = string.Empty;
                List<TableCol> result = new List<TableCol>();
                // Each column's DataType is its .NET Type converted to text, so an int column
                // named Id gives Name "Id" and DataType "System.Int32".
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    result.Add(
                        new TableCol
                        {
                            DataType = Convert.ToString(table.Columns[i].DataType),
                            Name = Convert.ToString(table.Columns[i].ColumnName)
                        });
                }
                var actualJSONvalue = JsonConverter.SerializeJSON(table);
                serializedJSONString = _serializer.Serialize(result);
                return new Tuple<string, string>(actualJSONvalue, serializedJSONString);
            }
            return null;
        }

        /// <summary>
        /// Gets the query schema.
        /// </summary>
        /// <returns></returns>
        public string GetQuerySchema()
        {
            IDataExtension extension = GetExtension();
            UpdateExtension(extension);
            // Only the column shape is used here, and any rows in the returned table are ignored.
            // A null table gives "Not Found".
            DataTable table = extension.GetQuerySchema();
            if (table != null)
            {
                List<TableCol> dsTable = new List<TableCol>();
                for (int j = 0; j < table.Columns.Count; j++)
                {
                    dsTable.Add(
                        new TableCol
                        {
                            DataType = Convert.ToString(table.Columns[j].DataType),
                            Name = Convert.ToString(table.Columns[j].ColumnName)
                        });
                }
                // Serialized with the instance serializer, in the same format as Item2 of
                // GetTableData.
                return _serializer.Serialize(dsTable);
            }
            return "Not Found";
        }

        #region Private Methods

        /// <summary>
        /// Gets the extension.
        /// </summary>
        /// <returns></returns>
        private IDataExtension GetExtension()
        {
            // Provider names are compared exactly and case-sensitively, in this order, so "sql"
            // matches none of these branches and reaches the fallback. DataSource must be set,
            // since it is dereferenced here.
            if (DataSource.Provider == "SQL" || DataSource.Provider == "AzureSQLDataWarehouse")
            {
                return new SQLExtension();
            }
            if (DataSource.Provider == "File")
            {
                return new FileExtension();
            }
            // Several MySQL-compatible names share MySQLExtension.
            if (IsMySQLRelatedProvider())
            {
                return new MySQLExtension();
            }
            if (DataSource.Provider == "Jalritia")
            {
                return new JalritiaExtension();
            }
            if (DataSource.Provider == "WEB")
            {
                return new WebExtension();
            }
			//For server PostgreSQL
            if (IsPostgreSQLRelatedProvider())
            {
                return new PostgreSqlExtension();
            }
            if (DataSource.Provider == "Oracle")
            {
                return new OracleExtension();
            }
            // Names matched by no branch, including a null Provider, are passed to
            // GetExtensionObj.
            return GetExtensionObj(DataSource.Provider);
        }

        //This is for server PostgreSQL
        private bool IsPostgreSQLRelatedProvider()
        {
            // Groups PostgreSQL, Redshift and the Aurora and Google Cloud PostgreSQL names onto
            // PostgreSqlExtension; the match is exact and case-sensitive.
            var provider = DataSource.Provider;
            if (provider == "PostgreSQL" || provider == "Redshift" || provider == "AmazonAuroraPostgreSQL" || provider == "GoogleCloudPostgreSQL")
            {
                return true;
            }
            return false;
        }
        private bool IsMySQLRelatedProvider()
        {
            // Groups MySQL, MariaDB, MemSQL and the Aurora and Google Cloud MySQL names onto
            // MySQLExtension; the match is exact and case-sensitive.
            var provider = DataSource.Provider;
            if (provider == "MySQL" || provider == "MariaDB" || provider == "MemSQL" || provider == "AmazonAuroraMySQL" || provider == "GoogleCloudMySQL")
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Updates the extension.
        /// </summary>
        /// <param name="extension">The data extension.</param>
        private void UpdateExtension(IDataExtension extension)
        {
            // Copies every setting regardless of which extension type was chosen. With a null
            // DataSource, the extension is left unconfigured.
            if (DataSource != null)
            {
                extension.ConnectionString = DataSource.ConnectionString;
                extension.IntegratedSecurity = DataSource.IsIntegrated;
                extension.SecurityType = DataSource.SecurityType;
                extension.Username = DataSource.Username;
                extension.Password = DataSource.Password;
                extension.CommandTimeout = DataSource.CommandTimeout;
                extension.DataProvider = DataSource.Provider;
                extension.Driver = DataSource.Driver;
                extension.Port = DataSource.Port;
                extension.ServerName = DataSource.ServerName;
                extension.Service = DataSource.Service;
                // CommandText, CommandType and Parameters come from this provider rather than from
                // the data source, so they reflect the query passed to the three-argument
                // constructor.
                extension.CommandText = CommandText;
                extension.CommandType = CommandType;
                extension.DesignQueryParameters = Parameters;
                extension.Database = DataSource.Database;
                extension.FileName = DataSource.FileName;
                extension.OriginalFileName = DataSource.OriginalFileName;
                // The data source stores these options as serialization-model enums. Each is
                // turned into its name, parsed back, and then cast to the Core.Helpers enum the
                // extension property expects.
                extension.SeparatorType = (Core.Helpers.SeparatorType)Enum.Parse(typeof(Web.Serialization.Model.DataSources.Common.SeparatorType), DataSource.SeparatorType.ToString(), true);
                extension.FileType = (Core.Helpers.FileType)Enum.Parse(typeof(Web.Serialization.Model.DataSources.Common.FileType), DataSource.FileType.ToString(), true);
                extension.FilePath = DataSource.FilePath;
                extension.ServerName = DataSource.ServerName;

                // Jalritia needs extra web and table settings that the interface lacks.
                // OAuthConnection must be non-null for this provider, since its members are read
                // without a check.
                if (extension is JalritiaExtension)
                {
                    (extension as JalritiaExtension).WebUrl = DataSource.WebUrl;
                    (extension as JalritiaExtension).Tables = DataSource.Tables;
                    (extension as JalritiaExtension).ServiceId = DataSource.OAuthConnection.ServiceId;
                    (extension as JalritiaExtension).Service = DataSource.OAuthConnection.Service;
                    (extension as JalritiaExtension).MaxRows = DataSource.Rows;
                }
                extension.IsCSVFirstRowHeader = DataSource.IsCSVFirstRowHeader;
                // Web connection options are rebuilt on every call and attached to every
                // extension, not only to WebExtension.
                WebConnectParameters Parameter = new WebConnectParameters();
                // Only a security type whose text is exactly "None" turns authentication off; a
                // null security type, or any other value, selects basic HTTP authentication.
                if (DataSource.SecurityType != null && DataSource.SecurityType.ToString().Equals("None"))
                    Parameter.AuthenticationType = AuthenticationType.None;
                else
                    Parameter.AuthenticationType = AuthenticationType.BasicHttpAuthentication;
                Parameter.DataFormat = (Core.Helpers.DataFormat)Enum.Parse(typeof(Web.Serialization.Model.DataSources.Common.DataFormat), DataSource.DataFormat.ToString(), true);

                Parameter.MethodType = (Core.Helpers.MethodType)Enum.Parse(typeof(Web.Serialization.Model.DataSources.Common.MethodType), DataSource.MethodType.ToString(), true);

                // Maps the interval text to the enum. "10 Minutes" gives TenMinutes, an
                // unrecognised text such as "1 Hour" gives FiveMinutes, and a null interval gives
                // FifteenMinutes.
                if (DataSource.RefreshInterval != null)
                {
                    if (DataSource.RefreshInterval.Equals("5 Minutes"))
                        Parameter.RefreshInterval = RefreshInterval.FiveMinutes;
                    else if (DataSource.RefreshInterval.Equals("10 Minutes"))
                        Parameter.RefreshInterval = RefreshInterval.TenMinutes;
                    else if (DataSource.RefreshInterval.Equals("15 Minutes"))
                        Parameter.RefreshInterval = RefreshInterval.FifteenMinutes;
                    else if (DataSource.RefreshInterval.Equals("20 Minutes"))
                        Parameter.RefreshInterval = RefreshInterval.TwentyMinutes;
                    else if (DataSource.RefreshInterval.Equals("30 Minutes"))
                        Parameter.RefreshInterval = RefreshInterval.ThirtyMinutes;
                    else
                        Parameter.RefreshInterval = RefreshInterval.FiveMinutes;
                }
                else
                {
                    Parameter.RefreshInterval = RefreshInterval.FifteenMinutes;
                }
                Parameter.Url = DataSource.WebUrl;
                Parameter.FileName = DataSource.FileName;
                Parameter.UserName = DataSource.Username;
                Parameter.Password = DataSource.Password;
                Parameter.Parameters = DataSource.Parameters;
                extension.WebConnectParameters = Parameter;
            }
        }
        #endregion

        /// <summary>
        /// Getting the Extension from external source
        /// </summary>
        /// <param name="dataProvider">The name of the provider</param>
        /// <returns>The DataExtension code</returns>
        internal IDataExtension GetExtensionObj(string dataProvider)
        {
            return null;
        }

        /// <summary>
        /// Get the Schema List from Datasource
        /// </summary>
        /// <param name="dataSet">The Dataset to be get</param>
        /// <returns>The DataBase contains the Schema Element</returns>
        private DataBase GetSchemaList(Dictionary<string, DataTable> dataSet)
        {
            // Builds a schema tree from a dictionary of tables that must contain the keys Tables,
            // Views, Procedures, ProcedureParameters, Columns, ForeignKeys and PrimaryKeys; a
            // missing key throws KeyNotFoundException. The passes run in dependency order: schemas
            // and tables first, then views, procedures and their parameters, then columns, and
            // finally key flags on existing columns.
            DataBase dataBase = new DataBase();
            // SortedDictionary keeps the schemas ordered by name in the result.
            dataBase.Schemas = new SortedDictionary<string, Schema>();
            // Procedures whose names start with one of these prefixes are skipped, and the prefix
            // check is case-sensitive.
            List<string> excludeList = new List<string>() { "sp_", "xp_", "ms_" };
            // Every row creates its schema if needed, but only rows of type "base table" (in any
            // case) add a table, so a schema holding only views still gets an entry.
            foreach (DataRow dr in dataSet["Tables"].Rows)
            {
                if (dataBase.Schemas.ContainsKey(dr["TABLE_SCHEMA"].ToString()))
                {
                    if (dr["TABLE_TYPE"].ToString().ToLower() == "base table")
                        dataBase.Schemas[dr["TABLE_SCHEMA"].ToString()].Tables.Add(dr["TABLE_NAME"].ToString(), new Web.Serialization.Data.Table());
                }
                else
                {
                    dataBase.Schemas.Add(dr["TABLE_SCHEMA"].ToString(), new Schema());
                    if (dr["TABLE_TYPE"].ToString().ToLower() == "base table")
                        dataBase.Schemas[dr["TABLE_SCHEMA"].ToString()].Tables.Add(dr["TABLE_NAME"].ToString(), new Web.Serialization.Data.Table());
                }
            }
            // Views are looked up by schema without a check, so each view's schema must already
            // have appeared in the Tables rows.
            foreach (DataRow dr in dataSet["Views"].Rows)
            {
                dataBase.Schemas[dr["TABLE_SCHEMA"].ToString()].Viewes.Add(dr["TABLE_NAME"].ToString(), new Web.Serialization.Data.View());
            }
            foreach (DataRow dr in dataSet["Procedures"].Rows)
            {
                string name = dr["ROUTINE_NAME"].ToString();
                // Takes the first three characters for the prefix test. "sp_GetData" gives "sp_"
                // and is skipped, while "usp_Load" gives "usp" and is kept; names shorter than
                // three characters are compared whole.
                name = name.Length >= 3 ? name.Substring(0, 3) : name;
                // Only procedure-type routines are kept. The prefix test uses ROUTINE_NAME, while
                // the entry is keyed by SPECIFIC_NAME and SPECIFIC_SCHEMA.
                if (dr["ROUTINE_TYPE"].ToString().ToLower() == "procedure" && !excludeList.Contains(name))
                    dataBase.Schemas[dr["SPECIFIC_SCHEMA"].ToString()].Procedures.Add(dr["SPECIFIC_NAME"].ToString(), new Procedure());

            }
            // Sorting the view by ORDINAL_POSITION adds parameters in declaration order. Parameter
            // rows for procedures that the filter dropped are ignored.
            dataSet["ProcedureParameters"].DefaultView.Sort = "ORDINAL_POSITION asc";
            foreach (DataRowView dr in dataSet["ProcedureParameters"].DefaultView)
            {
                if (dataBase.Schemas[dr["SPECIFIC_SCHEMA"].ToString()].Procedures.ContainsKey(dr["SPECIFIC_NAME"].ToString()))
                {

                    dataBase.Schemas[dr["SPECIFIC_SCHEMA"].ToString()].Procedures[dr["SPECIFIC_NAME"].ToString()].Add(dr["PARAMETER_NAME"].ToString(), new ProcParameter
                        {
                            Name = dr["PARAMETER_NAME"].ToString(),
                            IsInput = dr["PARAMETER_MODE"].ToString().ToLower() == "in",
                            DataType = dr["DATA_TYPE"].ToString()
                        });
                }
            }
            // Columns are also added in ordinal order. A row whose table was not kept as a base
            // table is treated as a view column, so that view must already have been added from
            // the Views rows.
            dataSet["Columns"].DefaultView.Sort = "ORDINAL_POSITION asc";
            foreach (DataRowView dr in dataSet["Columns"].DefaultView)
            {
                if (dataBase.Schemas[dr["TABLE_SCHEMA"].ToString()].Tables.ContainsKey(dr["TABLE_NAME"].ToString()))
                {
                    dataBase.Schemas[dr["TABLE_SCHEMA"].ToString()].Tables[dr["TABLE_NAME"].ToString()].Add(dr["COLUMN_NAME"].ToString(), new Column
                    {
                        Name = dr["COLUMN_NAME"].ToString(),
                        IsNullable = dr["IS_NULLABLE"].ToString().ToLower() == "yes",
                        DataType = dr["DATA_TYPE"].ToString(),
                    });
                }
                else
                {
                    dataBase.Schemas[dr["TABLE_SCHEMA"].ToString()].Viewes[dr["TABLE_NAME"].ToString()].Add(dr["COLUMN_NAME"].ToString(), new Column
                    {
                        Name = dr["COLUMN_NAME"].ToString(),
                        IsNullable = dr["IS_NULLABLE"].ToString().ToLower() == "yes",
                        DataType = dr["DATA_TYPE"].ToString(),
                    });
                }
            }
            // Flags an already-added table column as a foreign key and records the table and field
            // it refers to. The schema, table and column must exist from the earlier passes.
            foreach (DataRow dr in dataSet["ForeignKeys"].Rows)
            {
                dataBase.Schemas[dr["Table_Schema"].ToString()].Tables[dr["Table_Name"].ToString()][dr["Table_Field"].ToString()].IsForeignKey = true;
                dataBase.Schemas[dr["Table_Schema"].ToString()].Tables[dr["Table_Name"].ToString()][dr["Table_Field"].ToString()].ForeignKey =
                    new ForeignKey
                    {
                        Constraint = dr["Table_Key"].ToString(),
                        Field = dr["Table_Field"].ToString(),
                        RelationField = dr["Table_Rfield"].ToString(),
                        RelationSchema = dr["Table_Rschma"].ToString(),
                        RelationTable = dr["Table_Rname"].ToString(),
                        Schema = dr["Table_Schema"].ToString(),
                        Table = dr["Table_Name"].ToString()
                    };
            }
            // Marks existing table columns as primary keys. This pass runs last, so every
            // referenced column has already been added.
            foreach (DataRow dr in dataSet["PrimaryKeys"].Rows)
            {
                dataBase.Schemas[dr["TABLE_SCHEMA"].ToString()].Tables[dr["TABLE_NAME"].ToString()][dr["COLUMN_NAME"].ToString()].IsPrimaryKey = true;
            }
            return dataBase;

        }


        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <param name="dataType">Type of the data.</param>
        /// <returns></returns>
        private SQLDataType GetType(string dataType)
        {
            // Matching is on the lowercased name, in this order. Any name containing "char", such
            // as "nvarchar", gives SqlString. "date" and "datetime2" match no branch and fall
            // through to SqlString, as do unknown names. A null dataType throws.
            var type = dataType.ToLower();
            if (type == "varchar" || type == "nvarchar" || type == "nchar" || type == "text" || type == "ntext" || type.Contains("char"))
            {
                return SQLDataType.SqlString;
            }
            if (type == "uniqueidentifier")
            {
                return SQLDataType.SqlGuid;
            }
            if (type == "bit")
            {
                return SQLDataType.SqlBoolean;
            }
            if (type == "tinyint" || type == "smallint" || type == "int" || type == "bigint")
            {
                return SQLDataType.SqlInteger;
            }
            if (type == "smallmoney" || type == "money" || type == "numeric" || type == "decimal" || type == "real" || type == "float")
            {
                return SQLDataType.SqlDecimal;
            }
            if (type == "smalldatetime" || type == "datetime")
            {
                return SQLDataType.SqlDate;
            }
            // Catches "binary", "varbinary" and any other name containing "binary".
            if (type.Contains("binary"))
            {
                return SQLDataType.SqlBinary;
            }
            return SQLDataType.SqlString;
        }
    }
}

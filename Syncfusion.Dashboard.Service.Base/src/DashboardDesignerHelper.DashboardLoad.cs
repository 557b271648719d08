/*
 * Converts dashboard query and filter enums into designer-side condition, summary, format and
 * operator values, and builds field, column and schema lists from data source tables. It also
 * reads dashboard packages (a zip stream, a zip file or a folder) into a map from XML entry name
 * to XML text, and writes image resources out through FilePathHelper as it goes. LoadDashboard
 * fills the shared DashboardObject from the stored dashboard JSON, and later steps read or change
 * that object. ProcessExtractDesigner calls LoadDashboard first, copies the selected source tables
 * into the intermediate SQL database, and then adds a SQL connection built from the intermediate
 * database settings. It saves the source connection and auto-saves the dashboard last, so those
 * saves include the new connection.
 */
using Syncfusion.Compression.Zip;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.CoreHelpers;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Core.Helpers;
using Syncfusion.Dashboard.Sql.Extraction;
using Syncfusion.Dashboard.Sql.Extraction.Model;
using Syncfusion.Dashboard.Web.Data.Handler;
using Syncfusion.Dashboard.Web.Data.Handler.ConnectionParameters;
using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model;
using Syncfusion.Dashboard.Web.Data.Handler.Model;
using Syncfusion.Dashboard.Service.Base.CoreHelpers;
using Syncfusion.Dashboard.Web.Serialization.Data;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using Column = Syncfusion.Dashboard.Web.Serialization.Model.DOM.Data.Column;
using Field = Syncfusion.Dashboard.Web.Serialization.Model.DOM.Data.Field;
using ProviderType = Syncfusion.Dashboard.Base.Serialization.ProviderType;

namespace Syncfusion.Dashboard.Service.Base
{
    /// <summary>
    /// Provides the helper methods to handle the DashboardDesigner client events and default properties.
    /// </summary>
    public partial class DashboardDesignerHelper
    {
        /// <summary>
        /// Gets the dimension filter condition
        /// </summary>
        /// <param name="requiredType">function type</param>
        /// <returns>returns the types of conditions</returns>
        private DimensionFilterCondition GetDimensionFilterCondition(FunctionType requiredType)
        {
            // GreaterThan is both the default and the GREATERTHAN result, so any FunctionType
            // without a case below, such as AVG or LESSOREQUALS, also returns GreaterThan.
            DimensionFilterCondition returnType = DimensionFilterCondition.GreaterThan;
            switch (requiredType)
            {
                case FunctionType.ISEQUAL:
                    returnType = DimensionFilterCondition.Equals;
                    break;

                case FunctionType.GREATERTHAN:
                    returnType = DimensionFilterCondition.GreaterThan;
                    break;

                // LIKE becomes Contains, which is the designer's substring match condition.
                case FunctionType.LIKE:
                    returnType = DimensionFilterCondition.Contains;
                    break;

                case FunctionType.LESSTHAN:
                    returnType = DimensionFilterCondition.LessThan;
                    break;

                case FunctionType.NOTEQUALS:
                    returnType = DimensionFilterCondition.NotEquals;
                    break;
            }

            return returnType;
        }

        /// <summary>
        /// Gets the type of summary
        /// </summary>
        /// <param name="requiredType">function type</param>
        /// <returns>returns the summary types</returns>
        private SummaryType GetSummaryType(FunctionType requiredType)
        {
            // SUM is the fallback, so a FunctionType with no case here, such as ISEQUAL, yields
            // SUM just as FunctionType.SUM does.
            SummaryType returnType = SummaryType.SUM;
            switch (requiredType)
            {
                case FunctionType.AVG:
                    returnType = SummaryType.AVG;
                    break;

                case FunctionType.COUNT:
                    returnType = SummaryType.COUNT;
                    break;

                // COUNTD is the distinct count and is kept apart from COUNT, which maps to plain
                // COUNT.
                case FunctionType.COUNTD:
                    returnType = SummaryType.DistinctCount;
                    break;

                case FunctionType.MAX:
                    returnType = SummaryType.MAX;
                    break;

                case FunctionType.MIN:
                    returnType = SummaryType.MIN;
                    break;

                case FunctionType.SUM:
                    returnType = SummaryType.SUM;
                    break;

                case FunctionType.VAR:
                    returnType = SummaryType.VAR;
                    break;
            }

            return returnType;
        }

        /// <summary>
        /// Gets the date time condition
        /// </summary>
        /// <param name="requiredType">function type</param>
        /// <returns>return the format for date time condition</returns>
        private DateTimeFormat GetDateTimeCondition(FunctionType? requiredType)
        {
            // A null function type skips the switch and reaches the final DateTime return, the
            // same result as any value with no case.
            if (requiredType != null)
            {
                switch ((FunctionType)requiredType)
                {
                    // Each of these date-part functions returns the full DateTime format.
                    // MonthDay, MONTHDAYYEAR, DayOnly, MonthOnly, YearOnly, QUARTER and
                    // QUARTERYEAR each get their own narrower format below.
                    case FunctionType.DAYMONTHYEAR:
                    case FunctionType.DAYOFYEAR:
                    case FunctionType.MONTHYEAR:
                    case FunctionType.DAY:
                    case FunctionType.MONTH:
                    case FunctionType.WeekDay:
                    case FunctionType.YEAR:
                        return DateTimeFormat.DateTime;

                    case FunctionType.MonthDay:
                        return DateTimeFormat.MonthAndDay;

                    case FunctionType.DATETIME:
                        return DateTimeFormat.DateTime;

                    case FunctionType.MONTHDAYYEAR:
                        return DateTimeFormat.MonthDayYear;

                    case FunctionType.DayOnly:
                        return DateTimeFormat.Day;

                    // The geographical functions share the DateTimeFormat enum, and each one maps
                    // to its location kind, such as City or PostalCode.
                    case FunctionType.GeographicalCityName:
                        return DateTimeFormat.City;

                    case FunctionType.GeographicalCountryRegionName:
                        return DateTimeFormat.Country;

                    case FunctionType.GeographicalPostalCode:
                        return DateTimeFormat.PostalCode;

                    case FunctionType.GeographicalStateProvinceName:
                        return DateTimeFormat.State;

                    case FunctionType.GeographicalContinentName:
                        return DateTimeFormat.Continent;

                    case FunctionType.GeographicalCommonCountryRegionName:
                        return DateTimeFormat.FullCountry;

                    case FunctionType.MonthOnly:
                        return DateTimeFormat.Month;

                    case FunctionType.YearOnly:
                        return DateTimeFormat.Year;

                    case FunctionType.GeographicalLatitude:
                        return DateTimeFormat.Latitude;

                    case FunctionType.GeographicalLongitude:
                        return DateTimeFormat.Longitude;

                    case FunctionType.GeographicalLocation:
                        return DateTimeFormat.Location;

                    case FunctionType.QUARTER:
                        return DateTimeFormat.Quarter;

                    case FunctionType.QUARTERYEAR:
                        return DateTimeFormat.QuarterYear;
                }
            }

            return DateTimeFormat.DateTime;
        }

        /// <summary>
        /// Gets the function type
        /// </summary>
        /// <param name="requiredJoinInfo">function type</param>
        /// <returns>Returns the function type</returns>
        private string GetFunctionType(FunctionType requiredJoinInfo)
        {
            // Only the four comparison functions below produce an operator string. Any other
            // value, GREATERTHAN for example, returns null, so callers that build expression text
            // must handle null.
            string returnType = null;

            switch (requiredJoinInfo)
            {
                case FunctionType.ISEQUAL:
                    returnType = "=";
                    break;
                case FunctionType.LESSOREQUALS:
                    returnType = "<=";
                    break;

                case FunctionType.GREATEROREQUALS:
                    returnType = ">=";
                    break;

                case FunctionType.NOTEQUALS:
                    returnType = "!=";
                    break;
            }

            return returnType;
        }

        /// <summary>
        /// Gets the condition type
        /// </summary>
        /// <param name="requiredJoinInfo">And Or Operator</param>
        /// <returns>Returns the condition type</returns>
        private string GetConditionType(AndOrOperator requiredJoinInfo)
        {
            // The result is the keyword text for joining conditions, for example AndNot gives "AND
            // NOT". Any value not listed returns null.
            string returnType = null;
            switch (requiredJoinInfo)
            {
                case AndOrOperator.And:
                    returnType = "AND";
                    break;
                case AndOrOperator.Or:
                    returnType = "OR";
                    break;
                case AndOrOperator.AndNot:
                    returnType = "AND NOT";
                    break;
                case AndOrOperator.OrNot:
                    returnType = "OR NOT";
                    break;
            }

            return returnType;
        }

        /// <summary>
        /// Gets the name from table key
        /// </summary>
        /// <param name="key">key value</param>
        /// <returns>table name</returns>
        private string GetNameFromTableKey(string key)
        {
            // Splits on every dot. For example, "dbo.Orders" gives two parts and returns the
            // trimmed "Orders", while "Orders" (one part) or "db.dbo.Orders" (three parts) is
            // returned whole and untrimmed.
            var value = key.Split(new[] { "." }, StringSplitOptions.None);
            if (value.Length == 2)
            {
                return value[1].Trim();
            }

            return key;
        }

        /// <summary>
        /// Gets the join type
        /// </summary>
        /// <param name="info">table name</param>
        /// <returns>Returns the join type</returns>
        public string GetJoinType(JoinType info)
        {
            // InnerJoin and any unlisted value give "Inner". The three outer joins return longer
            // labels that end in "Join".
            var projectType = "Inner";
            switch (info)
            {
                case JoinType.InnerJoin:
                    projectType = "Inner";
                    break;
                case JoinType.LeftOuterJoin:
                    projectType = "Left Outer Join";
                    break;
                case JoinType.RightOuterJoin:
                    projectType = "Right Outer Join";
                    break;
                case JoinType.FullOuterJoin:
                    projectType = "Full Outer Join";
                    break;
            }

            return projectType;
        }

        /// <summary>
        /// Gets the fields from table
        /// </summary>
        /// <param name="table">data source table</param>
        /// <returns>returns the column fields from table</returns>
        private List<Field> GetFieldsFromTable(DataSourceTable table)
        {
            // Only visible fields are included. Name fills both Name and DataField, TypeName is
            // the SimplifiedDataType name of the source query field's desired type, and the Id is
            // turned into its string form.
            List<Field> fields = new List<Field>();

            table.Fields.ForEach(item =>
            {
                if (item.IsVisible)
                {
                    fields.Add(new Field
                    {
                        Name = item.Name,
                        DataField = item.Name,
                        TypeName = Enum.GetName(typeof(SimplifiedDataType), item.SourceQueryField?.DesiredType),
                        Id = string.Format("{0}", item.Id)
                    });
                }
            });
            return fields;
        }

        /// <summary>
        /// Gets the nested columns
        /// </summary>
        /// <param name="table">data source table</param>
        /// <returns>returns the nested columns</returns>
        private List<Column> GetNestedColumns(DataSourceTable table)
        {
            // Every NestedColumnInfo entry becomes a column, with no visibility filter. The parent
            // field id goes into Name, the nested name into AliasName, and the desired type's text
            // into TypeCast.
            List<Column> columns = new List<Column>();

            table.NestedColumnInfo.ForEach(item =>
            {
                columns.Add(new Column
                {
                    Name = item.ParentFieldId,
                    AliasName = item.Name,
                    TypeCast = item.DesiredType.ToString()
                });
            });
            return columns;
        }

        /// <summary>
        /// Gets the table columns
        /// </summary>
        /// <param name="table">Data source table</param>
        /// <returns>returns the table columns</returns>
        private List<Column> GetTableColumns(DataSourceTable table)
        {
            // Unlike GetFieldsFromTable, each column is keyed by field Id and uses the field Name
            // only as its alias. Hidden fields are left out here as well.
            var columns = new List<Column>();
            table.Fields.ForEach(item =>
            {
                if (item.IsVisible)
                {
                    columns.Add(new Column { Name = item.Id, AliasName = item.Name });
                }
            });
            return columns;
        }

        /// <summary>
        /// Gets the stream collection from file stream
        /// </summary>
        /// <param name="memoryStream">memory stream</param>
        /// <returns>returns the dictionary of stream collection</returns>
        private Dictionary<string, string> GetStreamCollectionFromFileStream(MemoryStream memoryStream, string clientId)
        {
            // Keys are the full entry names inside the archive, and values are the text of the XML
            // entries. Dictionary.Add throws if two entries share a name.
            var reader = new Dictionary<string, string>();
            using (var archive = new ZipArchive())
            {
                archive.Open(memoryStream, true);
                foreach (var item in archive.Items)
                {
                    // The extension check is an exact, case-sensitive match, so an entry ending in
                    // ".XML" goes to the else branch and is not read as XML.
                    if (Path.GetExtension(item.ItemName).ToString() == ".xml")
                    {
                        reader.Add(item.ItemName, new StreamReader(item.DataStream).ReadToEnd());
                    }
                    else
                    {
                        // Only non-XML entries whose path contains "Resources/Image" and that have
                        // data are written out. Any other non-XML entry is skipped.
                        if (item.ItemName.Contains("Resources/Image") && item.DataStream != null)
                        {
                            // Each image is stored under the client id and the current user id, or
                            // "-1" when there is no user. It is saved by its bare file name in the
                            // "Image" category, using blob settings derived from _token.
                            FilePathHelper.WriteStreamToFile(item.DataStream, GetAzureBlobSettings(_token), clientId, UserData?.UserId ?? "-1", Path.GetFileName(item.ItemName), "Image");
                        }
                    }
                }
            }

            return reader;
        }

        /// <summary>
        /// Gets the stream collection from directory
        /// </summary>
        /// <param name="path">path in string</param>
        /// <returns>returns the dictionary of stream collection</returns>
        private Dictionary<string, string> GetStreamCollectionFromDirectory(string path)
        {
            // Searches every subfolder, but only XML files are read, so image resources under the
            // folder are not copied here as they are for zip input.
            var reader = new Dictionary<string, string>();

            foreach (var file in Directory.GetFiles(path, "*.xml", SearchOption.AllDirectories))
            {
                // Keys are made relative to the root. For example, with path "C:\dash", the file
                // "C:\dash\sub\a.xml" becomes "sub\a.xml" once the leading separator is trimmed.
                // Replace removes every occurrence of path, not only the leading one.
                reader.Add(file.Replace(path, "").TrimStart('\\', '/'), File.ReadAllText(file));
            }

            return reader;
        }

        /// <summary>
        /// Gets the stream collection from zip
        /// </summary>
        /// <param name="path">path in string</param>
        /// <returns>returns the dictionary of stream collection</returns>
        private Dictionary<string, string> GetStreamCollectionFromZip(string path, string clientID)
        {
            var reader = new Dictionary<string, string>();
            // This archive is disposed once its entries are read, as in
            // GetStreamCollectionFromFileStream.
            using (ZipArchive archive = new ZipArchive())
            {
                // Opens the archive from a file path, while GetStreamCollectionFromFileStream
                // opens it from an in-memory stream. The entry handling that follows is the same.
                archive.Open(path);
                foreach (var item in archive.Items)
                {
                    if (Path.GetExtension(item.ItemName).ToString() == ".xml")
                    {
                        reader.Add(item.ItemName, new StreamReader(item.DataStream).ReadToEnd());
                    }
                    else
                    {
                        if (item.ItemName.Contains("Resources/Image") && item.DataStream != null)
                        {
                            // Images are written with null blob settings here, while the stream
                            // variant passes GetAzureBlobSettings(_token). The cast gives the null
                            // argument the AzureBlobResponse type.
                            FilePathHelper.WriteStreamToFile(item.DataStream, (AzureBlobResponse)null, clientID, UserData?.UserId ?? "-1", Path.GetFileName(item.ItemName), "Image");
                        }
                    }
                }
            }

            return reader;
        }

        /// <summary>
        /// DashboardObject is reset to an empty container before the read, so a missing or empty
        /// stored file leaves a blank dashboard instead of the previously loaded one.
        /// Path.ChangeExtension("dashboard", "json") gives the file name "dashboard.json", which is
        /// read for this id and user, from the temporary location when isTemp is set.
        /// </summary>
        public void LoadDashboard(string id, bool isTemp = false)
        {
            DashboardObject = DashboardContainer.New();
            var resultData = FilePathHelper.ReadTextFile(Path.ChangeExtension("dashboard", "json"), id, UserData?.UserId, GetAzureBlobSettings(_token), isTemp);

            if (!string.IsNullOrEmpty(resultData))
            {
                DashboardObject = CoreConfiguration.Instance.CoreRepository.LoadDashboardFromString(resultData);
            }
        }

        /// <summary>
        /// Gets the query schema based on the number of fields
        /// </summary>
        /// <param name="requiredDS">Data source object</param>
        /// <returns>number of schemas</returns>
        private object GetQuerySchema(Syncfusion.Dashboard.Core.DataSources.DataSource requiredDS)
        {
            // Returns a dictionary with a serialized "schema" entry and an optional "query" entry.
            // If the data source or its Tables is null, it returns the plain string "Not found",
            // so callers must handle both return types.
            var columns = new List<TableCol>();
            if (requiredDS?.Tables != null)
            {
                requiredDS.Tables.ForEach(table =>
                {
                    // A visible field reports its desired type when its source query field has a
                    // conversion, and its underlying column type otherwise.
                    table.Fields.Where(i => i.IsVisible)?.ToList().ForEach(field =>
                    {
                        columns.Add(new TableCol
                        {
                            Name = field.Name,
                            DataType = field.SourceQueryField.HasConversion ? field.DesiredType.ToString() : field.Type.Type.ToString(),
                            ID = field.Id,
                            TableId = field.TableIdentifier,
                            TableName = table.Name
                        });
                    });
                });

                // Expressions are added after all table columns. They carry expression and
                // aggregation flags but no table id or table name.
                foreach (var item in requiredDS.Expressions)
                {
                    columns.Add(
                        new TableCol
                        {
                            Name = item.Name,
                            DataType = item.Type.Type.ToString(),
                            ID = item.Id,
                            IsExpression = item.SourceQueryField.IsExpressionField,
                            IsAggregatedExpression = item.SourceQueryField.CustomExpression.IsAggregation
                        });
                }

                var result = new Dictionary<string, object>();
                result.Add("schema", _serializer.Serialize(columns));

                // A "query" entry is added only when the first table is a custom query table with
                // a non-null CustomQuery.
                var queryString = (requiredDS?.Tables?.FirstOrDefault() as DataSourceCustomQueryTable)?.CustomQuery;
                if (queryString != null)
                {
                    result.Add("query", queryString);
                }
                return result;
            }
            else
            {
                return "Not found";
            }
        }

        /// <summary>
        /// Process the dashboard designer options
        /// </summary>
        /// <param name="jsonResult">json result object</param>
        /// <param name="designer">dashboard designer</param>
        /// <param name="httpPostedFile">http posted file</param>
        /// <param name="clientID">client identifier</param>
        /// <returns>response object</returns>
        public async Task<object> ProcessExtractDesigner(Dictionary<string, object> jsonResult, IDashboardDesignerController designer, HttpPostedFile httpPostedFile, string clientID)
        {
            // Success and failure both return an anonymous object with a Result property. It holds
            // "true" on success or the exception message on failure, and errors are logged rather
            // than rethrown.
            object result = new object();
            designerInstance = designer;
            ColumnBindingHelper columnBindingHelper = new ColumnBindingHelper();
            try
            {
                // Loads the client's saved dashboard first, so the connection added below goes
                // into that dashboard before it is auto-saved.
                LoadDashboard(clientID);
                CoreConfigurationHelper coreHelper = new CoreConfigurationHelper(DashboardObject);
                // jsonResult must contain "extractionDetails", "datasource" and
                // "isEditConnection". A missing key throws, and the catch block below turns that
                // into the returned message.
                var extractionDetails = JsonConvert.DeserializeObject<ExtractionModeDetails>(jsonResult["extractionDetails"].ToString());

                var dataSourceString = jsonResult["datasource"].ToString();
                var isEditConnection = jsonResult["isEditConnection"].ToString();

                Syncfusion.Dashboard.Web.Serialization.Model.DataSources.DataSource dataSourceInfo = JsonConvert.DeserializeObject<Syncfusion.Dashboard.Web.Serialization.Model.DataSources.DataSource>(dataSourceString);
                // An empty or non-numeric port leaves port at 0 instead of failing.
                int.TryParse(dataSourceInfo.Port, out int port);

                // The provider text is parsed into ProviderType without regard to case. A name
                // that is not in the enum throws ArgumentException.
                ProviderType providerType = (ProviderType)Enum.Parse(typeof(ProviderType), dataSourceInfo.Provider.ToString(), true);
                ExtractConnectionBuilder connectionBuilder = new ExtractConnectionBuilder
                {
                    Server = dataSourceInfo.ServerName,
                    Database = dataSourceInfo.Database,
                    Port = port,
                    UserName = dataSourceInfo.Username,
                    Password = dataSourceInfo.Password,
                    IntegratedSecurity = dataSourceInfo.IsIntegrated,
                    ProviderType = providerType,
                    ConnectionString = dataSourceInfo.ConnectionString
                };

                // The intermediate database settings must report Status and ApiStatus as true and
                // have non-null Data. Otherwise extraction stops with this exception's message.
                var inMemoryDBConnection = GetIntermediateDBConnectionData();
                if (!(inMemoryDBConnection.Status && inMemoryDBConnection.ApiStatus && inMemoryDBConnection.Data != null))
                {
                    throw new Exception("Intermediate DB connection information is empty");
                }

                // The stored intermediate connection string is encrypted and is decrypted here
                // with a 256-bit key length before use.
                string intermediateDBConnectionString = new Syncfusion.Server.Base.Encryption.TokenCryptography().Decrypt((inMemoryDBConnection.Data as ApiIntermediateDBSettings).ConnectionString, Syncfusion.Server.Base.Encryption.EncryptionKeyLength.HashSize256);

                // The data source Id is used as the parent schema name on the intermediate side,
                // so extracted tables are grouped per data source.
                ExtractConnectionBuilder connectionBuilderIntermediate = new ExtractConnectionBuilder
                {
                    ConnectionString = intermediateDBConnectionString,
                    ParentSchemaName = dataSourceInfo.Id,
                    ProviderType = ProviderType.SQL
                };

                ExtractProvider extractProvider = new ExtractProvider();
                // The source provider instance is kept because its properties later supply the
                // connection string saved in the extraction parameters.
                var extractionProvider = extractProvider.GetSourceProviderInstance(connectionBuilder);
                // Passes the source builder, the intermediate builder and the selected tables to
                // the extraction provider.
                extractProvider.ProcessExtration(connectionBuilder, connectionBuilderIntermediate, extractionDetails.SelectedTables);

                IntermediateDbDataMover intermediateDbDataMover = new IntermediateDbDataMover(new ConnectionStringBuilder() { TargetConnectionType = ConnectionType.SqlServer, SourceConnectionType = ConnectionType.SqlServer, ConnectionParametersInfo = new Web.Data.Handler.Model.ConnectionParametersInfo() { SqlConnectionParameters = new SqlConnectionParameters() { ConnectionStringBuilder = new SqlConnectionStringBuilder(intermediateDBConnectionString) } } });
                // Publish status is recorded per client and data source, with one key per table
                // built as tableName_schemaName. For example, table "Orders" in schema "dbo" gives
                // "Orders_dbo".
                intermediateDbDataMover.SavePublishStatus(clientID, dataSourceInfo.Id, "", "", extractionDetails.SelectedTables.Select(i => i.tableName + "_" + i.schemaName).ToList());

                // The user, password and integrated security flag are read back from the
                // intermediate connection string so the SQL extension matches it.
                SqlConnectionStringBuilder connectionStringBuilderExtension = new SqlConnectionStringBuilder(intermediateDBConnectionString);

                SQLExtension intermediateDBSQLExtension = new SQLExtension()
                {
                    ConnectionString = intermediateDBConnectionString,
                    Username = connectionStringBuilderExtension.UserID,
                    Password = connectionStringBuilderExtension.Password,
                    IntegratedSecurity = connectionStringBuilderExtension.IntegratedSecurity

                };

                // A new SQL connection is built through the plugin and given the data source's
                // name and Id. It is then ported onto the intermediate database settings, not the
                // original source settings.
                var connection = coreHelper.GetConnectionPlugin(GetConnectionId(ProviderType.SQL.ToString())).BuildNewConnection(DashboardObject);
                connection.Name = dataSourceInfo.Name;
                connection.Id = dataSourceInfo.Id;
                connection = connection.PortConnection(intermediateDBSQLExtension);
                // When editing, the comparison ignores case, and any existing connection with the
                // same Id is removed before the add so that Id appears only once. The
                // null-conditional calls skip both steps quietly if DashboardObject or Connections
                // is null.
                if (isEditConnection.ToLower() == "true")
                {
                    DashboardObject?.Connections?.Remove(connection.Id);
                }
                DashboardObject?.Connections?.Add(connection);

                // If mode is available in json result, we need to do server mode implementation
                var mode = jsonResult.ContainsKey("mode") ? jsonResult["mode"].ToString() : null;

                // The extraction parameters pair the provider's connection string with the
                // requested extraction details. OleDb sources also record the database name.
                ConnectionPrametersForExtraction connectionParameters = new ConnectionPrametersForExtraction()
                {
                    ConnectionString = (extractionProvider.GetProperties().ReturnValue as ExtractConnectionBuilder).ConnectionString,
                    ExtractionModeDetails = extractionDetails
                };

                if (connectionBuilder.ProviderType == ProviderType.OleDb)
                {
                    connectionParameters.Database = connectionBuilder.Database;
                }

                dataSourceInfo.ExtractionParams = connectionParameters;
                // Saves the source connection with the extraction parameters attached, before any
                // server-mode registration or auto-save.
                SaveSourceConnection(dataSourceInfo, clientID);

                // Only the mode value "connection" also registers the data source for server mode.
                // A missing mode key or any other value skips this step.
                if (mode != null && mode == "connection")
                {
                    AddDataSourceForServerMode(clientID, dataSourceInfo);
                }

                // Persists the updated DashboardObject, including the connection added above.
                AutoSaveReport(clientID, false);
                result = new { Result = "true" };
            }
            catch (Exception ex)
            {
                BaseLogHandler.LogError(ex.Message, true, ex, System.Reflection.MethodBase.GetCurrentMethod());
                result = new { Result = ex.Message };
            }

            return result;
        }

        /// <summary>
        /// Updates the Jalritia extension
        /// </summary>
        /// <param name="dsID">Data Source ID</param>
        /// <param name="jsonResult">JSON Result</param>
        private void UpdateJalritiaExtension(string dsID, Dictionary<string, object> jsonResult)
        {
            // First throws InvalidOperationException when no connection has this id. Only a
            // connection whose plugin UID equals this fixed identifier goes on to the overload,
            // which receives a new extension and the intermediate connection string.
            bool isJalritiaConnection = DashboardObject.Connections.First(i => i.Id == dsID).PluginUID.ToString() == "60da598b-b8f2-4d30-8615-b6f9b11a7d29";
            JalritiaExtension jalritiaExtension = null;
            string connectionString = null;

            if (isJalritiaConnection)
            {
                jalritiaExtension = new JalritiaExtension();
                connectionString = GetConnectionString();
                UpdateJalritiaExtension(jsonResult, jalritiaExtension, connectionString, dsID);
            }
        }

        #region Extraction

        /// <summary>
        /// Gets the connection string
        /// </summary>
        /// <returns>Connection String</returns>
        private string GetConnectionString()
        {
            // Uses the same settings check and decryption as ProcessExtractDesigner, and throws
            // when the intermediate database settings are unavailable.
            var inMemoryDBConnection = GetIntermediateDBConnectionData();
            if (!(inMemoryDBConnection.Status && inMemoryDBConnection.ApiStatus && inMemoryDBConnection.Data != null))
            {
                throw new Exception("Intermediate DB connection information is empty");
            }

            return new Syncfusion.Server.Base.Encryption.TokenCryptography().Decrypt((inMemoryDBConnection.Data as ApiIntermediateDBSettings).ConnectionString, Syncfusion.Server.Base.Encryption.EncryptionKeyLength.HashSize256);
        }

        #endregion
    }
}

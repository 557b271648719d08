/*
 * Converts a stored dashboard container into the web DOM DashboardInfo used by the designer. It
 * copies the dashboard properties and each data set's tables, fields, joins and expressions, then
 * adds one data-source entry per connection with provider-specific connection details, and finally
 * the refresh settings. PortDashboardContainerToDashboardInfo drives the whole conversion and
 * calls the small mapping helpers below to translate Base.Serialization enum values into their
 * Web.Serialization counterparts. A dictionary keyed by data source Id is filled while data sets
 * are built and read later to give each connection its original SourceConnection, so data sets
 * must be processed before connections.
 */
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Data;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Web.Serialization.Helpers;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources;
using System;
using System.Collections.Generic;
using System.Linq;
using OAuthConnectionData = Syncfusion.Dashboard.Web.Serialization.Model.DataSources.OAuthConnectionData;
using SalesForceModel = Syncfusion.Dashboard.Web.Serialization.Model.DataSources.SalesForceModel;

namespace Syncfusion.Dashboard.Service.Base
{
    public partial class DashboardDesignerHelper
    {
        /// <summary>
        /// Appends to info rather than replacing anything: one DashboardProperties entry, one
        /// DataSet per selected data source and one DataSource per selected connection, so info's
        /// lists must already exist. A null or empty datasourceId selects everything; otherwise
        /// both data sources and connections are filtered by exact Id, e.g. "ds1" keeps only
        /// entries whose Id is "ds1".
        /// </summary>
        private void PortDashboardContainerToDashboardInfo(Web.Serialization.Model.DOM.Data.DashboardInfo info, DashboardContainer container, string datasourceId = null)
        {
            DashboardProperties dashProps = new DashboardProperties() { Name = container.Name, EnableComments = container.EnableComment, Description = container.Description };
            // The null-conditional Count comparison is false when ParameterColumns is null, so
            // dashProps.ParameterColumns stays unset rather than becoming an empty list when there
            // are no parameter columns.
            if (container.ParameterColumns?.Count > 0)
            {
                dashProps.ParameterColumns = new List<Web.Serialization.Model.DOM.Data.ParameterColumn>();
                foreach (Core.DataSources.ParameterColumn item in container.ParameterColumns)
                {
                    Web.Serialization.Model.DOM.Data.ParameterColumn param = new Web.Serialization.Model.DOM.Data.ParameterColumn();
                    param.DatasourceId = item.DatasourceId;
                    param.ColumnList = new List<Web.Serialization.Model.DOM.Data.ParameterColumnItem>();
                    // Each item's column type, date format and summary type pass through extension
                    // converters into their DOM equivalents; item.ColumnList must be non-null for
                    // this loop.
                    foreach (Core.DataSources.ParameterColumnItem i in item.ColumnList)
                    {
                        Web.Serialization.Model.DOM.Data.ParameterColumnItem paramItem = new Web.Serialization.Model.DOM.Data.ParameterColumnItem
                        {
                            ColumnName = i.ColumnName,
                            ColumnType = i.ColumnType.ToColumnTypeDOM(),
                            MatchText = i.MatchText,
                            DateFormat = i.DateFormat.ToDateTimeFormatFromFunctionType(),
                            SummaryType = i.SummaryType.FuncTypeToSummaryType()
                        };
                        param.ColumnList.Add(paramItem);
                    }
                    dashProps.ParameterColumns.Add(param);
                }
            }
            // The properties entry is added whether or not any parameter columns were found.
            info.DashboardProperties.Add(dashProps);
            // Maps data source Id to its OriginalDataSource; filled in the data set loop and read
            // in the connection loop to choose how connection properties are built.
            Dictionary<string, object> sqlDatasources = new Dictionary<string, object>();
            // Where is lazy, so datasources is re-evaluated every time it is enumerated, including
            // the FirstOrDefault lookups inside the connection loop.
            var datasources = string.IsNullOrEmpty(datasourceId) ? container.DataSources :
                container.DataSources.Where(i => i.Id == datasourceId);
            foreach (Core.DataSources.DataSource item in datasources)
            {
                Web.Serialization.Model.DOM.Data.DataSet dataSet = new Web.Serialization.Model.DOM.Data.DataSet() { Name = item.Name, Id = item.Id, PublishId = item.PublishId };
                // Only the first data source with a given Id is recorded, so a duplicate Id is
                // skipped instead of making Dictionary.Add throw. Data sources without an
                // OriginalDataSource are never recorded, and their connections take the generic
                // branch later.
                if (!sqlDatasources.ContainsKey(item.Id) && item.OriginalDataSource != null)
                {
                    sqlDatasources.Add(item.Id, item.OriginalDataSource);
                }
                // Each main filter becomes one initial filter entry; the owning data source is
                // passed along with the field.
                foreach (DataSourceField i in item.MainFilters)
                {
                    dataSet.InitialFilterInfo.Add(GenerateInitialfilterSchemaFromDataSourceField(i, item));
                }
                // Each source table becomes one DOM table plus the fields returned by
                // GetFieldsFromTable; IsView is true only for DataSourceViewTable instances.
                item.Tables.ForEach(t =>
                {
                    Web.Serialization.Model.DOM.Data.Table table = new Web.Serialization.Model.DOM.Data.Table()
                    {
                        Columns = GetTableColumns(t),
                        Name = t.Name,
                        Schema = t.Schema,
                        Id = t.Id,
                        IsView = t is DataSourceViewTable,
                        IsShared = t.IsShared,
                        SourceId = t.SourceId,
                        DisplayName = t.Alias,
                        NestedColumnInfo = GetNestedColumns(t)
                    };
                    // Only DataSourceProgrammabilityTable carries parameters; for any other table
                    // Parameters stays unset. Each parameter's Name is taken from its Id and its
                    // DataType from the type's ToString.
                    if (t is DataSourceProgrammabilityTable)
                    {
                        table.Parameters = new List<Web.Serialization.Model.DOM.Data.Parameter>();
                        foreach (DataSourceProgrammabilityParameter i in (t as DataSourceProgrammabilityTable).Parameters)
                        {
                            Web.Serialization.Model.DOM.Data.Parameter parameter = new Web.Serialization.Model.DOM.Data.Parameter()
                            {
                                DataType = i.Type.Type.ToString(),
                                Name = i.Id,
                                Value = i.Value.Value,
                                IsNull = i.IsNull
                            };
                            table.Parameters.Add(parameter);
                        }
                    }
                    // The null-conditional operators skip the add when the DataSet has no Tables
                    // or Fields list instead of throwing.
                    dataSet.Tables?.Add(table);
                    dataSet.Fields?.AddRange(GetFieldsFromTable(t));
                });
                // Join is created only when at least one relation exists, so a data set without
                // relations keeps Join unset.
                if (item.TableRelations != null && item.TableRelations.Count >= 1)
                {
                    dataSet.Join = new List<Web.Serialization.Model.DOM.Data.JoinInfo>();
                    item.TableRelations.ForEach(join =>
                    {
                        List<Web.Serialization.Model.DOM.Data.JoinField> joinFields = new List<Web.Serialization.Model.DOM.Data.JoinField>();
                        // Each element of the join condition becomes a JoinField. Value is copied
                        // only for value-based elements and is the empty string otherwise, e.g. a
                        // field-to-field comparison gets Value "".
                        foreach (var j in join.JoinOn.Elements)
                        {
                            joinFields.Add(new Web.Serialization.Model.DOM.Data.JoinField
                            {
                                Condition = GetConditionType(j.Operator),
                                IsValueChecked = j.Element.IsValueBased,
                                LeftField = j.Element.Field1.Id,
                                OperatorType = GetFunctionType(j.Element.Operator),
                                RightField = j.Element.Field2.Id,
                                Value = j.Element.IsValueBased ? j.Element.Value : string.Empty
                            });
                        }
                        dataSet.Join.Add(new Web.Serialization.Model.DOM.Data.JoinInfo()
                        {
                            JoinFields = joinFields,
                            JoinType = GetJoinType(join.Type),
                            LeftTable = join.LeftTableIdentifier,
                            RightTable = join.RightTableIdentifier
                        });
                    });
                }
                // Expressions are emitted twice: once in Expressions with the custom expression's
                // display text, and once as a Field so they sit alongside regular columns. The
                // Field's Name and DataField both use the expression name, while its Id is the
                // expression Id.
                if (item.Expressions != null && item.Expressions.Count != 0)
                {
                    dataSet.Expressions = new List<Web.Serialization.Model.DOM.Data.Expression>();
                    item.Expressions.ForEach(expressionField =>
                    {
                        dataSet.Expressions.Add(new Web.Serialization.Model.DOM.Data.Expression()
                        {
                            Name = expressionField.Name,
                            QueryExp = expressionField.SourceQueryField?.CustomExpression.DisplayText,
                        });
                        dataSet.Fields.Add(new Web.Serialization.Model.DOM.Data.Field()
                        {
                            Name = expressionField.Name,
                            DataField = expressionField.Name,
                            Id = expressionField.Id,
                            TypeName = expressionField.DesiredType.ToString(),
                            IsExpression = expressionField.SourceQueryField.IsExpressionField,
                            IsAggregatedExpression = expressionField.SourceQueryField.CustomExpression != null ? expressionField.SourceQueryField.CustomExpression.IsAggregation : false
                        });
                    });
                }
                // A data set is flagged as a code view only when it has exactly one table and that
                // table is a DataSourceCustomQueryTable, whose query text then goes to QueryText;
                // two tables leave IsCodeView false even if one is a custom query.
                if (item.Tables != null && item.Tables.Count == 1 && item.Tables?.FirstOrDefault() is DataSourceCustomQueryTable)
                {
                    dataSet.IsCodeView = true;
                    dataSet.QueryText = (item?.Tables?.FirstOrDefault() as DataSourceCustomQueryTable)?.CustomQuery;
                }

                info.DataSets.Add(dataSet);
            }
            // Connections are filtered by the same id as data sources, so with datasourceId set a
            // connection is kept only when its Id equals the data source's Id.
            var connections = string.IsNullOrEmpty(datasourceId) ? container.Connections :
                container.Connections.Where(i => i.Id == datasourceId);
            foreach (var connection in connections)
            {
                // Identity parameters are read as a string dictionary; the constructions below
                // check each key with ContainsKey and fall back to an empty string when it is
                // missing.
                var connectionParams = connection.GetIdentityParameters();
                // Connections are matched to data sources by Name first, then by Id. If neither
                // matches, dataSource is null and reading its Permission below throws.
                Core.DataSources.DataSource dataSource = datasources.FirstOrDefault(f => f.Name == connection.Name) ?? datasources.FirstOrDefault(f => f.Id == connection.Id);
                Web.Serialization.Model.Connection.ConnectionProperties conn = null;
                // A recorded original data source that is a SourceConnection selects the first
                // branch; a missing entry or any other type builds properties from the
                // connection's own parameters.
                SourceConnection sql = sqlDatasources.ContainsKey(connection.Id) ? sqlDatasources[connection.Id] as SourceConnection : null;
                if (sql != null)
                {
                    // This path sets only DataProvider, from the source's ProviderType, and
                    // CommandTimeout. ConnectionString, credentials and server stay unset here and
                    // are filled only by the SQL extraction branch further down.
                    conn = new Web.Serialization.Model.Connection.ConnectionProperties()
                    {
                        DataProvider = sql.ProviderType.ToString(),
                        CommandTimeout = connectionParams.ContainsKey("CommandTimeout")
                        ? connectionParams["CommandTimeout"] : "",
                    };
                }
                else
                {
                    // DataProvider comes from connection.Tag when set, else from
                    // GetDataPrividerName applied to the connection's runtime type name.
                    // IntegratedSecurity goes through bool.Parse, so the stored value must read
                    // "True" or "False" in any case, or a FormatException is thrown.
                    conn = new Web.Serialization.Model.Connection.ConnectionProperties()
                    {
                        ConnectionString = connection.GetOriginalConnectionString(),
                        DataProvider = connection.Tag != null ? connection.Tag.ToString() : GetDataPrividerName(connection.GetType().Name),
                        IntegratedSecurity = connectionParams.ContainsKey("IntegratedSecurity")
                        ? bool.Parse(connectionParams["IntegratedSecurity"]) : false,
                        UserName = connectionParams.ContainsKey("UserName")
                        ? connectionParams["UserName"] : "",
                        PassWord = connectionParams.ContainsKey("Password")
                        ? connectionParams["Password"] : "",
                        Port = connectionParams.ContainsKey("Port")
                        ? connectionParams["Port"] : "",
                        ServerName = connectionParams.ContainsKey("ServerName")
                        ? connectionParams["ServerName"] : "",
                        Database = connectionParams.ContainsKey("Database")
                        ? connectionParams["Database"] : "",
                        CommandTimeout = connectionParams.ContainsKey("CommandTimeout")
                        ? connectionParams["CommandTimeout"] : ""
                    };
                }
                // CanWrite copies the matched data source's permission when there is one and
                // defaults to true when Permission is null.
                PermissionEntity permissionEntity = new PermissionEntity();
                if (dataSource.Permission != null)
                {
                    permissionEntity.CanWrite = dataSource.Permission.CanWrite;
                }
                else
                {
                    permissionEntity.CanWrite = true;
                }
                // SecurityType is "None" for SourceConnection-backed entries, "Integrated" when
                // integrated security parsed true, and empty otherwise; the branches below may
                // overwrite it.
                Web.Serialization.Model.DataSources.DataSource datasource = new Web.Serialization.Model.DataSources.DataSource
                {
                    Name = connection.Name,
                    Id = connection.Id,
                    ConnectionProperties = conn,
                    SecurityType = sql != null ? "None" : conn.IntegratedSecurity ? "Integrated" : "",
                    Permission = permissionEntity
                };
                // The file name, original file name and CSV header flag are read from the File of
                // the recorded SourceConnection.
                if (datasource.ConnectionProperties.DataProvider == "File")
                {
                    datasource.FileName = sql.File.FileName;
                    datasource.OriginalFileName = sql.File.OriginalFileName;
                    datasource.IsCSVFirstRowHeader = sql.File.IsCSVFirstRowHeader;
                }
                // For the SQL-family providers, extraction ConnectionParameters mark the entry as
                // Extract mode and supply its connection properties by parsing the extraction
                // connection string; without them the mode is Live and the properties stay as
                // built above.
                if (IsSQLDataProvider(datasource.ConnectionProperties.DataProvider))
                {
                    if (sql?.ConnectionParameters != null)
                    {
                        datasource.ExtractionParams = new ConnectionPrametersForExtraction()
                        {
                            ConnectionString = sql?.ConnectionParameters?.ConnectionString,
                            ExtractionModeDetails = sql?.ConnectionParameters?.ExtractionModeDetails,
                        };
                        // Splits the connection string on ';', skips blank segments and splits
                        // each remaining one on its first '=' only, so values containing '=' stay
                        // whole and segments without '=' are dropped. Example:
                        // "Server=db1;Password=a=b;" gives Server→db1 and Password→a=b. Keys keep
                        // their original case and spacing, so the lookups below are
                        // case-sensitive, and a repeated key makes Dictionary.Add throw.
                        string[] s = sql?.ConnectionParameters?.ConnectionString.Split(';');
                        Dictionary<string, string> props = new Dictionary<string, string>();
                        for (int i = 0; i < s.Length; i++)
                        {
                            if (!string.IsNullOrWhiteSpace(s[i]))
                            {
                                string[] value = s[i].Split(new[] { '=' }, 2);
                                if (value.Length == 2)
                                {
                                    props.Add(value[0], value[1]);
                                }
                            }
                        }
                        // Oracle strings are read with upper-case keys. DATA SOURCE is split on
                        // ':' into server and port, e.g. "host1:1521" gives ServerName "host1" and
                        // Port "1521", and a value without ':' leaves Port null. Database comes
                        // from the extraction parameters, not from the string.
                        if (datasource.ConnectionProperties.DataProvider.ToLower() == "oracle")
                        {
                            var split = props.ContainsKey("DATA SOURCE") ? props["DATA SOURCE"].Split(':') : null;
                            datasource.ConnectionProperties.ConnectionString = sql?.ConnectionParameters?.ConnectionString;
                            datasource.ConnectionProperties.ServerName = split != null ? split[0] : null;
                            datasource.ConnectionProperties.Database = sql?.ConnectionParameters?.Database;
                            datasource.ConnectionProperties.UserName = props.ContainsKey("USER ID") ? props["USER ID"] : null;
                            datasource.ConnectionProperties.PassWord = props.ContainsKey("PASSWORD") ? props["PASSWORD"] : null;
                            datasource.ConnectionProperties.Port = split != null && split.Length > 1 ? split[1] : null;
                            // The refresh interval is taken from the refrehSettings of the first
                            // selected table in the extraction details.
                            datasource.RefreshInterval = sql.ConnectionParameters?.ExtractionModeDetails?.SelectedTables[0]?.refrehSettings;
                        }
                        else
                        {
                            datasource.ConnectionProperties.ConnectionString = sql?.ConnectionParameters?.ConnectionString;
                            // Other SQL providers try alternative key spellings in order: Data
                            // Source, Host, then Server for the server; Initial Catalog, then
                            // Database for the database. User Id, Username and User ID are tried
                            // in that order for the user.
                            datasource.ConnectionProperties.ServerName = props.ContainsKey("Data Source") ? props["Data Source"] : props.ContainsKey("Host") ? props["Host"] : props.ContainsKey("Server") ? props["Server"] : null;
                            datasource.ConnectionProperties.Database = props.ContainsKey("Initial Catalog") ? props["Initial Catalog"] : props.ContainsKey("Database") ? props["Database"] : null;
                            // "SSPI" in any case counts as true; any other value goes through
                            // bool.Parse, so "true" and "false" work and other text throws
                            // FormatException.
                            datasource.ConnectionProperties.IntegratedSecurity = props.ContainsKey("Integrated Security") ? (props["Integrated Security"].Equals("SSPI", StringComparison.OrdinalIgnoreCase) || bool.Parse(props["Integrated Security"])) : false;
                            datasource.ConnectionProperties.UserName = props.ContainsKey("User Id") ? props["User Id"] : props.ContainsKey("Username") ? props["Username"] : props.ContainsKey("User ID") ? props["User ID"] : null;
                            datasource.ConnectionProperties.PassWord = props.ContainsKey("Password") ? props["Password"] : null;
                            datasource.ConnectionProperties.Port = props.ContainsKey("Port") ? props["Port"] : null;
                            datasource.RefreshInterval = sql.ConnectionParameters?.ExtractionModeDetails?.SelectedTables[0]?.refrehSettings;
                        }
                        // Extract entries get an empty SecurityType and Mode "Extract", replacing
                        // the security type chosen when the entry was built.
                        datasource.SecurityType = "";
                        datasource.Mode = "Extract";
                    }
                    else
                    {
                        datasource.Mode = "Live";
                    }
                }
                // OData entries read Url, MaxRows, ServiceName and ServiceId from the identity
                // parameters through the indexer, so each key must exist, and MaxRows must parse
                // as an int.
                if (datasource.ConnectionProperties.DataProviderType == Web.Serialization.Model.DataSources.Common.ProviderType.OData)
                {
                    datasource.WebUrl = connectionParams["Url"];
                    datasource.Rows = int.Parse(connectionParams["MaxRows"]);
                    datasource.OAuthConnection = new OAuthConnectionData()
                    {
                        Provider = Web.Serialization.Model.DataSources.Common.ProviderType.OData.ToString(),
                        Service = connectionParams["ServiceName"],
                        ServiceId = connectionParams["ServiceId"]
                    };
                }
                // WEB entries copy the SourceConnection's web parameters. Method, data format,
                // body type and refresh interval go through the mapping helpers below, and
                // parameters and headers through PortXMLKeyValuePairToDOM. SecurityType is
                // replaced by the authentication type name, and OAuthConnection stays null when
                // the source has none.
                if (datasource.ConnectionProperties.DataProvider == "WEB")
                {
                    datasource.WebUrl = sql.WebConnectParameters.Url;
                    datasource.Username = sql.WebConnectParameters.UserName;
                    datasource.Password = sql.WebConnectParameters.Password;
                    datasource.Pages = sql.WebConnectParameters.Pages;
                    datasource.RawData = sql.WebConnectParameters.RawData;
                    datasource.SecurityType = sql.WebConnectParameters.AuthenticationType.ToString();
                    datasource.Parameters = PortXMLKeyValuePairToDOM(sql.WebConnectParameters.Parameters);
                    datasource.Headers = PortXMLKeyValuePairToDOM(sql.WebConnectParameters.Headers);
                    datasource.MethodType = GetMethodType(sql.WebConnectParameters.MethodType).ToString();
                    datasource.DataFormat = GetDateFormat(sql.WebConnectParameters.DataFormat).ToString();
                    datasource.BodyType = GetWebRequestBodyType(sql.WebConnectParameters.BodyType).ToString();
                    datasource.RefreshInterval = GetRefreshInterval(sql.WebConnectParameters.RefreshInterval).ToString();
                    datasource.ProviderType = sql.WebConnectParameters.ProviderType;
                    datasource.Rows = sql.WebConnectParameters.Rows;
                    datasource.DomainURL = sql.WebConnectParameters.DomainURL;
                    datasource.IsJQL = sql.WebConnectParameters.IsJQL;
                    datasource.JQLQuery = sql.WebConnectParameters.JQLQuery;
                    datasource.IsCustomField = sql.WebConnectParameters.IsCustomField;
                    datasource.CustomField = sql.WebConnectParameters.CustomField;
                    datasource.OAuthConnection = sql.WebConnectParameters.OAuthConnection == null ? null : new OAuthConnectionData()
                    {
                        Provider = sql.WebConnectParameters.OAuthConnection.Provider.ToString(),
                        Service = sql.WebConnectParameters.OAuthConnection.Service,
                        ServiceId = sql.WebConnectParameters.OAuthConnection.ServiceId
                    };
                }
                else if (datasource.ConnectionProperties.DataProviderType == Web.Serialization.Model.DataSources.Common.ProviderType.MongoDB)
                {
                    // MongoDB entries copy server, database, authentication database and
                    // credentials; IsIntegrated mirrors the SCRAM flag, and Port and
                    // RefreshInterval are stored as strings.
                    datasource.ServerName = sql.MongoDBConnectionParameters.ServerName;
                    datasource.Port = sql.MongoDBConnectionParameters.Port.ToString();
                    datasource.IsIntegrated = sql.MongoDBConnectionParameters.IsScramAuthEnabled;
                    datasource.Database = sql.MongoDBConnectionParameters.Database;
                    datasource.AuthenticationDatabase = sql.MongoDBConnectionParameters.AuthenticationDatabase;
                    datasource.Username = sql.MongoDBConnectionParameters.Username;
                    datasource.RefreshInterval = sql.MongoDBConnectionParameters.RefreshInterval.ToString();
                    datasource.Password = sql.MongoDBConnectionParameters.Password;
                    datasource.Provider = sql.MongoDBConnectionParameters.DataProviderType.ToString();
                }
                else if (datasource.ConnectionProperties.DataProviderType == Web.Serialization.Model.DataSources.Common.ProviderType.Salesforce)
                {
                    // OAuthConnection stays null when the Salesforce parameters carry none;
                    // Provider is set from the connection's provider type name.
                    datasource.OAuthConnection = sql.SalesForceConnectParameters.OAuthConnection == null ? null : new OAuthConnectionData()
                    {
                        Provider = sql.SalesForceConnectParameters.OAuthConnection.Provider.ToString(),
                        Service = sql.SalesForceConnectParameters.OAuthConnection.Service,
                        ServiceId = sql.SalesForceConnectParameters.OAuthConnection.ServiceId
                    };
                    datasource.Provider = datasource.ConnectionProperties.DataProviderType.ToString();
                    // QueryMode is converted by name with case-insensitive Enum.Parse, so the
                    // source value's name must exist in the web QueryMode enum. Fields and Object
                    // are converted only when non-null and are null otherwise.
                    datasource.SalesForceConnection = new SalesForceModel()
                    {
                        SoqlQuery = sql.SalesForceConnectParameters.SalesForceConnection.SoqlQuery,
                        QueryMode = (Web.Serialization.Model.DataSources.QueryMode)Enum.Parse(typeof(Web.Serialization.Model.DataSources.QueryMode), sql.SalesForceConnectParameters.SalesForceConnection.QueryMode.ToString(), true),
                        Fields = sql.SalesForceConnectParameters.SalesForceConnection.Fields == null ? null : PortSalesForceConnectionFields(sql.SalesForceConnectParameters.SalesForceConnection.Fields),
                        Object = sql.SalesForceConnectParameters.SalesForceConnection.Object == null ? null : PortSalesForceConnectionObjects(sql.SalesForceConnectParameters.SalesForceConnection.Object),
                        RefreshInterval = sql.SalesForceConnectParameters.SalesForceConnection.RefreshInterval.ToString()
                    };
                }
                // One entry is added per selected connection, in connection order.
                info.DataSources.Add(datasource);
            }
            // Refresh settings are copied only when present; otherwise info.RefreshSettingInfo
            // keeps whatever it already held.
            if (container.RefreshSettings != null)
            {
                info.RefreshSettingInfo = container.RefreshSettings.ToDOMautoRefreshSetting();
            }
        }

        /// <summary>
        /// Returns true for exactly eleven provider names, compared after ToLower, so "PostgreSQL"
        /// matches "postgresql"; "File" and "WEB" are not among them. dataProvider must be
        /// non-null.
        /// </summary>
        private bool IsSQLDataProvider(string dataProvider)
        {
            return (dataProvider.ToLower() == "sql" || dataProvider.ToLower() == "postgresql" || dataProvider.ToLower() == "oracle" || dataProvider.ToLower() == "mysql" || dataProvider.ToLower() == "mariadb" || dataProvider.ToLower() == "memsql" || dataProvider.ToLower() == "amazonauroramysql" || dataProvider.ToLower() == "amazonaurorapostgresql" || dataProvider.ToLower() == "googlecloudmysql" || dataProvider.ToLower() == "googlecloudpostgresql" || dataProvider.ToLower() == "azuresqldatawarehouse");
        }

        /// <summary>
        /// Copies each field's name and label into a new list in the same order; the caller passes
        /// only a non-null list.
        /// </summary>
        private List<Web.Serialization.Model.DataSources.SalesForceFields> PortSalesForceConnectionFields(List<Syncfusion.Dashboard.Base.Serialization.SalesForceFields> fields)
        {
            List<Web.Serialization.Model.DataSources.SalesForceFields> sourceFields = new List<Web.Serialization.Model.DataSources.SalesForceFields>();
            fields.ForEach(item => sourceFields.Add(new Web.Serialization.Model.DataSources.SalesForceFields { FieldName = item.FieldName, Label = item.Label }));
            return sourceFields;
        }

        /// <summary>
        /// Builds a new web object carrying only the label and object name.
        /// </summary>
        private Web.Serialization.Model.DataSources.SalesForceObjects PortSalesForceConnectionObjects(Syncfusion.Dashboard.Base.Serialization.SalesForceObjects sObject)
        {
            return new Web.Serialization.Model.DataSources.SalesForceObjects { Label = sObject.Label, ObjectName = sObject.ObjectName };
        }

        /// <summary>
        /// Maps by matching case; any value not listed falls back to Parameters.
        /// </summary>
        private Web.Serialization.Model.DataSources.Common.WebRequestBodyType GetWebRequestBodyType(Syncfusion.Dashboard.Base.Serialization.WebRequestBodyType bodyType)
        {
            var webreqbody = Web.Serialization.Model.DataSources.Common.WebRequestBodyType.Parameters;
            switch (bodyType)
            {
                case Syncfusion.Dashboard.Base.Serialization.WebRequestBodyType.Parameters: webreqbody = Web.Serialization.Model.DataSources.Common.WebRequestBodyType.Parameters;
                    break;
                case Syncfusion.Dashboard.Base.Serialization.WebRequestBodyType.Raw: webreqbody = Web.Serialization.Model.DataSources.Common.WebRequestBodyType.Raw;
                    break;
            }            
            return webreqbody;
        }
        /// <summary>
        /// Maps each of the ten listed intervals to the same-named web value; any other value falls
        /// back to SecondsInterval.
        /// </summary>
        private Web.Serialization.Model.DataSources.Common.RefreshInterval GetRefreshInterval(Syncfusion.Dashboard.Base.Serialization.RefreshInterval refreshInterval)
        {
            var refInterval = Web.Serialization.Model.DataSources.Common.RefreshInterval.SecondsInterval;
            switch (refreshInterval)
            {
                case Syncfusion.Dashboard.Base.Serialization.RefreshInterval.SecondsInterval: refInterval = Web.Serialization.Model.DataSources.Common.RefreshInterval.SecondsInterval;
                    break;
                case Syncfusion.Dashboard.Base.Serialization.RefreshInterval.MinutesInterval: refInterval = Web.Serialization.Model.DataSources.Common.RefreshInterval.MinutesInterval;
                    break;
                case Syncfusion.Dashboard.Base.Serialization.RefreshInterval.DailyInterval: refInterval = Web.Serialization.Model.DataSources.Common.RefreshInterval.DailyInterval;
                    break;
                case Syncfusion.Dashboard.Base.Serialization.RefreshInterval.WeeklyInterval: refInterval = Web.Serialization.Model.DataSources.Common.RefreshInterval.WeeklyInterval;
                    break;
                case Syncfusion.Dashboard.Base.Serialization.RefreshInterval.HourlyInterval: refInterval = Web.Serialization.Model.DataSources.Common.RefreshInterval.HourlyInterval;
                    break;
                case Syncfusion.Dashboard.Base.Serialization.RefreshInterval.MonthlyInterval: refInterval = Web.Serialization.Model.DataSources.Common.RefreshInterval.MonthlyInterval;
                    break;
                case Syncfusion.Dashboard.Base.Serialization.RefreshInterval.YearlyInterval: refInterval = Web.Serialization.Model.DataSources.Common.RefreshInterval.YearlyInterval;
                    break;
                case Syncfusion.Dashboard.Base.Serialization.RefreshInterval.CronExpression: refInterval = Web.Serialization.Model.DataSources.Common.RefreshInterval.CronExpression;
                    break;
                case Syncfusion.Dashboard.Base.Serialization.RefreshInterval.RepeatFrequency: refInterval = Web.Serialization.Model.DataSources.Common.RefreshInterval.RepeatFrequency;
                    break;
                case Syncfusion.Dashboard.Base.Serialization.RefreshInterval.RepeatFrequencyMonthly: refInterval = Web.Serialization.Model.DataSources.Common.RefreshInterval.RepeatFrequencyMonthly;
                    break;
            }          
            return refInterval;
        }

        /// <summary>
        /// Maps Json and Xml to the same-named web values; any other value falls back to Json.
        /// </summary>
        private Web.Serialization.Model.DataSources.Common.DataFormat GetDateFormat(Syncfusion.Dashboard.Base.Serialization.DataFormat dateFormat)
        {
            var dataFormat = Web.Serialization.Model.DataSources.Common.DataFormat.Json;
            switch (dateFormat)
            {
                case Syncfusion.Dashboard.Base.Serialization.DataFormat.Json: dataFormat = Web.Serialization.Model.DataSources.Common.DataFormat.Json;
                    break;
                case Syncfusion.Dashboard.Base.Serialization.DataFormat.Xml: dataFormat = Web.Serialization.Model.DataSources.Common.DataFormat.Xml;
                    break;
            }
            return dataFormat;
        }

        /// <summary>
        /// Maps Get and Post to the same-named web values; any other method value falls back to
        /// Get.
        /// </summary>
        private Web.Serialization.Model.DataSources.Common.MethodType GetMethodType(Syncfusion.Dashboard.Base.Serialization.MethodType method)
        {
            var methodType = Web.Serialization.Model.DataSources.Common.MethodType.Get;
            switch (method)
            {
                case Syncfusion.Dashboard.Base.Serialization.MethodType.Get: methodType = Web.Serialization.Model.DataSources.Common.MethodType.Get;
                    break;
                case Syncfusion.Dashboard.Base.Serialization.MethodType.Post: methodType = Web.Serialization.Model.DataSources.Common.MethodType.Post;
                    break;
            }
            return methodType;
        }

    }
}

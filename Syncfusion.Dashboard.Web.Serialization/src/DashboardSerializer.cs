/*
 * Turns a DashboardContainer built by the web designer into the serializable objects of the main
 * dashboard format: title and description, a settings collection with refresh, parameter-column
 * and master–slave filter data, one DataSource per connected data source (connection settings,
 * schema tables, initial filters and table joins), and a grid layout made from widget reports.
 * FillXmlSerializableObject drives the work in a fixed order and each Wrap step fills one public
 * or internal property that later steps or callers read. Static helpers build dialect-specific
 * quoted column keys and connection strings, resolve host names to IPv4 addresses, and encrypt
 * server names, credentials and connection strings before they are stored.
 */
using Newtonsoft.Json;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.DataSources;
using Syncfusion.Dashboard.Base.Serialization.Dashboard;
using Syncfusion.Dashboard.Core.AutoRefreshConfiguration;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Web.OAuth.Configuration;
using Syncfusion.Dashboard.Web.Serialization.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;
using DataSource = Syncfusion.Dashboard.Base.Serialization.DataSource;
using DataSourceSerialization = Syncfusion.Dashboard.Core.DataSources;
using ParameterColumn = Syncfusion.Dashboard.Base.Serialization.ParameterColumn;
using ParameterColumnItem = Syncfusion.Dashboard.Base.Serialization.ParameterColumnItem;
using JoinType = Syncfusion.Dashboard.Core.Connection.JoinType;

namespace Syncfusion.Dashboard.Web.Serialization
{
    /// <summary>
    /// GenerateLayoutFileInformations
    /// </summary>
    public class DashboardSerializer
    {
        /// <summary>
        /// GetDashboardLayoutInfo
        /// </summary>
        internal DashboardLayout DashboardLayout { get; set; }

        /// <summary>
        /// GetFilterLayoutInfo
        /// </summary>
        internal FilterLayoutSerializer filterLayout { get; set; }

        /// <summary>
        /// GetTitleAndDesciption
        /// </summary>
        internal SettingsWithTitle SettingWithTitle { get; set; }

        /// <summary>
        /// GetDashboardSettings
        /// </summary>
        internal List<DashboardParameter> DashboardParameters { get; set; }

        /// <summary>
        /// GetUserFilterParameters
        /// </summary>
        internal List<DashboardParameterUserFilter> DashboardParameterUserFilters { get; set; }

        /// <summary>
        /// GetReportItemsInfo
        /// </summary>
        internal Report Report { get; set; }

        /// <summary>
        /// GetTreeviewSchemaInfo
        /// </summary>
        public DataSourceCollection DataSources { get; set; }

        /// <summary>
        /// Set to an empty DataSource by the constructor; WrapDataSource builds its own DataSource
        /// objects and adds them to DataSources instead.
        /// </summary>
        internal DataSource DataSource { get; set; }

        /// <summary>
        /// GetWidgetsSettings
        /// </summary>
        public DashboardContainer DashboardObject { get; set; }

        /// <summary>
        /// InitisalFilters
        /// </summary>
        internal List<Syncfusion.Dashboard.Web.Serialization.Model.DataSources.MasterSlaveFilter.MasterSlaveFilterAction> filterData { get; set; }

        /// <summary>
        /// WidgetSerializer Sets the widgetSerializer
        /// </summary>
        internal WidgetSerializer widgetSerializer { get; set; }

        /// <summary>
        /// Identifier given to the constructor; GetJalritiaConnectionParameter copies it into the
        /// connection parameters as UserId.
        /// </summary>
        private string UserId { get; set; }

        /// <summary>
        /// Connection string given to the constructor; GetJalritiaConnectionParameter stores it
        /// as-is, without passing it through EncryptConnectionString.
        /// </summary>
        private string ConnectionString { get; set; }

        /// <summary>
        /// CommandTimeout used by every connection builder when the identity parameters carry no
        /// "CommandTimeout" entry.
        /// </summary>
        private static int defaultCommandTimeout = 300;

        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardSerializer"/> class.
        /// </summary>
        public DashboardSerializer(DashboardContainer dashboardObject, string id = null, string connectionString = null)
        {
            // Every collection-typed member is created here so the Wrap methods can add to them
            // without null checks; widgetSerializer and filterData stay null until set later.
            DashboardObject = dashboardObject;
            DataSources = new DataSourceCollection();
            DataSource = new DataSource();
            DashboardLayout = new DashboardLayout();
            Report = new Report();
            SettingWithTitle = new SettingsWithTitle();
            DashboardParameters = new List<DashboardParameter>();
            DashboardParameterUserFilters = new List<DashboardParameterUserFilter>();
            filterLayout = new FilterLayoutSerializer();
            // The id and connection string are kept only for the Jalritia connection path.
            UserId = id;
            ConnectionString = connectionString;
        }

        /// <summary>
        /// GenerateDashboardFileInformations
        /// </summary>
        /// <param name="widgetJson">widgetJson</param>
        public void FillXmlSerializableObject(string widgetJson)
        {
            // Title and culture info come first; WrapSettingsCollection then reads filterData, so
            // a caller that wants master–slave filter actions must assign filterData before
            // calling this method, or an empty list is written.
            WrapTitleAndDescription();
            WrapSettingsCollection();
            // Data sources are wrapped before the widget serializer exists, so connection and
            // schema data are ready independently of the widget JSON.
            WrapDataSources();
            // The widget serializer must be created before WrapDashboardLayout, which reads its
            // WidgetReportCollection to fill the layout.
            widgetSerializer = new WidgetSerializer(DashboardObject, widgetJson);
            WrapDashboardLayout();
        }

        /// <summary>
        /// Fixed grid of 6 rows by 12 columns on the desktop canvas; the dashboard name is used
        /// both as the layout id and as its title.
        /// </summary>
        internal void WrapDashboardLayout()
        {
            this.DashboardLayout.RowCount = 6;
            this.DashboardLayout.IsWidget = false;
            this.DashboardLayout.ColumnCount = 12;
            this.DashboardLayout.DashboardId = this.DashboardObject.Name;
            this.DashboardLayout.Title = this.DashboardObject.Name;
            // A null description is stored as an empty string so the layout always carries a
            // non-null value.
            this.DashboardLayout.Description = this.DashboardObject.Description == null ? string.Empty : this.DashboardObject.Description;
            this.DashboardLayout.CanvasLayout = "DesktopGridCanvas";
            // This is a lifted comparison: when widgetSerializer is null the null-conditional
            // yields null, the comparison is false and nothing is added; when it is set, any count
            // including zero passes and the grid-line canvas setting is still added.
            if (widgetSerializer?.WidgetReportCollection.Count >= 0)
            {
                CanvasSettings canvasSetting = new CanvasSettings
                {
                    ShowGridLines = true
                };
                this.DashboardLayout.SliderValues.Add(canvasSetting);
                // Each widget report contributes its DashboardItem to the layout in the order the
                // widget serializer produced them.
                foreach (Report widgetReport in widgetSerializer?.WidgetReportCollection)
                {
                    this.DashboardLayout.Layout.Add(widgetReport.DashboardItem);
                }
            }
        }

        /// <summary>
        /// Replaces the stored parameters only when a non-empty list is passed, so a null or empty
        /// argument leaves the constructor's empty list or an earlier value in place.
        /// </summary>
        internal void WrapDashboardParameter(List<DashboardParameter> dynamicQueryParameters, List<UserFilter> UserFilters)
        {
            if (dynamicQueryParameters != null && dynamicQueryParameters.Count > 0)
            {
                this.DashboardParameters = dynamicQueryParameters;
            }

            // The gate needs at least one user filter whose Column matches a parameter name; once
            // it passes, every filter flagged IsDashboardParameter is added, including ones whose
            // column matches no parameter.
            if (UserFilters != null && UserFilters.Count > 0 && UserFilters.Any(i => this.DashboardParameters.Any(j => j.ParameterName == i.Column)))
            {
                // Each added entry maps the user filter's column to ParameterName and carries its
                // selection state, mapping basis, mode and value mappings unchanged; repeated
                // calls keep appending to the same list.
                UserFilters.ForEach(i =>
                {
                    if (i.IsDashboardParameter)
                    {
                        this.DashboardParameterUserFilters.Add(new DashboardParameterUserFilter
                        {
                            UserFilterName = i.Name,
                            IsSelected = i.IsSelected,
                            ParameterName = i.Column,
                            UserFilterMappingBasedOn = i.BasedOn,
                            UserFilterModeAction = i.Mode,
                            UserFilterValueMappings = i.UserValueMappings
                        });
                    }
                });
            }
        }

        /// <summary>
        /// Builds a single Settings entry for the dashboard and stores it in a new collection on
        /// SettingWithTitle; nothing happens when DashboardObject is null.
        /// </summary>
        internal void WrapSettingsCollection()
        {
            if (DashboardObject != null)
            {
                var settingsCollection = new SettingsCollection();
                var settings = new Settings();
                // The same "Dashboard_" plus Id name is produced by WrapTitleAndDescription, which
                // keeps the settings and the title entry linked by name.
                settings.DashboardName = "Dashboard_" + this.DashboardObject.Id.ToString();
                // filterData is converted here; when it is null FilterTypeConverter returns an
                // empty list rather than null.
                settings.MasterSlaveFilterActions = FilterTypeConverter(this.filterData);
                settings.Id = this.DashboardObject.Id;
                settings.TitleProperties.Title = this.DashboardObject.Name;
                settings.TitleProperties.Description = this.DashboardObject.Description;
                settings.TitleProperties.EnableComment = this.DashboardObject.EnableComment;
                settings.DesignerBackground = "#FFFFFFFF";
                settings.RefreshSetting.AutoRefresh = this.DashboardObject.RefreshSettings.enableAutoRefresh;
                // A null interval gives 0; otherwise the text is parsed as a TimeSpan and
                // converted to whole seconds, for example "00:05:00" becomes 300.
                settings.RefreshSetting.Interval = this.DashboardObject.RefreshSettings.interval != null ? GetInterval(this.DashboardObject.RefreshSettings.interval) : 0;
                settings.RefreshSetting.IsLiveData = this.DashboardObject.RefreshSettings.enableClientCaching;
                settings.RefreshSetting.IsWidgetSpecific = this.DashboardObject.RefreshSettings.isRefreshWidget;
                settings.RefreshSetting.CheckForRowCount = this.DashboardObject.RefreshSettings.isRefreshRowCount;
                // Only widget ids are copied for widget-specific refresh; the other fields of each
                // AutoRefreshWidget are not carried over.
                if (this.DashboardObject.RefreshSettings.widgetCollection != null)
                {
                    foreach (AutoRefreshWidget widget in this.DashboardObject.RefreshSettings.widgetCollection)
                    {
                        settings.RefreshSetting.Widgets.Add(widget.widgetID);
                    }
                }

                // ParameterColumns stays at its Settings default unless the dashboard has at least
                // one parameter column group.
                if (this.DashboardObject.ParameterColumns.Count > 0)
                {
                    settings.ParameterColumns = new List<ParameterColumn>();
                    foreach (var serializedparam in this.DashboardObject.ParameterColumns)
                    {
                        var param = new ParameterColumn();
                        param.Columns = new List<ParameterColumnItem>();
                        // The data source display name is looked up by id; when no data source has
                        // that id the name is null while UniqueDataSourceName still holds the id.
                        param.DataSource = this.DashboardObject.DataSources.FirstOrDefault(i => i.Id == serializedparam.DatasourceId)?.Name;
                        param.UniqueDataSourceName = serializedparam.DatasourceId;
                        foreach (var parameter in serializedparam.ColumnList)
                        {
                            // Each column's type, date format and summary type strings are
                            // converted to enums by extension methods, so unrecognised text is
                            // handled by those converters, not here.
                            param.Columns.Add(new ParameterColumnItem
                            {
                                ColumnName = parameter.ColumnName,
                                ColumnType = parameter.ColumnType.ToColumnTypeEnum(),
                                MatchText = parameter.MatchText,
                                DateFormat = parameter.DateFormat.ToDateFormatEnum(),
                                MeasureSummaryType = parameter.SummaryType.ToSummaryTypeEnum()
                            });
                        }

                        settings.ParameterColumns.Add(param);
                    }
                }

                settingsCollection.Add(settings);
                SettingWithTitle.SettingCollection = settingsCollection;
            }
        }

        /// <summary>
        /// Parses with TimeSpan.Parse and truncates TotalSeconds to int; text that is not a
        /// TimeSpan throws FormatException, for example "01:30:00" returns 5400.
        /// </summary>
        public int GetInterval(string interval)
        {
            return (int)TimeSpan.Parse(interval).TotalSeconds;
        }

        /// <summary>
        /// Copies the web model's master–slave actions into the base filter types, one
        /// MasterSlaveFilterAction per master control and one FilterAction per connection.
        /// </summary>
        private List<MasterSlaveFilterAction> FilterTypeConverter(List<Syncfusion.Dashboard.Web.Serialization.Model.DataSources.MasterSlaveFilter.MasterSlaveFilterAction> filterData)
        {
            List<MasterSlaveFilterAction> filterActions = new List<MasterSlaveFilterAction>();
            if (filterData != null)
            {
                foreach (var masterFilter in filterData)
                {
                    List<Syncfusion.Dashboard.Base.Filter.FilterAction> filterConnections = new List<Syncfusion.Dashboard.Base.Filter.FilterAction>();
                    foreach (var actions in masterFilter.FilterActions)
                    {
                        List<FilterShell> filterCases = new List<FilterShell>();
                        foreach (var flterCases in actions.FilterCases)
                        {
                            // Only the captions of the source and target columns are kept; the
                            // target data source id is swapped for its name, which is null when no
                            // data source has that id.
                            var filtercase = new FilterShell()
                            {
                                SourceColumn = new ColumnAliasPair() { Caption = flterCases.SourceColumn.Caption },
                                TargetColumn = new ColumnAliasPair() { Caption = flterCases.TargetColumn.Caption },
                                TargetDataSource = this.DashboardObject.DataSources.FirstOrDefault(i => i.Id == flterCases.TargetDataSource)?.Name,
                                TargetDataSourceName = flterCases.TargetDataSourceName
                            };
                            filterCases.Add(filtercase);
                        }

                        // Slaves and the customisation flag are passed through unchanged, so the
                        // converted action keeps the same slave list object.
                        filterConnections.Add(new Syncfusion.Dashboard.Base.Filter.FilterAction()
                        {
                            FilterCases = filterCases,
                            FilterActionName = actions.FilterActionName,
                            Slaves = actions.Slaves,
                            IsFilterCasesCustomized = actions.IsFilterCasesCustomized
                        });
                    }

                    filterActions.Add(new MasterSlaveFilterAction()
                    {
                        MasterControlName = masterFilter.MasterControlName,
                        FilterActions = filterConnections
                    });
                }
            }

            return filterActions;
        }

        /// <summary>
        /// Records the current thread's culture name and the executing assembly's version so the
        /// saved file notes where it was produced.
        /// </summary>
        internal void WrapTitleAndDescription()
        {
            this.SettingWithTitle.Culture = Thread.CurrentThread.CurrentCulture.Name;
            this.SettingWithTitle.Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            this.SettingWithTitle.IsWebDesignerDashboard = true;
            if (DashboardObject != null)
            {
                // The title entry shares its "Dashboard_" plus Id name with the Settings entry
                // built in WrapSettingsCollection.
                var titleAndDescriptionCollection = new TitleAndDescriptionCollection();
                var titleAndDescription = new TitleAndDescription();
                titleAndDescription.DashboardName = "Dashboard_" + this.DashboardObject.Id.ToString();
                titleAndDescription.Title = this.DashboardObject.Name;
                titleAndDescription.Description = this.DashboardObject.Description;
                titleAndDescriptionCollection.Add(titleAndDescription);
                this.SettingWithTitle.TitleDescriptionCollection = titleAndDescriptionCollection;
            }
        }

        #region SerializerMethods
        /// <summary>
        /// Generates the key.
        /// </summary>
        /// <param name="connectiontype">The connectiontype.</param>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="schema">The schema.</param>
        /// <returns></returns>
        public static string GenerateKey(ConnectionProviderType connectiontype, OdbcDbmsType odbcType, string tableName, string columnName, string schema)
        {
            // Builds a dialect-quoted key that joins schema and table with an underscore as the
            // table part; for example SqlServer with schema "dbo", table "Orders", column "Id"
            // gives [dbo_Orders].[Id].
            var uniqueColumn = string.Empty;
            switch (connectiontype)
            {
                case ConnectionProviderType.SqlServer:
                    // With no column name the SqlServer key names the object itself as
                    // [schema].[table], for example [dbo].[Orders]; GetSQLConnectionParameter uses
                    // this form for stored procedure names.
                    if (string.IsNullOrEmpty(columnName))
                    {
                        uniqueColumn = "[" + schema + "].[" + tableName + "]";
                    }
                    else
                    {
                        uniqueColumn = "[" + schema + "_" + tableName + "].[" + columnName + "]";
                    }

                    break;
                case ConnectionProviderType.PostgreSQL:
                    // PostgreSQL uses double quotes, for example "dbo_Orders"."Id"; unlike
                    // SqlServer, an empty column still produces the column part.
                    uniqueColumn = "\"" + schema + "_" + tableName + "\".\"" + columnName + "\"";
                    break;
                case ConnectionProviderType.MySQL:
                    uniqueColumn = "`" + schema + "_" + tableName + "`.`" + columnName + "`";
                    break;
                case ConnectionProviderType.Odbc:
                    // For ODBC the bracket, backtick or double-quote style follows the server
                    // type; any server type not listed leaves the key empty.
                    switch (odbcType)
                    {
                        case OdbcDbmsType.MsSql:
                            uniqueColumn = "[" + schema + "_" + tableName + "].[" + columnName + "]";
                            break;

                        case OdbcDbmsType.MySql:
                            uniqueColumn = "`" + schema + "_" + tableName + "`.`" + columnName + "`";
                            break;

                        case OdbcDbmsType.Oracle:
                            uniqueColumn = "\"" + schema + "_" + tableName + "\".\"" + columnName + "\"";
                            break;

                        case OdbcDbmsType.Hive:
                            uniqueColumn = "[" + schema + "_" + tableName + "].[" + columnName + "]";
                            break;

                        case OdbcDbmsType.Exasol:
                            uniqueColumn = "`" + schema + "_" + tableName + "`.`" + columnName + "`";
                            break;
                    }

                    break;
                case ConnectionProviderType.Access:
                    // Access uses the same backtick style as MySQL.
                    uniqueColumn = "`" + schema + "_" + tableName + "`.`" + columnName + "`";
                    break;
                // Provider types with no case, such as Oracle in this overload, return the empty
                // initial value.
                default:

                    break;
            }

            return uniqueColumn;
        }

        /// <summary>
        /// Generates the key.
        /// </summary>
        /// <param name="connectiontype">The connectiontype.</param>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="schema">The schema.</param>
        /// <param name="odbcType">connectiontype</param>
        /// <returns></returns>
        public static string GenerateKey(string connectiontype, OdbcDbmsType odbcType, string tableName, string columnName, string schema)
        {
            // Same key layout as the enum overload but chosen by provider name text; only "SQL",
            // "PostgreSQL", "Oracle" and "MySQL" are matched, and here "Oracle" gets double-quoted
            // keys.
            var uniqueColumn = string.Empty;
            switch (connectiontype)
            {
                case "SQL":
                    // As in the enum overload, a missing column gives the [schema].[table] form
                    // for "SQL".
                    if (string.IsNullOrEmpty(columnName))
                    {
                        uniqueColumn = "[" + schema + "].[" + tableName + "]";
                    }
                    else
                    {
                        uniqueColumn = "[" + schema + "_" + tableName + "].[" + columnName + "]";
                    }
                    break;
                case "PostgreSQL":
                    uniqueColumn = "\"" + schema + "_" + tableName + "\".\"" + columnName + "\"";
                    break;
                case "Oracle":
                    uniqueColumn = "\"" + schema + "_" + tableName + "\".\"" + columnName + "\"";
                    break;
                case "MySQL":
                    uniqueColumn = "`" + schema + "_" + tableName + "`.`" + columnName + "`";
                    break;
            }

            return uniqueColumn;
        }

        /// <summary>
        /// Wraps the data sources.
        /// </summary>
        public void WrapDataSources()
        {
            // Data sources are wrapped in container order, so DataSources keeps the same order;
            // those without a connection are skipped by WrapDataSource.
            foreach (var dataSource in this.DashboardObject.DataSources)
            {
                this.WrapDataSource(dataSource);
            }
        }

        #endregion

        /// <summary>
        /// Wraps the view data source.
        /// </summary>
        /// <param name="dataSource">The data source.</param>
        public void WrapDataSource(DataSourceSerialization.DataSource dataSource)
        {
            // A data source is serialized only when a connection is registered under its id;
            // otherwise nothing is added and no error is raised.
            if (this.DashboardObject.Connections.Get(dataSource.Id) != null)
            {
                var xmlViewSource = new DataSource();
                xmlViewSource.DatabaseType = Syncfusion.Dashboard.Base.Data.ConnectionType.Standard;
                xmlViewSource.Name = dataSource.Name;
                // The id must be a GUID once the data source prefix is removed; Guid.Parse throws
                // FormatException otherwise.
                xmlViewSource.Id = Guid.Parse(DashboardFileSerializer.RemoveDatSourceTextFromID(dataSource.Id));
                xmlViewSource.Version = Core.ConfigFileResolver.ConfigInfo.Version;
                xmlViewSource.Description = dataSource.Name;
                xmlViewSource.IsEncrypted = true;
                xmlViewSource.CanWrite = false;
                xmlViewSource.IsDipMode = false;
                // Connection settings are built first because the expression fields and the
                // temporary connection string below read them.
                xmlViewSource.ConnectionProperties = this.SerializeConnectionProperties(dataSource);
                xmlViewSource.SourceConnectionParameters = dataSource.OriginalDataSource as SourceConnection;
                xmlViewSource.TempConnectionString = xmlViewSource.ConnectionProperties.ConnectionString;
                xmlViewSource.LiveConnectionProperties = new LiveConnectionSettings();
                xmlViewSource.PublishSettings = new PublishSettings();
                List<Syncfusion.Dashboard.Base.Serialization.Table> tableFieldsInformation = new List<Syncfusion.Dashboard.Base.Serialization.Table>();
                foreach (DataSourceTable dataSourceTable in dataSource.Tables)
                {
                    // Each table is converted against the new DataSource, so converted fields can
                    // refer back to it.
                    tableFieldsInformation.Add(dataSourceTable.ToMainProductTable(xmlViewSource));
                }

                // Calculated expression fields have no table of their own and are appended to the
                // first table's fields; with no tables they are dropped.
                if (dataSource.Expressions.Any() && tableFieldsInformation.Any())
                {
                    foreach (var expressionField in dataSource.Expressions)
                    {
                        // The connection type is passed so each expression can be written with
                        // that dialect's quoting.
                        tableFieldsInformation.FirstOrDefault().Fields.Add(expressionField.ToExpressionFieldInfo(dataSource, xmlViewSource.ConnectionProperties.ConnectionType));
                    }
                }

                if (tableFieldsInformation != null)
                {
                    // The schema must be filled before initial filters are built, because
                    // GetInitialFilters looks up fields and sets IsInclude on them through
                    // TreeViewSchemaInfo.
                    xmlViewSource.TreeViewSchemaInfo.AddRange(tableFieldsInformation);
                }

                // A null or empty MainFilters list gives an empty InitialFilters list rather than
                // null.
                if (dataSource.MainFilters != null && dataSource.MainFilters.Count > 0)
                {
                    xmlViewSource.InitialFilters = this.GetInitialFilters(dataSource.MainFilters, xmlViewSource.TreeViewSchemaInfo, dataSource, xmlViewSource);
                }
                else
                {
                    xmlViewSource.InitialFilters = new List<FilterColumnSettings>();
                }

                // Join information is only written when there are two or more tables; a single
                // table leaves TableRelationshipInformation unset.
                if (tableFieldsInformation.Count > 1)
                {
                    xmlViewSource.TableRelationshipInformation = new List<Syncfusion.Dashboard.Base.Serialization.DataSources.TableRelation>();
                    if (dataSource.TableRelations != null)
                    {
                        foreach (DataTableJoinInfo requiredJoinInfo in dataSource.TableRelations)
                        {
                            Syncfusion.Dashboard.Base.Serialization.DataSources.TableRelation tableRelationInfo = new Syncfusion.Dashboard.Base.Serialization.DataSources.TableRelation();
                            List<RelationshipCondtion> relationshipCondtions = new List<RelationshipCondtion>();
                            // The left and right table identifiers are copied as-is into the
                            // unique column name fields.
                            tableRelationInfo.LeftTableUniqueColumnName = requiredJoinInfo.LeftTableIdentifier;
                            tableRelationInfo.RightTableUniqueColumnName = requiredJoinInfo.RightTableIdentifier;
                            tableRelationInfo.JoinRelation = this.GetJoinRealtion(requiredJoinInfo.Type);

                            // Each join element becomes one condition; its And/Or text and
                            // comparison symbol come from the mapping helpers below, and a
                            // value-based condition carries the compared value instead of an empty
                            // string.
                            foreach (var elements in requiredJoinInfo.JoinOn.Elements)
                            {
                                RelationshipCondtion relationshipCondition = new RelationshipCondtion();
                                relationshipCondition.ConditionRelationShip = this.GetConditionRelationShip(elements.Operator);
                                relationshipCondition.Condition = this.GetFunctionType(elements.Element.Operator);
                                relationshipCondition.LeftUniqueColumnName = elements.Element.Field1.Id;
                                relationshipCondition.RightUniqueColumnName = elements.Element.Field2.Id;
                                relationshipCondition.IsValueChecked = elements.Element.IsValueBased;
                                relationshipCondition.SelectedRightColumnValue = elements.Element.IsValueBased ? elements.Element.Value : string.Empty;
                                relationshipCondtions.Add(relationshipCondition);
                            }

                            tableRelationInfo.RelationshipConditions = relationshipCondtions;
                            xmlViewSource.TableRelationshipInformation.Add(tableRelationInfo);
                        }
                    }
                }

                // The DataSource is added only after schema, filters and joins are complete.
                this.DataSources.Add(xmlViewSource);
            }
        }

        /// <summary>
        /// GetRelationshipInfo GetRelationshipInfo
        /// </summary>
        /// <param name="Operator">relationShip</param>
        /// <returns>relationShipName</returns>
        private string GetConditionRelationShip(AndOrOperator Operator)
        {
            // Maps the join element connector to SQL text; an operator outside the four cases
            // leaves the result null.
            string relationShipName = null;
            switch (Operator)
            {
                case AndOrOperator.And:
                    relationShipName = "AND";
                    break;

                case AndOrOperator.Or:
                    relationShipName = "OR";
                    break;

                case AndOrOperator.AndNot:
                    relationShipName = "AND NOT";
                    break;

                case AndOrOperator.OrNot:
                    relationShipName = "OR NOT";
                    break;
            }

            return relationShipName;
        }

        /// <summary>
        /// GetFunctionType
        /// </summary>
        /// <param name="requiredJoinInfo">operator</param>
        /// <returns>operator</returns>
        private string GetFunctionType(FunctionType requiredJoinInfo)
        {
            // Maps join comparison operators to symbols, for example ISEQUAL to "="; any other
            // operator, such as GREATERTHAN, returns null.
            string functionTypeName = null;
            switch (requiredJoinInfo)
            {
                case FunctionType.ISEQUAL:
                    functionTypeName = "=";
                    break;

                case FunctionType.LESSOREQUALS:
                    functionTypeName = "<=";
                    break;

                case FunctionType.GREATEROREQUALS:
                    functionTypeName = ">=";
                    break;

                case FunctionType.NOTEQUALS:
                    functionTypeName = "!=";
                    break;
            }

            return functionTypeName;
        }

        /// <summary>
        /// GetExpression
        /// </summary>
        /// <param name="format">Expression</param>
        /// <param name="dataSource">DataSource</param>
        /// <returns>Expression</returns>
        public static string GetExpression(string format, DataSourceSerialization.DataSource dataSource)
        {
            // Rewrites bracketed field references into underscore keys: "[dbo].[Orders].[Amount]"
            // becomes "dbo_Orders_Amount"; text that names no field of the data source is returned
            // unchanged.
            var expression = format;
            foreach (var table in dataSource.Tables)
            {
                foreach (var field in table.Fields)
                {
                    var fieldValue = "[" + table.Schema + "].[" + table.Id + "].[" + field.Name + "]";
                    // Replace swaps every occurrence of the reference, so a field used twice in
                    // one expression is rewritten twice.
                    if (expression.Contains(fieldValue))
                    {
                        var uniqueKey = table.Schema + "_" + table.Id + "_" + field.Name;
                        expression = expression.Replace(fieldValue, uniqueKey);
                    }
                }
            }

            return expression;
        }

        /// <summary>
        /// GetFormattedExpression
        /// </summary>
        /// <param name="format">Expression</param>
        /// <param name="dataSource">DataSource</param>
        /// <param name="rdbSource">SourceViewConfig</param>
        /// <returns>Expression</returns>
        public static string GetFormattedExpression(string format, DataSourceSerialization.DataSource dataSource, DataSource rdbSource)
        {
            if (rdbSource == null)
            {
                rdbSource = new DataSource();
                rdbSource.ConnectionProperties = new Syncfusion.Dashboard.Base.Serialization.ConnectionSettings();
                rdbSource.ConnectionProperties.OdbcDbmsServerType = OdbcDbmsType.None;
                rdbSource.ConnectionProperties.ConnectionType = ConnectionProviderType.SqlServer;
            }

            var expression = format;
            foreach (var table in dataSource.Tables)
            {
                foreach (var field in table.Fields)
                {
                    var fieldValue = "[" + table.Schema + "].[" + table.Id + "].[" + field.Name + "]";
                    // Each matching reference is replaced with the dialect key from GenerateKey;
                    // for SqlServer "[dbo].[Orders].[Amount]" becomes "[dbo_Orders].[Amount]".
                    if (expression.Contains(fieldValue))
                    {
                        var uniqueKey = GenerateKey(rdbSource.ConnectionProperties.ConnectionType, rdbSource.ConnectionProperties.OdbcDbmsServerType, table.Id, field.Name, table.Schema);
                        expression = expression.Replace(fieldValue, uniqueKey);
                    }
                }
            }

            return expression;
        }

        /// <summary>
        /// GetJoinRealtion
        /// </summary>
        /// <param name="type">JoinType</param>
        /// <returns>JoinType</returns>
        private string GetJoinRealtion(JoinType type)
        {
            // Maps the join type to display text; any other value returns an empty string.
            switch (type)
            {
                case JoinType.InnerJoin: return "Inner Join";
                case JoinType.LeftOuterJoin: return "Left Outer Join";
                case JoinType.RightOuterJoin: return "Right Outer Join";
                case JoinType.FullOuterJoin: return "Full Outer Join";
            }

            return string.Empty;
        }

        /// <summary>
        /// GetInitialFilters
        /// </summary>
        /// <param name="initialFilters">DataSourceField</param>
        /// <param name="columnInfo">TreeViewSchemaInfo</param>
        /// <param name="dataSource">DataSource</param>
        /// <param name="rdbSource">RDBSchemaInfo</param>
        /// <returns>DataSourceField</returns>
        private List<FilterColumnSettings> GetInitialFilters(List<DataSourceField> initialFilters, List<Syncfusion.Dashboard.Base.Serialization.Table> columnInfo, DataSourceSerialization.DataSource dataSource, DataSource rdbSource)
        {
            // isInclude is declared outside the loop and not reset per filter: DIMENSION, DATE and
            // BOOLEAN filters set it, while MEASURE and the other categories pass on the value
            // left by the previous filter, starting at true.
            bool isInclude = true;
            List<FilterColumnSettings> filterColumns = new List<FilterColumnSettings>();
            foreach (var initialFilterColumn in initialFilters)
            {
                {
                    FilterColumnSettings filterColumn = new FilterColumnSettings();
                    // The filter category of the first element decides which branch runs; an empty
                    // element list makes First throw InvalidOperationException.
                    var functionType = initialFilterColumn.SourceQueryField.Filter.Elements.First().Element.FilterCatagory;
                    switch (functionType)
                    {
                        case FunctionType.MEASURE:
                            {
                                // The measure condition is mapped from the first element's
                                // operator, with unknown operators becoming Equals.
                                filterColumn.MeasureFilterInfo = new Syncfusion.Dashboard.Base.Filter.MeasureFilters
                                {
                                    ColumnFullName = initialFilterColumn.Name,
                                    Conditions = this.GetMeasureFilterCondition(initialFilterColumn.SourceQueryField.Filter.Elements.First().Element.Operator)
                                };

                                // Given the operator mapping, this test is false only for ISEQUAL
                                // or NOTEQUALS, so IsNullPresent is true exactly for those two
                                // operators; a GREATERTHAN filter gets false.
                                if ((initialFilterColumn.SourceQueryField.Filter.Elements.First().Element.Operator != FunctionType.ISEQUAL || filterColumn.MeasureFilterInfo.Conditions != Syncfusion.Dashboard.Base.Filter.NumberFilterOption.Equals)
                           && (initialFilterColumn.SourceQueryField.Filter.Elements.First().Element.Operator != FunctionType.NOTEQUALS || filterColumn.MeasureFilterInfo.Conditions != Syncfusion.Dashboard.Base.Filter.NumberFilterOption.NotEquals))
                                {
                                    filterColumn.MeasureFilterInfo.IsNullPresent = false;
                                }
                                else
                                {
                                    filterColumn.MeasureFilterInfo.IsNullPresent = true;
                                }

                                // Writing IsNullPresent back into the source element matters
                                // because SerializeNullAndBlankValuesForInitialFilter later reads
                                // HasNull from that same element.
                                initialFilterColumn.SourceQueryField.Filter.Elements.First().Element.HasNull = filterColumn.MeasureFilterInfo.IsNullPresent;
                                // Comma-separated values are parsed into doubles, for example
                                // "10,20" gives [10, 20]; a null value gives [0].
                                filterColumn.MeasureFilterInfo.Values = this.GetMeasureValues(initialFilterColumn.SourceQueryField.Filter.Elements.First().Element.Value.Value);
                            }

                            break;

                        case FunctionType.DIMENSION:
                            filterColumn.DimensionFilterInfo = new Syncfusion.Dashboard.Base.Filter.DimensionFilter()
                            {
                                IsDeSelectedAll = false,
                                IsBoolean = false,
                                ClearAllSelection = false,
                                SelectedBoolValues = new List<string>(),
                                SelectedIndex = 0
                            };

                            // When at least one element is not a TOP element the first element
                            // supplies the condition and values; when every element is TOP the
                            // filter is a plain Include with no selected text.
                            if (initialFilterColumn.SourceQueryField.Filter.Elements.Any(i => i.Element.FilterType != FunctionType.TOP))
                            {
                                filterColumn.DimensionFilterInfo.Conditions = this.GetDimensionFilterCondition(initialFilterColumn.SourceQueryField.Filter.Elements.First().Element.Operator);
                                filterColumn.DimensionFilterInfo.Text = this.GetDimensionValues(initialFilterColumn.SourceQueryField.Filter.Elements.First().Element.Value.Value);
                            }
                            else
                            {
                                filterColumn.DimensionFilterInfo.Conditions = Syncfusion.Dashboard.Base.Filter.TextFilterOption.Include;
                            }

                            (columnInfo.First().Fields).ForEach(i =>
                            {
                                if (i.ColumnName.Equals(initialFilterColumn.Name))
                                {
                                    i.IsInclude = filterColumn.DimensionFilterInfo.Conditions == Syncfusion.Dashboard.Base.Filter.TextFilterOption.Include;
                                }
                            });

                            // Only an Exclude condition makes isInclude false, so conditions such
                            // as NotContains still count as included for the field info.
                            isInclude = filterColumn.DimensionFilterInfo.Conditions != Syncfusion.Dashboard.Base.Filter.TextFilterOption.Exclude;
                            if (initialFilterColumn.SourceQueryField.IsTop == true)
                            {
                                filterColumn.IsTop = true;
                                foreach (var element in initialFilterColumn.SourceQueryField.Filter.Elements)
                                {
                                    if (element.Element.FilterType == FunctionType.TOP)
                                    {
                                        // Descending order means a Top N filter and any other
                                        // order a Bottom N filter; the summary type comes from the
                                        // one-argument aggregate wrapping the ranked column.
                                        filterColumn.TopProperties = new Syncfusion.Dashboard.Base.Filter.TopNFilterProperties()
                                        {
                                            IsTopNDateFormat = element.Element.ColumnInfo.IsFormat,
                                            Mode = element.Element.Order == QueryOrder.Desc ? Syncfusion.Dashboard.Base.Filter.FilterRange.Top : Syncfusion.Dashboard.Base.Filter.FilterRange.Bottom,
                                            NoOfRecords = element.Element.Rank,
                                            TopNDateFormat = this.GetDateTimeFormatForInitialFilters(element.Element.ColumnInfo.Format),
                                            SummaryType = this.GetSummaryTypeForInitialFilter((element.Element.ColumnInfo.SourceQueryField.Expression.Expression as OneArgFunctionInfo).Type)
                                        };

                                        // The ranked column's Id is stored as the measure name,
                                        // and a date-formatted ranking drops its summary type to
                                        // None.
                                        filterColumn.TopProperties.TopMeasureName = element.Element.ColumnInfo.Id;
                                        filterColumn.TopProperties.SummaryType = filterColumn.TopProperties.IsTopNDateFormat ? Syncfusion.Dashboard.Base.Data.SummaryType.None : filterColumn.TopProperties.SummaryType;
                                    }
                                }
                            }

                            break;

                        case FunctionType.DATE:
                            filterColumn.DateFilterInfo = new Syncfusion.Dashboard.Base.Filter.DateFilter();
                            if (initialFilterColumn.SourceQueryField.Filter.Elements.Any(i => i.Element.FilterType != FunctionType.TOP))
                            {
                                // IN becomes Include and every other operator Exclude; this may be
                                // overridden below when the value is an exact date.
                                filterColumn.DateFilterInfo.Action = initialFilterColumn.SourceQueryField.Filter.Elements.First().Element.Operator == FunctionType.IN ? Syncfusion.Dashboard.Base.Filter.FilterColumnAction.Include : Syncfusion.Dashboard.Base.Filter.FilterColumnAction.Exclude;
                                // Values are split on commas and formatted by the element's date
                                // format; "(Null)" and "(Blanks)" entries are removed.
                                filterColumn.DateFilterInfo.DateFilterList = this.GetDateFilterList(initialFilterColumn.SourceQueryField.Filter.Elements.First().Element.Value.Value, initialFilterColumn.SourceQueryField.Filter.Elements.First().Element.Format);
                                filterColumn.DateFilterInfo.DateFormat = initialFilterColumn.SourceQueryField.Expression != null ? this.GetDateTimeFormatForInitialFilters(FormatValueHelper.GetDateFormatFunction(initialFilterColumn.SourceQueryField)) : Syncfusion.Dashboard.Base.Data.DateTimeFormat.Date;
                                // An exact date filter keeps its comparison as a date range
                                // instead of a value list: for example a BETWEEN value
                                // "2020-01-01,2020-12-31" sets StartDate to the first part and
                                // EndDate to the second.
                                if (initialFilterColumn.SourceQueryField.Filter.Elements.First().Element.Format == FunctionType.DATE)
                                {
                                    var filterType = initialFilterColumn.SourceQueryField.Filter.Elements.First().Element.Operator;
                                    // BETWEEN reads index 1, so its value must contain a comma; a
                                    // single date makes dateValue[1] throw
                                    // IndexOutOfRangeException.
                                    var dateValue = initialFilterColumn.SourceQueryField.Filter.Elements.First().Element.Value.Value.Split(',');
                                    switch (filterType)
                                    {
                                        case FunctionType.GREATEROREQUALS:
                                            filterColumn.DateFilterInfo.ExactDateFilterType = Syncfusion.Dashboard.Base.Filter.DateFilterType.AtLeast;
                                            filterColumn.DateFilterInfo.StartDate = dateValue[0];
                                            break;

                                        case FunctionType.LESSOREQUALS:
                                            filterColumn.DateFilterInfo.ExactDateFilterType = Syncfusion.Dashboard.Base.Filter.DateFilterType.AtMost;
                                            filterColumn.DateFilterInfo.EndDate = dateValue[0];
                                            break;

                                        case FunctionType.BETWEEN:
                                            filterColumn.DateFilterInfo.ExactDateFilterType = Syncfusion.Dashboard.Base.Filter.DateFilterType.Range;
                                            filterColumn.DateFilterInfo.StartDate = dateValue[0];
                                            filterColumn.DateFilterInfo.EndDate = dateValue[1];
                                            break;
                                    }

                                    // Exact date filters are stored with NoFilter as the action
                                    // and YearMonthDay format, replacing the Include/Exclude and
                                    // format set above.
                                    filterColumn.DateFilterInfo.DateFilterType = Syncfusion.Dashboard.Base.Filter.InitialDateType.Exact;
                                    filterColumn.DateFilterInfo.Action = Syncfusion.Dashboard.Base.Filter.FilterColumnAction.NoFilter;
                                    filterColumn.DateFilterInfo.DateFormat = Syncfusion.Dashboard.Base.Data.DateTimeFormat.YearMonthDay;
                                }
                            }
                            else
                            {
                                // With only TOP elements the date filter includes everything;
                                // whole-date formats become Exact filters and all other formats
                                // Basic ones.
                                filterColumn.DateFilterInfo.Action = Syncfusion.Dashboard.Base.Filter.FilterColumnAction.Include;
                                filterColumn.DateFilterInfo.DateFormat = initialFilterColumn.SourceQueryField.Expression != null ? this.GetDateTimeFormatForInitialFilters(FormatValueHelper.GetDateFormatFunction(initialFilterColumn.SourceQueryField)) : Syncfusion.Dashboard.Base.Data.DateTimeFormat.Date;
                                filterColumn.DateFilterInfo.DateFilterType = (filterColumn.DateFilterInfo.DateFormat == Syncfusion.Dashboard.Base.Data.DateTimeFormat.YearMonthDay || filterColumn.DateFilterInfo.DateFormat == Syncfusion.Dashboard.Base.Data.DateTimeFormat.Date) ?
                                                                                    Syncfusion.Dashboard.Base.Filter.InitialDateType.Exact : Syncfusion.Dashboard.Base.Filter.InitialDateType.Basic;
                                filterColumn.DateFilterInfo.IsExactDate = (filterColumn.DateFilterInfo.DateFormat == Syncfusion.Dashboard.Base.Data.DateTimeFormat.YearMonthDay || filterColumn.DateFilterInfo.DateFormat == Syncfusion.Dashboard.Base.Data.DateTimeFormat.Date) ? true : false;
                            }

                            // NoFilter counts as included here, while the schema field loop below
                            // sets IsInclude only for Include, so an exact date filter leaves the
                            // schema field with IsInclude false but the filter's field info with
                            // true.
                            isInclude = filterColumn.DateFilterInfo.Action != Syncfusion.Dashboard.Base.Filter.FilterColumnAction.Exclude;
                            if (initialFilterColumn.SourceQueryField.IsTop == true)
                            {
                                filterColumn.IsTop = true;
                                foreach (var element in initialFilterColumn.SourceQueryField.Filter.Elements)
                                {
                                    if (element.Element.FilterType == FunctionType.TOP)
                                    {
                                        filterColumn.TopProperties = new Syncfusion.Dashboard.Base.Filter.TopNFilterProperties()
                                        {
                                            IsTopNDateFormat = element.Element.ColumnInfo.IsFormat,
                                            Mode = element.Element.Order == QueryOrder.Desc ? Syncfusion.Dashboard.Base.Filter.FilterRange.Top : Syncfusion.Dashboard.Base.Filter.FilterRange.Bottom,
                                            NoOfRecords = element.Element.Rank,
                                            TopNDateFormat = this.GetDateTimeFormatForInitialFilters(element.Element.ColumnInfo.Format),
                                            SummaryType = this.GetSummaryTypeForInitialFilter((element.Element.ColumnInfo.SourceQueryField.Expression.Expression as OneArgFunctionInfo).Type)
                                        };

                                        filterColumn.TopProperties.TopMeasureName = element.Element.ColumnInfo.Id;
                                        filterColumn.TopProperties.SummaryType = filterColumn.TopProperties.IsTopNDateFormat ? Syncfusion.Dashboard.Base.Data.SummaryType.None : filterColumn.TopProperties.SummaryType;
                                    }
                                }
                            }

                            columnInfo.First().Fields.ForEach(i =>
                            {
                                if (i.ColumnName.Equals(initialFilterColumn.Name))
                                {
                                    i.IsInclude = filterColumn.DateFilterInfo.Action == Syncfusion.Dashboard.Base.Filter.FilterColumnAction.Include;
                                }
                            });

                            break;

                        case FunctionType.BOOLEAN:
                            {
                                // The condition is Include only when the value is exactly "true"
                                // or "false"; any other value, including "true,false" or null,
                                // yields None.
                                filterColumn.DimensionFilterInfo = new Syncfusion.Dashboard.Base.Filter.DimensionFilter()
                                {
                                    IsBoolean = true,
                                    Conditions = initialFilterColumn.SourceQueryField.Filter.Elements.FirstOrDefault()?.Element.Value.Value == "true" || initialFilterColumn.SourceQueryField.Filter.Elements.FirstOrDefault()?.Element.Value.Value == "false" ?
                                    Syncfusion.Dashboard.Base.Filter.TextFilterOption.Include :
                                    (initialFilterColumn.SourceQueryField.Filter.Elements.FirstOrDefault()?.Element.Value.Value != "true" && initialFilterColumn.SourceQueryField.Filter.Elements.FirstOrDefault()?.Element.Value.Value != "false") ?
                                    Syncfusion.Dashboard.Base.Filter.TextFilterOption.None : Syncfusion.Dashboard.Base.Filter.TextFilterOption.Include
                                };

                                // Conditions here is Include or None, never Exclude, so a boolean
                                // filter always sets isInclude to true.
                                isInclude = filterColumn.DimensionFilterInfo.Conditions != Syncfusion.Dashboard.Base.Filter.TextFilterOption.Exclude;
                                List<string> selectedBoolValues = new List<string>();
                                // Selected values are rebuilt from the comma list with capitalised
                                // text, so "true,false" gives ["True", "False"].
                                if (initialFilterColumn.SourceQueryField.Filter.Elements.FirstOrDefault()?.Element.Value.Value?.Split(',').Contains("true") == true)
                                {
                                    selectedBoolValues.Add("True");
                                }

                                if (initialFilterColumn.SourceQueryField.Filter.Elements.FirstOrDefault()?.Element.Value.Value?.Split(',').Contains("false") == true)
                                {
                                    selectedBoolValues.Add("False");
                                }

                                // Null is kept as its own IsNull element, and read back as "null".
                                if (initialFilterColumn.SourceQueryField.Filter.Elements.FirstOrDefault()?.Element.Value.Value == "null" || initialFilterColumn.SourceQueryField.Filter.Elements.Any(i => i.Element.Operator == FunctionType.ISNULL))
                                {
                                    selectedBoolValues.Add("null");
                                }

                                filterColumn.DimensionFilterInfo.SelectedBoolValues = selectedBoolValues;
                                if (initialFilterColumn.SourceQueryField.IsTop == true)
                                {
                                    filterColumn.IsTop = true;
                                    foreach (var element in initialFilterColumn.SourceQueryField.Filter.Elements)
                                    {
                                        if (element.Element.FilterType == FunctionType.TOP)
                                        {
                                            // The initializer sets TopMeasureName from the column
                                            // name, and the next line then replaces it with the
                                            // column id, matching the dimension and date branches.
                                            filterColumn.TopProperties = new Syncfusion.Dashboard.Base.Filter.TopNFilterProperties()
                                            {
                                                IsTopNDateFormat = element.Element.ColumnInfo.IsFormat,
                                                Mode = element.Element.Order == QueryOrder.Desc ? Syncfusion.Dashboard.Base.Filter.FilterRange.Top : Syncfusion.Dashboard.Base.Filter.FilterRange.Bottom,
                                                NoOfRecords = element.Element.Rank,
                                                TopNDateFormat = this.GetDateTimeFormatForInitialFilters(element.Element.ColumnInfo.Format),
                                                SummaryType = this.GetSummaryTypeForInitialFilter((element.Element.ColumnInfo.SourceQueryField.Expression.Expression as OneArgFunctionInfo).Type),
                                                TopMeasureName = element.Element.ColumnInfo.Name
                                            };

                                            filterColumn.TopProperties.TopMeasureName = element.Element.ColumnInfo.Id;
                                            filterColumn.TopProperties.SummaryType = filterColumn.TopProperties.IsTopNDateFormat ? Syncfusion.Dashboard.Base.Data.SummaryType.None : filterColumn.TopProperties.SummaryType;
                                        }
                                    }
                                }
                            }

                            break;

                        // Byte, Blob and other categories add a filter with no type-specific info,
                        // only the common fields set after the switch.
                        case FunctionType.Byte:
                            break;

                        case FunctionType.Blob:
                            break;

                        default:
                            break;
                    }

                    // Every filter gets the And operator and an empty index list, whatever its
                    // category.
                    filterColumn.SelectedOperator = Syncfusion.Dashboard.Base.Serialization.OperatorType.And;
                    filterColumn.SelectedIndexes = new List<int>();
                    // Null and blank flags are copied after the branch so they can be inverted
                    // according to the Exclude state chosen in the branch.
                    SerializeNullAndBlankValuesForInitialFilter(initialFilterColumn, filterColumn, functionType);
                    var filterColumnInfo = GenerateInitaialFilterFieldInfo(initialFilterColumn, columnInfo, dataSource, rdbSource, isInclude);
                    filterColumn.ColumnInfo = filterColumnInfo;
                    filterColumns.Add(filterColumn);
                }
            }

            return filterColumns;
        }

        /// <summary>
        /// Finds the first schema field whose UniqueColumnName equals the filter id, scanning
        /// tables in order and stopping at the first hit, then copies its type and caption metadata
        /// onto a freshly converted field.
        /// </summary>
        private Syncfusion.Dashboard.Base.Serialization.FieldInfo GenerateInitaialFilterFieldInfo(DataSourceField initialFilterColumn, List<Syncfusion.Dashboard.Base.Serialization.Table> columnInfo, DataSourceSerialization.DataSource dataSource, DataSource rdbSource, bool isInclude)
        {
            Syncfusion.Dashboard.Base.Serialization.FieldInfo filterColumnInfo = new Syncfusion.Dashboard.Base.Serialization.FieldInfo();
            foreach (var j in columnInfo)
            {
                filterColumnInfo = j.Fields.FirstOrDefault(column => column.UniqueColumnName.Equals(initialFilterColumn.Id));
                if (filterColumnInfo != null)
                {
                    break;
                }
            }

            // The source table is matched by the filter's TableId; its Id, the data source name
            // and the connection mode feed ToFieldInfo.
            var dataSourceTable = dataSource.Tables.FirstOrDefault(i => i.Id == initialFilterColumn?.SourceQueryField?.TableId);
            var fieldInfo = initialFilterColumn.ToFieldInfo(dataSourceTable.Id, rdbSource.Name, rdbSource.ConnectionProperties.ConnectionType, rdbSource.ConnectionProperties.IsQueryMode, rdbSource.ConnectionProperties.ConnectionOption);
            // Fields with an expression take their date format from it; fields without one default
            // to Date.
            fieldInfo.DateTimeFormat = initialFilterColumn.SourceQueryField.Expression != null ? this.GetDateTimeFormatForInitialFilters(FormatValueHelper.GetDateFormatFunction(initialFilterColumn.SourceQueryField)) : DateTimeFormat.Date;
            fieldInfo.CustomColumnType = filterColumnInfo.CustomColumnType;
            fieldInfo.ColumnType = filterColumnInfo.ColumnType;
            fieldInfo.ActualDataType = filterColumnInfo.ActualDataType;
            fieldInfo.AxisType = filterColumnInfo.AxisType;
            fieldInfo.CustomText = filterColumnInfo.CustomText;
            fieldInfo.Caption = filterColumnInfo.Caption;
            fieldInfo.DataType = filterColumnInfo.DataType;
            // isInclude comes from the caller's branch rather than from the schema field, so the
            // two can differ for exact date filters.
            fieldInfo.IsInclude = isInclude;
            return fieldInfo;
        }

        /// <summary>
        /// Copies HasEmpty and HasNull from the first element, then flips both for an excluding
        /// dimension or date filter, for example an Exclude dimension with HasNull true is stored
        /// with HasNull false.
        /// </summary>
        private static void SerializeNullAndBlankValuesForInitialFilter(DataSourceField initialFilterColumn, FilterColumnSettings filterColumn, FunctionType functionType)
        {
            filterColumn.HasEmpty = initialFilterColumn.SourceQueryField.Filter.Elements.First().Element.HasEmpty;
            filterColumn.HasNull = initialFilterColumn.SourceQueryField.Filter.Elements.First().Element.HasNull;
            // The null-conditional makes a missing DimensionFilterInfo compare unequal to Exclude,
            // so no flip happens.
            if (functionType == FunctionType.DIMENSION && filterColumn.DimensionFilterInfo?.Conditions == Syncfusion.Dashboard.Base.Filter.TextFilterOption.Exclude)
            {
                filterColumn.HasNull = !filterColumn.HasNull;
            }

            if (functionType == FunctionType.DATE && filterColumn.DateFilterInfo?.Action == Syncfusion.Dashboard.Base.Filter.FilterColumnAction.Exclude)
            {
                filterColumn.HasNull = !filterColumn.HasNull;
            }

            if (functionType == FunctionType.DIMENSION && filterColumn.DimensionFilterInfo?.Conditions == Syncfusion.Dashboard.Base.Filter.TextFilterOption.Exclude)
            {
                filterColumn.HasEmpty = !filterColumn.HasEmpty;
            }

            if (functionType == FunctionType.DATE && filterColumn.DateFilterInfo?.Action == Syncfusion.Dashboard.Base.Filter.FilterColumnAction.Exclude)
            {
                filterColumn.HasEmpty = !filterColumn.HasEmpty;
            }
        }

        /// <summary>
        /// Measures the filter.
        /// </summary>
        /// <param name="value">SourceViewConfig</param>
        /// <returns>MeasureValues</returns>
        private List<double> GetMeasureValues(string value)
        {
            // Splits on commas and parses each part with double.Parse in the current culture; a
            // part that is not a number throws FormatException.
            List<double> MeasureValues = new List<double>();
            if (value != null)
            {
                string[] MeasureFilterValue = value.Split(',');
                for (int i = 0; i < MeasureFilterValue.Length; i++)
                {
                    MeasureValues.Add(double.Parse(MeasureFilterValue[i].ToString()));
                }
            }
            else
            {
                // A null value gives a single 0 so callers always receive at least one value.
                MeasureValues.Add(0);
            }

            return MeasureValues;
        }

        /// <summary>
        /// Dimensions the filter.
        /// </summary>
        /// <param name="value">SourceViewConfig</param>
        /// <returns>SelectedValues</returns>
        private List<string> GetDimensionValues(string value)
        {
            // Keeps every comma-separated part except the "(Blanks)" and "(Null)" markers, for
            // example "A,(Null),B" gives ["A", "B"]; null input gives an empty list.
            List<string> SelectedValues = new List<string>();
            if (value != null)
            {
                string[] dimensionArray = value.Split(',');
                for (int i = 0; i < dimensionArray.Length; i++)
                {
                    if (!dimensionArray[i].ToString().Equals("(Blanks)") && !dimensionArray[i].ToString().Equals("(Null)"))
                    {
                        SelectedValues.Add(dimensionArray[i].ToString());
                    }
                }
            }

            return SelectedValues;
        }

        /// <summary>
        /// GetDateFilterList
        /// </summary>
        /// <param name="dateNumber">list</param>
        /// <param name="dateformats">Format</param>
        /// <returns>dateList</returns>
        private List<string> GetDateFilterList(string dateNumber, FunctionType? dateformats)
        {
            // dateformats is cast to a non-null value, so a null format with non-null text throws
            // InvalidOperationException.
            List<string> dateList = new List<string>();
            if (dateNumber != null)
            {
                string[] dates = dateNumber.Split(',');
                var dateformat = (FunctionType)dateformats;
                for (int date = 0; date < dates.Length; date++)
                {
                    object item = string.Empty;
                    switch (dateformat)
                    {
                        // Numeric parts such as a year or hour are kept as given text.
                        case FunctionType.QUARTER:
                        case FunctionType.YEAR:
                        case FunctionType.HOUR:
                        case FunctionType.MINUTE:
                        case FunctionType.SECOND:
                        case FunctionType.WEEK:
                            item = dates[date];
                            break;
                        // Formats with named or composite parts are reformatted through
                        // FormatValueHelper.GetFormatedValue.
                        case FunctionType.QUARTERYEAR:
                        case FunctionType.MONTHYEAR:
                        case FunctionType.MONTH:
                        case FunctionType.WeekOfMonth:
                        case FunctionType.DAY:
                        case FunctionType.DATE:
                        case FunctionType.WeekDay:
                        case FunctionType.DAYOFWEEK:
                        case FunctionType.DATEHOUR:
                        case FunctionType.WEEKYEAR:
                        case FunctionType.WorkDay:
                            item = FormatValueHelper.GetFormatedValue(dates[date], dateformat);
                            break;
                        // A format with no case leaves the entry as an empty string, which is
                        // still added to the list.
                        default:
                            break;
                    }

                    dateList.Add(item.ToString());
                }

                // List.Remove drops only the first "(Null)" and first "(Blanks)" entry; repeated
                // markers stay in the list.
                dateList.Remove("(Null)");
                dateList.Remove("(Blanks)");
            }

            return dateList;
        }

        /// <summary>
        /// GetSummaryTypeForInitialFilter
        /// </summary>
        /// <param name="summaryType">SummaryType</param>
        /// <returns>SummaryType</returns>
        private SummaryType GetSummaryTypeForInitialFilter(FunctionType summaryType)
        {
            // Maps aggregate function types to summary types used by Top N filters; anything
            // unlisted becomes None.
            switch (summaryType)
            {
                case FunctionType.AVG:
                    return SummaryType.Average;
                case FunctionType.COUNT:
                    return SummaryType.Count;
                case FunctionType.COUNTD:
                    return SummaryType.DistinctCount;
                case FunctionType.MAX:
                    return SummaryType.Maximum;
                case FunctionType.MIN:
                    return SummaryType.Minimum;
                case FunctionType.NONE:
                    return SummaryType.None;
                case FunctionType.STDEV:
                    return SummaryType.StandardDeviation;
                case FunctionType.SUM:
                    return SummaryType.Sum;
                case FunctionType.VAR:
                    return SummaryType.Variance;
                default: return SummaryType.None;
            }
        }

        /// <summary>
        /// GetDateTimeFormatForInitialFilters
        /// </summary>
        /// <param name="dateAndTimeFormat">DateTimeFormat</param>
        /// <returns>DateTimeFormat</returns>
        private DateTimeFormat GetDateTimeFormatForInitialFilters(FunctionType? dateAndTimeFormat)
        {
            // Maps date part functions to layout date formats, for example DATE to YearMonthDay
            // and DateWithoutTime to Date; null or an unlisted value falls back to Year.
            if (dateAndTimeFormat != null)
            {
                switch (dateAndTimeFormat)
                {
                    case FunctionType.DATE:
                        return DateTimeFormat.YearMonthDay;
                    case FunctionType.DateWithoutTime:
                        return DateTimeFormat.Date;
                    case FunctionType.QUARTER:
                        return DateTimeFormat.Quarter;
                    case FunctionType.DAY:
                        return DateTimeFormat.DayOfMonth;
                    case FunctionType.HOUR:
                        return DateTimeFormat.Hour;
                    case FunctionType.MINUTE:
                        return DateTimeFormat.Minute;
                    case FunctionType.QUARTERYEAR:
                        return DateTimeFormat.QuarterYear;
                    case FunctionType.MONTHYEAR:
                        return DateTimeFormat.MonthYear;
                    case FunctionType.MONTH:
                        return DateTimeFormat.Month;
                    case FunctionType.WeekOfMonth:
                        return DateTimeFormat.WeekOfMonth;
                    case FunctionType.DAYOFYEAR:
                        return DateTimeFormat.DayOfYear;
                    case FunctionType.SECOND:
                        return DateTimeFormat.Second;
                    case FunctionType.WEEK:
                        return DateTimeFormat.Week;
                    case FunctionType.YEAR:
                        return DateTimeFormat.Year;
                    case FunctionType.WeekDay:
                        return DateTimeFormat.WeekDay;
                    case FunctionType.DAYOFWEEK:
                        return DateTimeFormat.DayOfWeek;
                    case FunctionType.DATEHOUR:
                        return DateTimeFormat.DateHour;
                    case FunctionType.WEEKYEAR:
                        return DateTimeFormat.WeekYear;
                    case FunctionType.WorkDay:
                        return DateTimeFormat.WorkDay;
                    default:
                        return DateTimeFormat.Year;
                }
            }
            else
            {
                return DateTimeFormat.Year;
            }
        }

        /// <summary>
        /// GetMeasureFilterCondition
        /// </summary>
        /// <param name="condition">MeasureFilterCondition</param>
        /// <returns>MeasureFilterCondition</returns>
        private NumberFilterOption GetMeasureFilterCondition(FunctionType condition)
        {
            // Unlisted operators fall back to Equals, which affects the IsNullPresent test in
            // GetInitialFilters.
            switch (condition)
            {
                case FunctionType.ISEQUAL:
                    return NumberFilterOption.Equals;
                case FunctionType.NOTEQUALS:
                    return NumberFilterOption.NotEquals;
                case FunctionType.GREATERTHAN:
                    return NumberFilterOption.GreaterThan;
                case FunctionType.LESSTHAN:
                    return NumberFilterOption.LessThan;
                case FunctionType.LESSOREQUALS:
                    return NumberFilterOption.LessThanOrEquals;
                case FunctionType.GREATEROREQUALS:
                    return NumberFilterOption.GreaterThanOrEquals;
                case FunctionType.BETWEEN:
                    return NumberFilterOption.IsBetween;
                case FunctionType.NOTBETWEEN:
                    return NumberFilterOption.IsNotBetween;
                default:
                    return NumberFilterOption.Equals;
            }
        }

        /// <summary>
        /// GetDimensionFilterCondition
        /// </summary>
        /// <param name="condition">DimensionFilterCondition</param>
        /// <returns>DimensionFilterCondition</returns>
        private TextFilterOption GetDimensionFilterCondition(FunctionType condition)
        {
            // Unlisted operators, including text operators such as Contains, fall back to Include.
            switch (condition)
            {
                case FunctionType.IN:
                    return TextFilterOption.Include;
                case FunctionType.NOTIN:
                    return TextFilterOption.Exclude;
                case FunctionType.ISNOTNULL:
                    return TextFilterOption.IsNotNull;
                case FunctionType.NotBegins:
                    return TextFilterOption.NotBeginsWith;
                case FunctionType.NOTCONTAINS:
                    return TextFilterOption.NotContains;
                case FunctionType.NotEnds:
                    return TextFilterOption.NotEndsWith;
                default:
                    return TextFilterOption.Include;
            }
        }

        /// <summary>
        /// Looks up the data source's connection again, picks a builder by the connection's runtime
        /// type name and returns its settings; an unknown type returns empty settings.
        /// </summary>
        internal Syncfusion.Dashboard.Base.Serialization.ConnectionSettings SerializeConnectionProperties(DataSourceSerialization.DataSource dataSource)
        {
            Syncfusion.Dashboard.Base.Serialization.ConnectionSettings connectionSettings = new Syncfusion.Dashboard.Base.Serialization.ConnectionSettings();
            var connection = this.DashboardObject.Connections.Get(dataSource.Id);
            // The identity parameters dictionary is read by key in each builder; a missing
            // required key throws KeyNotFoundException.
            var connectionItems = connection.GetIdentityParameters();
            string connectionType = GetConnectionType(connection.GetType().Name);
            switch (connectionType)
            {
                case "SQL":
                    connectionSettings = GetSQLConnectionParameter(connectionItems, dataSource, connection);
                    break;

                case "MySQL":
                    connectionSettings = GetMySQLConnectionParameter(connectionItems, dataSource, connection);
                    break;

                case "PostgreSQL":
                    connectionSettings = GetPostgresConnectionParameter(connectionItems, dataSource, connection);
                    break;

                case "Oracle":
                    connectionSettings = GetOracleConnectionParameter(connectionItems, dataSource, connection);
                    break;

                case "Jalritia":
                    connectionSettings = GetJalritiaConnectionParameter(connectionItems, dataSource, connection);
                    break;

                default:
                    connectionSettings = new Syncfusion.Dashboard.Base.Serialization.ConnectionSettings();
                    break;
            }

            return connectionSettings;
        }

        /// <summary>
        /// Maps connection class names to the short keys used by SerializeConnectionProperties; any
        /// other name returns an empty string, which selects the default case there.
        /// </summary>
        internal static string GetConnectionType(string type)
        {
            string connectionTypeName = string.Empty;
            switch (type)
            {
                case "SQLServerConnection":
                    connectionTypeName = "SQL";
                    break;

                case "MySQLServerConnection":
                    connectionTypeName = "MySQL";
                    break;

                case "PostgreSQLServerConnection":
                    connectionTypeName = "PostgreSQL";
                    break;

                case "OracleServerConnection":
                    connectionTypeName = "Oracle";
                    break;

                case "JalritiaConnection":
                    connectionTypeName = "Jalritia";
                    break;
            }

            return connectionTypeName;
        }

        /// <summary>
        /// Unknown names, including "Jalritia", map to SqlServer.
        /// </summary>
        internal static ConnectionProviderType GetConnectionProviderType(string type)
        {
            switch (type)
            {
                case "SQL":
                    return ConnectionProviderType.SqlServer;
                case "MySQL":
                    return ConnectionProviderType.MySQL;
                case "PostgreSQL":
                    return ConnectionProviderType.PostgreSQL;
                case "Oracle":
                    return ConnectionProviderType.Oracle;
                default:
                    return ConnectionProviderType.SqlServer;
            }
        }

        /// <summary>
        /// Builds SqlServer settings; a stored procedure first table switches the option to
        /// StoredProcedure and fills its parameters and name, while a custom query first table
        /// turns on query mode.
        /// </summary>
        public static ConnectionSettings GetSQLConnectionParameter(Dictionary<string, string> connectionItems, DataSourceSerialization.DataSource dataSource, ConnectionBase connection)
        {
            ConnectionSettings connectionSetting = new ConnectionSettings();
            connectionSetting.CubeName = connection.Tag?.ToString();
            connectionSetting.ConnectionOption = dataSource.Tables.FirstOrDefault() is DataSourceProgrammabilityTable ? ConnectionOption.StoredProcedure : ConnectionOption.TablesAndViews;
            connectionSetting.ConnectionParameters = new Syncfusion.Dashboard.Base.Data.ConnectionParameters();
            connectionSetting.ConnectionParameters.IsEncrypted = true;
            // Windows authentication (0) is chosen when the user name is empty or the password is
            // null or empty; otherwise SQL authentication (1).
            if (connectionItems["UserName"] == string.Empty || string.IsNullOrEmpty(connectionItems["Password"]))
            {
                connectionSetting.ConnectionParameters.AuthenticationType = 0;
            }
            else
            {
                connectionSetting.ConnectionParameters.AuthenticationType = 1;
            }

            connectionSetting.ConnectionParameters.IsSecuredLogin = false;
            connectionSetting.ConnectionParameters.Database = connectionItems["InitialCatalog"];
            // A present "CommandTimeout" entry must be an integer string; int.Parse throws
            // otherwise.
            connectionSetting.ConnectionParameters.CommandTimeout = connectionItems.ContainsKey("CommandTimeout") ? int.Parse(connectionItems["CommandTimeout"]) : defaultCommandTimeout;
            connectionSetting.ConnectionParameters.DsnType = DsnType.None;
            // Server, user name and password are stored encrypted, and the connection string below
            // is encrypted inside GenerateConnectionString.
            connectionSetting.ConnectionParameters.ServerName = EncryptConnectionString(connectionItems["DataSource"]);
            connectionSetting.ConnectionParameters.sourceConnectionType = ConnectionProviderType.Standard;
            connectionSetting.ConnectionType = ConnectionProviderType.SqlServer;
            connectionSetting.OdbcDbmsServerType = OdbcDbmsType.None;
            connectionSetting.ConnectionParameters.UserName = EncryptConnectionString(connectionItems["UserName"]);
            connectionSetting.ConnectionParameters.Password = EncryptConnectionString(connectionItems["Password"]);
            connectionSetting.ConnectionString = GenerateConnectionString(connectionSetting.ConnectionType, connectionSetting.OdbcDbmsServerType, connection);
            connectionSetting.ConnectOption = ConnectOption.Default;
            connectionSetting.QueryParameters = dataSource.Tables.FirstOrDefault() is DataSourceProgrammabilityTable ? GetStoredProcParameters((dataSource.Tables.FirstOrDefault() as DataSourceProgrammabilityTable)?.Parameters) : null;
            // The stored procedure name uses the no-column key form, for example schema "dbo" and
            // name "GetSales" give [dbo].[GetSales].
            connectionSetting.StoredProcedureName = dataSource.Tables.FirstOrDefault() is DataSourceProgrammabilityTable ? GenerateKey(connectionSetting.ConnectionType, connectionSetting.OdbcDbmsServerType, (dataSource.Tables.FirstOrDefault() as DataSourceProgrammabilityTable)?.Name, null, (dataSource.Tables.FirstOrDefault() as DataSourceProgrammabilityTable)?.Schema) : null;
            connectionSetting.DashboardParameters = new List<DashboardParameter>();
            connectionSetting.RelationalReports = new List<RelationalReportSettings>();
            // TableName is the custom query's Name when the first table is a custom query,
            // otherwise the first table's Id, or empty when there are no tables.
            connectionSetting.TableName = dataSource.Tables.FirstOrDefault() is DataSourceCustomQueryTable ? (dataSource.Tables.FirstOrDefault() as DataSourceCustomQueryTable).Name : dataSource.Tables.Count > 0 ? dataSource.Tables.First().Id : string.Empty;
            connectionSetting.IsInternalEncrypted = true;
            connectionSetting.IsExtractMode = true;
            connectionSetting.IsQueryMode = dataSource.Tables.FirstOrDefault() is DataSourceCustomQueryTable;
            connectionSetting.QueryText = connectionSetting.IsQueryMode ? (dataSource.Tables.FirstOrDefault() as DataSourceCustomQueryTable)?.CustomQuery : string.Empty;
            connectionSetting.IsLoadAllData = true;
            connectionSetting.IsEncrypted = true;
            return connectionSetting;
        }

        /// <summary>
        /// Instance method because it reads UserId and ConnectionString set by the constructor; it
        /// needs a current HTTP request, since the service address comes from the request's
        /// "Caller" header.
        /// </summary>
        public ConnectionSettings GetJalritiaConnectionParameter(Dictionary<string, string> connectionItems, DataSourceSerialization.DataSource dataSource, ConnectionBase connection, bool wrapBasedOnlyConnections = false)
        {
            ConnectionSettings connectionSetting = new ConnectionSettings();
            connectionSetting.ConnectionOption = ConnectionOption.TablesAndViews;
            connectionSetting.ConnectionParameters = new Syncfusion.Dashboard.Base.Data.ConnectionParameters();
            connectionSetting.ConnectionParameters.sourceConnectionType = ConnectionProviderType.Jalritia;
            connectionSetting.ConnectionParameters.Url = HttpContext.Current.Request.Headers["Caller"];
            connectionSetting.ConnectionParameters.ServiceName = connectionItems["ServiceName"];
            connectionSetting.ConnectionParameters.ServiceId = connectionItems["ServiceId"];
            connectionSetting.ConnectionParameters.WebUrl = connectionItems["Url"];
            // MaxRows defaults to 1000 when absent; a present value must parse as an integer.
            connectionSetting.ConnectionParameters.MaxRows = connectionItems.ContainsKey("MaxRows") ? int.Parse(connectionItems["MaxRows"]) : 1000;
            connectionSetting.ConnectionParameters.UserId = UserId;
            connectionSetting.ConnectionParameters.CommandTimeout = connectionItems.ContainsKey("CommandTimeout") ? int.Parse(connectionItems["CommandTimeout"]) : defaultCommandTimeout;
            connectionSetting.ConnectionString = ConnectionString;
            // The current OAuth configuration is embedded as JSON so the connection can
            // authenticate when it is later opened.
            connectionSetting.ConnectionParameters.OAuthModel = JsonConvert.SerializeObject(OAuthConfiguration.Configuration);
            connectionSetting.ConnectionType = ConnectionProviderType.Jalritia;
            connectionSetting.ConnectOption = ConnectOption.Default;
            connectionSetting.QueryParameters = new ObservableCollection<QueryParameters>();
            connectionSetting.DashboardParameters = new List<DashboardParameter>();
            connectionSetting.RelationalReports = new List<RelationalReportSettings>();
            // TableName is the first table's Name, or empty when there are no tables.
            connectionSetting.TableName = dataSource.Tables.FirstOrDefault() != null ? dataSource.Tables.FirstOrDefault().Name : dataSource.Tables.Count > 0 ? dataSource.Tables.First().Id : string.Empty;
            return connectionSetting;
        }

        /// <summary>
        /// Builds Oracle settings; server, credentials, port and instance name are stored
        /// encrypted, and the connection string comes from the connection's own original string.
        /// </summary>
        public static ConnectionSettings GetOracleConnectionParameter(Dictionary<string, string> connectionItems, DataSourceSerialization.DataSource dataSource, ConnectionBase connection)
        {
            ConnectionSettings connectionSetting = new ConnectionSettings();
            connectionSetting.ConnectionOption = ConnectionOption.TablesAndViews;
            connectionSetting.ConnectionParameters = new Syncfusion.Dashboard.Base.Data.ConnectionParameters();
            connectionSetting.ConnectionParameters.IsEncrypted = true;
            connectionSetting.ConnectionParameters.IsSecuredLogin = false;
            connectionSetting.ConnectionParameters.Database = connectionItems["Database"];
            connectionSetting.ConnectionParameters.ServerName = EncryptConnectionString(connectionItems["ServerName"]);
            connectionSetting.ConnectionParameters.Password = EncryptConnectionString(connectionItems["Password"]);
            connectionSetting.ConnectionParameters.UserName = EncryptConnectionString(connectionItems["UserName"]);
            connectionSetting.ConnectionParameters.PortNumber = EncryptConnectionString(connectionItems["Port"]);
            // The instance name from the identity parameters is stored, encrypted, as ServiceName.
            connectionSetting.ConnectionParameters.ServiceName = EncryptConnectionString(connectionItems["InstanceName"]);
            connectionSetting.ConnectionParameters.sourceConnectionType = ConnectionProviderType.Oracle;
            connectionSetting.ConnectionParameters.CommandTimeout = connectionItems.ContainsKey("CommandTimeout") ? int.Parse(connectionItems["CommandTimeout"]) : defaultCommandTimeout;
            connectionSetting.ConnectionType = ConnectionProviderType.Oracle;
            connectionSetting.ConnectionString = GenerateConnectionString(connectionSetting.ConnectionType, connectionSetting.OdbcDbmsServerType, connection);
            connectionSetting.ConnectOption = ConnectOption.Default;
            connectionSetting.QueryParameters = new ObservableCollection<QueryParameters>();
            connectionSetting.DashboardParameters = new List<DashboardParameter>();
            connectionSetting.RelationalReports = new List<RelationalReportSettings>();
            connectionSetting.TableName = dataSource.Tables.FirstOrDefault() is DataSourceCustomQueryTable ? (dataSource.Tables.FirstOrDefault() as DataSourceCustomQueryTable).Name : dataSource.Tables.Count > 0 ? dataSource.Tables.First().Id : string.Empty;
            connectionSetting.IsInternalEncrypted = true;
            connectionSetting.IsExtractMode = true;
            connectionSetting.IsQueryMode = dataSource.Tables.FirstOrDefault() is DataSourceCustomQueryTable;
            connectionSetting.QueryText = connectionSetting.IsQueryMode ? (dataSource.Tables.FirstOrDefault() as DataSourceCustomQueryTable)?.CustomQuery : string.Empty;
            connectionSetting.IsLoadAllData = true;
            connectionSetting.IsEncrypted = true;
            return connectionSetting;
        }

        /// <summary>
        /// Builds MySQL settings; query mode is always off here, so a custom query first table
        /// changes TableName but not QueryText.
        /// </summary>
        public static ConnectionSettings GetMySQLConnectionParameter(Dictionary<string, string> connectionItems, DataSourceSerialization.DataSource dataSource, ConnectionBase connection)
        {
            ConnectionSettings connectionSetting = new ConnectionSettings();
            connectionSetting.CubeName = connection.Tag?.ToString();
            connectionSetting.ConnectionOption = ConnectionOption.TablesAndViews;
            connectionSetting.ConnectionParameters = new Syncfusion.Dashboard.Base.Data.ConnectionParameters();
            connectionSetting.ConnectionParameters.IsEncrypted = true;
            connectionSetting.ConnectionParameters.IsSecuredLogin = false;
            // OdbcDriverName is read from the ConnectionParameters created just above, which this
            // method never sets.
            connectionSetting.ConnectionParameters.IsDnsConnection = string.IsNullOrEmpty(connectionSetting.ConnectionParameters.OdbcDriverName);
            connectionSetting.ConnectionParameters.Database = connectionItems["Database"];
            connectionSetting.ConnectionParameters.ServerName = EncryptConnectionString(connectionItems["ServerName"]);
            connectionSetting.ConnectionParameters.Password = EncryptConnectionString(connectionItems["Password"]);
            connectionSetting.ConnectionParameters.UserName = EncryptConnectionString(connectionItems["UserName"]);
            connectionSetting.ConnectionParameters.PortNumber = EncryptConnectionString(connectionItems["Port"]);
            connectionSetting.ConnectionParameters.sourceConnectionType = ConnectionProviderType.MySQL;
            connectionSetting.ConnectionParameters.CommandTimeout = connectionItems.ContainsKey("CommandTimeout") ? int.Parse(connectionItems["CommandTimeout"]) : defaultCommandTimeout;
            connectionSetting.ConnectionType = ConnectionProviderType.MySQL;
            connectionSetting.OdbcDbmsServerType = OdbcDbmsType.None;
            connectionSetting.ConnectionString = GenerateConnectionString(connectionSetting.ConnectionType, connectionSetting.OdbcDbmsServerType, connection);
            connectionSetting.ConnectOption = ConnectOption.Default;
            connectionSetting.QueryParameters = new ObservableCollection<QueryParameters>();
            connectionSetting.DashboardParameters = new List<DashboardParameter>();
            connectionSetting.RelationalReports = new List<RelationalReportSettings>();
            connectionSetting.TableName = dataSource.Tables.FirstOrDefault() is DataSourceCustomQueryTable ? (dataSource.Tables.FirstOrDefault() as DataSourceCustomQueryTable).Name : dataSource.Tables.Count > 0 ? dataSource.Tables.First().Id : string.Empty;
            connectionSetting.IsInternalEncrypted = true;
            connectionSetting.IsExtractMode = true;
            connectionSetting.IsQueryMode = false;
            connectionSetting.QueryText = string.Empty;
            connectionSetting.IsLoadAllData = true;
            connectionSetting.IsEncrypted = true;
            return connectionSetting;
        }

        /// <summary>
        /// Builds PostgreSQL settings, mirroring the SqlServer builder without stored procedure
        /// support; the source connection type is Standard.
        /// </summary>
        public static ConnectionSettings GetPostgresConnectionParameter(Dictionary<string, string> connectionItems, DataSourceSerialization.DataSource dataSource, ConnectionBase connection)
        {
            ConnectionSettings connectionSetting = new ConnectionSettings();
            connectionSetting.CubeName = connection.Tag?.ToString();
            connectionSetting.ConnectionOption = ConnectionOption.TablesAndViews;
            connectionSetting.ConnectionParameters = new Syncfusion.Dashboard.Base.Data.ConnectionParameters();
            connectionSetting.ConnectionParameters.IsEncrypted = true;
            connectionSetting.ConnectionParameters.IsSecuredLogin = false;
            connectionSetting.ConnectionParameters.Database = connectionItems["Database"];
            connectionSetting.ConnectionParameters.CommandTimeout = connectionItems.ContainsKey("CommandTimeout") ? int.Parse(connectionItems["CommandTimeout"]) : defaultCommandTimeout;
            connectionSetting.ConnectionParameters.ServerName = EncryptConnectionString(connectionItems["ServerName"]);
            connectionSetting.ConnectionParameters.Password = EncryptConnectionString(connectionItems["Password"]);
            connectionSetting.ConnectionParameters.UserName = EncryptConnectionString(connectionItems["UserName"]);
            connectionSetting.ConnectionParameters.PortNumber = EncryptConnectionString(connectionItems["Port"]);
            connectionSetting.ConnectionParameters.sourceConnectionType = ConnectionProviderType.Standard;
            connectionSetting.ConnectionType = ConnectionProviderType.PostgreSQL;
            connectionSetting.OdbcDbmsServerType = OdbcDbmsType.None;
            // For a host that resolves to no IPv4 address the connection string is empty.
            connectionSetting.ConnectionString = GenerateConnectionString(connectionSetting.ConnectionType, connectionSetting.OdbcDbmsServerType, connection);
            connectionSetting.ConnectOption = ConnectOption.Default;
            connectionSetting.QueryParameters = new ObservableCollection<QueryParameters>();
            connectionSetting.DashboardParameters = new List<DashboardParameter>();
            connectionSetting.RelationalReports = new List<RelationalReportSettings>();
            connectionSetting.TableName = dataSource.Tables.FirstOrDefault() is DataSourceCustomQueryTable ? (dataSource.Tables.FirstOrDefault() as DataSourceCustomQueryTable).Name : dataSource.Tables.Count > 0 ? dataSource.Tables.First().Id : string.Empty;
            connectionSetting.IsInternalEncrypted = true;
            connectionSetting.IsExtractMode = true;
            connectionSetting.IsQueryMode = dataSource.Tables.FirstOrDefault() is DataSourceCustomQueryTable;
            connectionSetting.QueryText = connectionSetting.IsQueryMode ? (dataSource.Tables.FirstOrDefault() as DataSourceCustomQueryTable)?.CustomQuery : string.Empty;
            connectionSetting.IsLoadAllData = true;
            connectionSetting.IsEncrypted = true;
            return connectionSetting;
        }

        /// <summary>
        /// Builds a provider-specific connection string from the identity parameters and encrypts
        /// it; provider types without a case produce an empty string.
        /// </summary>
        internal static string GenerateConnectionString(ConnectionProviderType connectiontype, OdbcDbmsType odbcDbmsType, ConnectionBase connection)
        {
            var connectionItems = connection.GetIdentityParameters();
            string connectionString = string.Empty;
            switch (connectiontype)
            {
                case ConnectionProviderType.SqlServer:
                    // Same rule as GetSQLConnectionParameter: an empty user name or missing
                    // password gives a Trusted_Connection string without credentials.
                    if (connectionItems["UserName"] == string.Empty || string.IsNullOrEmpty(connectionItems["Password"]))
                    {
                        connectionString = $"{CultureInfo.InvariantCulture}Data Source = " + connectionItems["DataSource"] + ";Trusted_Connection = true" + "; Initial Catalog = " + connectionItems["InitialCatalog"] + "; MultipleActiveResultSets=True";
                    }
                    else
                    {
                        connectionString = $"{CultureInfo.InvariantCulture}Data Source = " + connectionItems["DataSource"] + ";User ID = " + connectionItems["UserName"] + ";Password = " + connectionItems["Password"] + "; Initial Catalog = " + connectionItems["InitialCatalog"] + "; MultipleActiveResultSets=True";
                    }

                    break;

                case ConnectionProviderType.PostgreSQL:
                    // "localhost" is not an IPv4 literal, so it is resolved through DNS to its
                    // first IPv4 address before being placed in the string.
                    if (connectionItems["ServerName"] == "localhost")
                    {
                        connectionString = string.Format(CultureInfo.InvariantCulture, "Server = {0}; User ID = {1}; Password={2};Database={3};Port={4}; Pooling = false;", IsInternetProtocolVersion4(connectionItems["ServerName"]) ? connectionItems["ServerName"] : DoGetHostAddresses(connectionItems["ServerName"]), connectionItems["UserName"], connectionItems["Password"], connectionItems["Database"], connectionItems["Port"]);
                    }
                    else
                    {
                        // Other hosts are used as-is when already IPv4, otherwise resolved; when
                        // resolution yields no IPv4 address the method returns an empty string
                        // without encrypting.
                        string ipAddress = IsInternetProtocolVersion4(connectionItems["ServerName"]) ? connectionItems["ServerName"] : DoGetHostAddresses(connectionItems["ServerName"]);
                        if (string.IsNullOrEmpty(ipAddress))
                        {
                            return string.Empty;
                        }

                        // Pooling is turned off in every PostgreSQL string built here.
                        connectionString = string.Format(CultureInfo.InvariantCulture, "Server = {0}; User ID = {1}; Password={2};Database={3};Port={4}; Pooling = false;", ipAddress, connectionItems["UserName"], connectionItems["Password"], connectionItems["Database"], connectionItems["Port"]);
                    }

                    break;

                case ConnectionProviderType.Oracle:
                    connectionString = connection.GetOriginalConnectionString();
                    break;

                case ConnectionProviderType.MySQL:
                    connectionString = $"{CultureInfo.InvariantCulture}Server = " + connectionItems["ServerName"] + ";User ID = " + connectionItems["UserName"] + ";Password = " + connectionItems["Password"] + "; Database = " + connectionItems["Database"] + ";Port = " + connectionItems["Port"] + ";";
                    break;
            }

            // EncryptConnectionString returns null or empty input unchanged, so an unmatched
            // provider still yields an empty result.
            connectionString = EncryptConnectionString(connectionString);
            return connectionString;
        }

        public static bool IsInternetProtocolVersion4(string value)
        {
            IPAddress address;
            if (IPAddress.TryParse(value, out address) && (address.AddressFamily == AddressFamily.InterNetwork))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the first IPv4 address DNS gives for the host, or an empty string when it has
        /// only IPv6 addresses; Dns.GetHostAddresses throws SocketException when the host cannot be
        /// resolved.
        /// </summary>
        private static string DoGetHostAddresses(string hostName)
        {
            foreach (var ip in Dns.GetHostAddresses(hostName).Where(ip => ip.AddressFamily == AddressFamily.InterNetwork))
            {
                return ip.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Inverse of EncryptConnectionString: Base64-decodes the text and DES-decrypts it with the
        /// same key and IV bytes; null or empty input is returned unchanged, and text that is not
        /// Base64 throws FormatException.
        /// </summary>
        public static string DecryptConnectionString(string connectionString)
        {
            if (string.IsNullOrEmpty(connectionString))
            {
                return connectionString;
            }

            var cryptography = new DESCryptoServiceProvider();
            using (var stream = new MemoryStream(Convert.FromBase64String(connectionString)))
            {
                return new StreamReader(new CryptoStream(stream, cryptography.CreateDecryptor(Encoding.ASCII.GetBytes("KEY_HERE"), Encoding.ASCII.GetBytes("IV__HERE")), CryptoStreamMode.Read)).ReadToEnd();
            }
        }

        /// <summary>
        /// DES-encrypts the text with fixed key and IV bytes and returns Base64; null or empty
        /// input is returned unchanged.
        /// </summary>
        public static string EncryptConnectionString(string connectionString)
        {
            if (string.IsNullOrEmpty(connectionString))
            {
                return connectionString;
            }

            var cryptography = new DESCryptoServiceProvider();
            using (var stream = new MemoryStream())
            {
                // The writer and crypto stream must be disposed before ToArray so the final padded
                // block is flushed; reading the buffer inside the inner using would lose it.
                using (var cStream = new CryptoStream(stream, cryptography.CreateEncryptor(Encoding.ASCII.GetBytes("KEY_HERE"), Encoding.ASCII.GetBytes("IV__HERE")), CryptoStreamMode.Write))
                using (var wStream = new StreamWriter(cStream))
                {
                    wStream.Write(connectionString);
                }

                // MemoryStream.ToArray still works after the crypto stream has closed the
                // underlying stream.
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        /// <summary>
        /// Converts stored procedure parameters to query parameters, keeping each parameter's id as
        /// the name and its current value.
        /// </summary>
        private static ObservableCollection<QueryParameters> GetStoredProcParameters(List<DataSourceProgrammabilityParameter> parameters)
        {
            ObservableCollection<QueryParameters> collections = new ObservableCollection<QueryParameters>();
            foreach (var storedProcParameter in parameters)
            {
                string sqlType = string.Empty;
                if (!string.IsNullOrWhiteSpace(storedProcParameter.Type.ConnectionTypeString))
                {
                    // The base type is taken before any parenthesis, for example "nvarchar(50)"
                    // gives "nvarchar" and "decimal(18,2)" gives "decimal".
                    sqlType = storedProcParameter.Type.ConnectionTypeString.Split("(".ToCharArray()).First().Trim();
                }

                // The base type is matched to SqlDbType ignoring case and stored in the enum's own
                // casing, so "decimal" becomes "Decimal"; an unknown or empty type becomes
                // NVarChar.
                string dataType = Enum.GetNames(typeof(SqlDbType)).Any(f => f.ToLower().Equals(sqlType.ToLower())) ? ((SqlDbType)Enum.Parse(typeof(SqlDbType), sqlType, true)).ToString() : SqlDbType.NVarChar.ToString();
                collections.Add(new QueryParameters() { Value = storedProcParameter.Value.Value, Name = storedProcParameter.Id, DataType = dataType });
            }

            return collections;
        }
    }
}

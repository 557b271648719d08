/*
 * Converts the dashboard model to and from the Json* contract types used to save it. The Write
 * half maps each model type to its Json counterpart through overloads of one extension name,
 * ToJson. The Read half maps back through ToModel… methods. Both halves walk the same tree:
 * dashboard container, connections, data sources, tables, fields, query fields, filter and join
 * trees, and buffer timestamps, with each level calling the converter for its children.
 * Connections and widgets go through a provider found by their PluginUID. Read converters pass the
 * DashboardContainer down to every child, so the container must exist before its children are
 * built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Syncfusion.Dashboard.Core.AutoRefreshConfiguration;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Core.Exceptions;
using Syncfusion.Dashboard.Core.Properties;
using Syncfusion.Dashboard.Core.Variable;
using Syncfusion.Dashboard.Core.Widget;

namespace Syncfusion.Dashboard.Core.JsonRepository
{
    /// <summary>
    /// Every Write method is named ToJson and is told apart only by its parameter type. So a method
    /// group such as Select(ToJson) binds to the overload that matches the element type of the
    /// sequence. Adding an overload whose parameter type converts from an existing one can change
    /// which overload those calls pick, or make them ambiguous.
    /// </summary>
    public static class Extensions
    {
        #region Write
        #region Dashboard
        /// <summary>
        /// Serializes the whole dashboard. A null dashboard gives null rather than an empty
        /// container. Each child collection is checked with ?., so a null collection is written as
        /// a null array instead of an empty one, and each element is mapped by the ToJson overload
        /// for its own type. The dashboard's Parameters collection is written under the JSON name
        /// Variables.
        /// </summary>
        public static JsonDashboardContainer ToJson(this DashboardContainer dashboard)
        {
            if (dashboard != null)
            {
                return new JsonDashboardContainer
                {
                    Name = dashboard.Name,
                    Description = dashboard.Description,
                    Connections = dashboard.Connections?.Select(ToJson).ToArray(),
                    DataSources = dashboard.DataSources?.Select(ToJson).ToArray(),
                    Variables = dashboard.Parameters?.Select(ToJson).ToArray(),
                    Widgets = dashboard.Widgets?.Select(ToJson).ToArray(),
                    EnableComment = dashboard.EnableComment,
                    RefreshConfiguration = ToJson(dashboard.RefreshSettings),
                    ParameterColumns = dashboard.ParameterColumns?.Select(ToJson).ToArray()
                };
            }
            return null;
        }
        #endregion

        #region Connections
        /// <summary>
        /// Serialization of a connection is handed to the JSON provider registered for its
        /// PluginUID, so each connection plugin decides how its own fields are written.
        /// SelectedTablesInfo and Tag are then set on the returned object directly, because they
        /// belong to every connection. ToModelConnectionBase restores them the same way after its
        /// provider runs. The connection itself must not be null, because its PluginUID is read
        /// before anything else.
        /// </summary>
        public static JsonConnectionBase ToJson(this ConnectionBase connection)
        {
            var jsonProvider = JsonProviderResolver.GetConnectionPluginJsonProvider(connection.PluginUID);
            var tempConnection = jsonProvider?.ToJson<JsonConnectionBase, ConnectionBase>(connection);
            tempConnection.SelectedTablesInfo = connection.SelectedTablesInfo;
            tempConnection.Tag = connection.Tag;
            return tempConnection;

        }
        #endregion

        #region DataSource
        /// <summary>
        /// Maps a data source and all of its children. Buffer is a connection and goes through the
        /// same provider-based path as other connections. Expressions, main filters and tables are
        /// mapped element by element. TableRelations is read without a null check, unlike the other
        /// collections, so a data source passed in must carry a non-null relation collection.
        /// </summary>
        public static JsonDataSource ToJson(this DataSource datasource)
        {
            if (datasource != null)
            {
                return new JsonDataSource
                {
                    Id = datasource.Id,
                    Name = datasource.Name,
                    Buffer = datasource.Buffer?.ToJson(),
                    Expressions = datasource.Expressions?.Select(ToJson).ToArray(),
                    MainFilters = datasource.MainFilters?.Select(ToJson).ToArray(),
                    TableRelations = datasource.TableRelations.Select(ToJson).ToArray(),
                    Tables = datasource.Tables?.Select(ToJson).ToArray(),
                    SelectedTableInfo = datasource.SelectedTableInfo,
                    PublishId = datasource.PublishId,
                    OriginalDataSource = datasource.OriginalDataSource,
                    Permission = datasource.Permission?.ToJson()
                };
            }
            return null;
        }

        /// <summary>
        /// Copies the four permission flags one to one. A null permission is written as null, and
        /// ToModel on the read side turns that null back into null.
        /// </summary>
        public static JsonDataSourcePermission ToJson(this DataSourcePermissionEntity permission)
        {
            if (permission != null)
            {
                return new JsonDataSourcePermission
                {
                    CanRead = permission.CanRead,
                    CanDelete = permission.CanDelete,
                    CanSchedule = permission.CanSchedule,
                    CanWrite = permission.CanWrite
                };
            }
            return null;
        }
        #endregion

        #region Variable
        /// <summary>
        /// DefaultValues is copied into a new array, and Bindings are mapped one by one through the
        /// VariableBinding overload. A null collection stays null in the output. For example, a
        /// variable with two default values and no bindings gives a two-element DefaultValues array
        /// and a null Bindings.
        /// </summary>
        public static JsonVariableParameter ToJson(this VariableParameter variable)
        {
            if (variable != null)
            {
                return new JsonVariableParameter
                {
                    Id = variable.Id,
                    Name = variable.Name,
                    Type = variable.Type,
                    CanReturnMultipleValues = variable.CanReturnMultipleValues,
                    DefaultValues = variable.DefaultValues?.ToArray(),
                    AllowUrlValues = variable.AllowUrlValues,
                    Bindings = variable.Bindings?.Select(ToJson).ToArray()
                };
            }
            return null;
        }

        public static JsonVariableBinding ToJson(this VariableBinding binding)
        {
            if (binding != null)
            {
                return new JsonVariableBinding
                {
                    BindingType = binding.BindingType,
                    IsEnabled = binding.IsEnabled,
                    Key = binding.Key,
                    SenderId = binding.SenderId
                };
            }
            return null;
        }
        #endregion

        #region Widget
        /// <summary>
        /// Widget configuration is handed to the JSON provider for the widget's PluginUID. Each
        /// widget plugin therefore writes its own settings. If no provider is registered for that
        /// UID, the ?. makes the result null, and the widget is written as a null entry in the
        /// dashboard's Widgets array.
        /// </summary>
        public static JsonWidgetConfigurationBase ToJson(this WidgetConfigurationBase widget)
        {
            if (widget != null)
            {
                var jsonProvider = JsonProviderResolver.GetWidgetPluginJsonProvider(widget.PluginUID);
                return jsonProvider?.ToJson<JsonWidgetConfigurationBase, WidgetConfigurationBase>(widget);
            }
            return null;
        }
        /// <summary>
        /// Checks the runtime type first. An advanced appearance goes to the
        /// WidgetAdvancedAppearance overload so its export and title settings are kept. Any other
        /// appearance writes only CornerRadius, EnableComment and ShowBorder.
        /// ToModelWidgetAppearance makes the same split when reading.
        /// </summary>
        public static JsonWidgetAppearance ToJson(this WidgetAppearance data)
        {
            if (data != null)
            {
                var appearance = data as WidgetAdvancedAppearance;
                return appearance != null ? ToJson(appearance) : new JsonWidgetAppearance
                {
                    CornerRadius = data.CornerRadius,
                    EnableComment = data.EnableComment,
                    ShowBorder = data.ShowBorder,
                };
            }
            return null;
        }

        /// <summary>
        /// Writes the column-list parameter with its items mapped by the ParameterColumnItem
        /// overload. ToModelLabelParameter reads it back, together with ToModelParameterColumnList
        /// for the items.
        /// </summary>
        public static JsonParameterColumn ToJson(this ParameterColumn parameter)
        {
            if (parameter != null)
            {
                return new JsonParameterColumn
                {
                    Id = parameter.Id,
                    DatasourceId = parameter.DatasourceId,
                    ColumnList= parameter.ColumnList?.Select(ToJson).ToArray()
                };
            }
            return null;
        }

        public static JsonParameterColumnItem ToJson(this ParameterColumnItem parameterColumnItem)
        {
            if (parameterColumnItem != null)
            {
                return new JsonParameterColumnItem
                {
                   Id = parameterColumnItem.Id,
                   ColumnName = parameterColumnItem.ColumnName,
                   ColumnType = parameterColumnItem.ColumnType,
                   DateFormat = parameterColumnItem.DateFormat,
                   MatchText = parameterColumnItem.MatchText,
                   SummaryType = parameterColumnItem.SummaryType
                };
            }
            return null;
        }

        /// <summary>
        /// Grid placement of a widget: start Column and Row plus how many cells it spans in each
        /// direction. For example, Column 2, ColumnSpan 3 covers columns 2 to 4.
        /// </summary>
        public static JsonWidgetBounds ToJson(this WidgetBounds data)
        {
            if (data != null)
            {
                return new JsonWidgetBounds
                {
                    Column = data.Column,
                    ColumnSpan = data.ColumnSpan,
                    Row = data.Row,
                    RowSpan = data.RowSpan
                };
            }
            return null;
        }

        /// <summary>
        /// Copies number-formatting settings field for field. ToModelFormatOptions reverses it with
        /// the same seven members, so a field added here must also be added there, or it will be
        /// lost on reload.
        /// </summary>
        public static JsonFormatOptions ToJson(this FormatOptions data)
        {
            if (data != null)
            {
                return new JsonFormatOptions
                {
                    MeasureFormat = data.MeasureFormat,
                    AbbreviationType = data.AbbreviationType,
                    DecimalPoints = data.DecimalPoints,
                    Culture = data.Culture,
                    NegativeValueFormat = data.NegativeValueFormat,
                    Prefix = data.Prefix,
                    Suffix = data.Suffix,
                };
            }
            return null;
        }

        /// <summary>
        /// Chooses the JSON link type from the runtime type of the model link by pattern matching,
        /// trying dashboard, URL and internal links in that order. A null link, or a subtype not
        /// listed, falls through every case and gives null. ToModelWidgetLink makes the same
        /// three-way choice in reverse.
        /// </summary>
        public static JsonWidgetLink ToJson(this WidgetLink data)
        {
            switch (data)
            {
                case WidgetDashboardLink item:
                    return item.ToJson();
                case WidgetUrlLink link:
                    return link.ToJson();
                case WidgetInternalLink item:
                    return item.ToJson();
            }
            return null;
        }
        /// <summary>
        /// A link that opens another dashboard, identified by DashboardTarget and shown in
        /// DashboardTab.
        /// </summary>
        public static JsonWidgetDashboardLink ToJson(this WidgetDashboardLink data)
        {
            if (data != null)
            {
                return new JsonWidgetDashboardLink
                {
                    DashboardTab = data.DashboardTab,
                    DashboardTarget = data.DashboardTarget
                };
            }
            return null;
        }
        public static JsonWidgetInternalLink ToJson(this WidgetInternalLink data)
        {
            if (data != null)
            {
                return new JsonWidgetInternalLink
                {
                    TabTarget = data.TabTarget
                };
            }
            return null;
        }
        /// <summary>
        /// URL link settings: the BaseUrl, whether the column name is appended to it, and the Mode
        /// value, copied as they are.
        /// </summary>
        public static JsonWidgetUrlLink ToJson(this WidgetUrlLink data)
        {
            if (data != null)
            {
                return new JsonWidgetUrlLink
                {
                    AppendColumnName = data.AppendColumnName,
                    BaseUrl = data.BaseUrl,
                    Mode = data.Mode
                };
            }
            return null;
        }
        /// <summary>
        /// Takes a link that is already in JSON form and returns a new JSON internal link with the
        /// same TabTarget. A null input gives null.
        /// </summary>
        public static JsonWidgetInternalLink ToJson(this JsonWidgetInternalLink data)
        {
            if (data != null)
            {
                return new JsonWidgetInternalLink
                {
                    TabTarget = data.TabTarget
                };
            }
            return null;
        }
        /// <summary>
        /// Writes the common appearance fields plus the export switches (CSV, Excel, image, PDF),
        /// the maximize button and the title alignment and color. ToModelWidgetAdvancedAppearance
        /// reads back the same ten fields.
        /// </summary>
        public static JsonWidgetAdvancedAppearance ToJson(this WidgetAdvancedAppearance data)
        {
            if (data != null)
            {
                return new JsonWidgetAdvancedAppearance
                {
                    CornerRadius = data.CornerRadius,
                    EnableComment = data.EnableComment,
                    ShowBorder = data.ShowBorder,
                    CSVExport = data.CSVExport,
                    ExcelExport = data.ExcelExport,
                    ImageExport = data.ImageExport,
                    PDFExport = data.PDFExport,
                    ShowMaximize = data.ShowMaximize,
                    TitleAlignment = data.TitleAlignment,
                    TitleColor = data.TitleColor,
                };
            }
            return null;
        }

        /// <summary>
        /// The three Show… flags and the four behaviour flags are written side by side. On reading,
        /// the Show… flags go into the FilterOptions constructor instead of its initializer.
        /// </summary>
        public static JsonFilterOptions ToJson(this FilterOptions data)
        {
            if (data != null)
            {
                return new JsonFilterOptions
                {
                    ShowActAsMaster = data.ShowActAsMaster,
                    ShowAllowFilter = data.ShowAllowFilter,
                    ShowHierarchicalFiltering = data.ShowHierarchicalFiltering,
                    ActAsMaster = data.ActAsMaster,
                    AllowFilter = data.AllowFilter,
                    EnableHierarchicalFiltering = data.EnableHierarchicalFiltering,
                    IgnoreFilterActions = data.IgnoreFilterActions
                };
            }
            return null;
        }

        /// <summary>
        /// Writes a widget field container as its Id plus its fields, each mapped by the
        /// DataSourceField overload. That overload keeps expression fields in their own JSON form.
        /// </summary>
        public static JsonWidgetFieldsContainer ToJson(this WidgetFieldsContainer axis)
        {
            if (axis == null) return null;
            return new JsonWidgetFieldsContainer
            {
                Fields = axis.Fields?.Select(ToJson).ToArray(),
                Id = axis.Id
            };
        }
        #endregion

        #region DataSource Field
        /// <summary>
        /// Expression fields are caught by the type pattern before the plain mapping, so they are
        /// written with Aggregate and FullId through their own overload. All other fields,
        /// including ParentFieldId, use the base mapping below. The model's TableIdentifier is
        /// written under the JSON name TableFullId.
        /// </summary>
        public static JsonDataSourceField ToJson(this DataSourceField field)
        {
            switch (field)
            {
                case DataSourceExpressionField expressionField:
                    return expressionField?.ToJson();
            }

            if (field != null)
                return new JsonDataSourceField
                {
                    Id = field.Id,
                    SourceQueryField = field.SourceQueryField?.ToJson(),
                    TableFullId = field.TableIdentifier,
                    FilterRankLimit = field.FilterRankLimit,
                    Format = field.Format?.ToJson(),
                    UniqueColumnName = field.UniqueColumnName,
                    ParentFieldId = field.ParentFieldId
                };
            return null;
        }

        /// <summary>
        /// The model keeps its refresh settings in lower-case members, and here they are renamed
        /// into the JSON contract. enableAutoRefresh becomes IsRefresh, interval becomes Interval,
        /// widgetCollection becomes Widgets, and the client-caching, row-count and widget-refresh
        /// flags follow the same pattern. ToModelAutoRefreshSetting applies the reverse renaming.
        /// </summary>
        public static JsonAutoRefreshConfiguration ToJson(this AutoRefreshSetting refreshConfig)
        {
            if (refreshConfig != null)
            {
                return new JsonAutoRefreshConfiguration
                {
                    IsRefresh = refreshConfig.enableAutoRefresh,                   
                    Interval = refreshConfig.interval,
                    Widgets = refreshConfig.widgetCollection,
                    ClientCaching = refreshConfig.enableClientCaching,
                    RefreshRowCount = refreshConfig.isRefreshRowCount,
                    RefreshWidget = refreshConfig.isRefreshWidget
                };
            }
            return null;
        }
        /// <summary>
        /// A query field carries several nested parts. Conversion, Expression, CustomExpression,
        /// Filter and Type each go through their own overload, and each of those turns a null part
        /// into a null JSON member. Alias, Distinct, Sorting, Order and the flags are copied
        /// directly.
        /// </summary>
        public static JsonQueryField ToJson(this QueryField field)
        {
            if (field != null)
                return new JsonQueryField
                {
                    Alias = field.Alias,
                    Conversion = field.Conversion?.ToJson(),
                    Distinct = field.Distinct,
                    Expression = field.Expression?.ToJson(),
                    CustomExpression = field.CustomExpression?.ToJson(),
                    Filter = field.Filter?.ToJson(),
                    Id = field.Id,
                    IsExpressionField = field.IsExpressionField,
                    IsInResult = field.IsInResult,
                    Sorting = field.Sorting,
                    Order = field.Order,
                    TableId = field.TableId,
                    Type = field.Type?.ToJson(),
                    IsTop = field.IsTop,
                    IsCondition = field.IsCondition
                };
            return null;
        }

        /// <summary>
        /// Expression fields are written with their FullId and Aggregate. On reading, FullId goes
        /// into the DataSourceExpressionField constructor instead of the initializer. Unlike the
        /// base field mapping, ParentFieldId is not written.
        /// </summary>
        public static JsonDataSourceExpressionField ToJson(this DataSourceExpressionField field)
        {
            if (field != null)
                return new JsonDataSourceExpressionField
                {
                    Id = field.Id,
                    SourceQueryField = field.SourceQueryField?.ToJson(),                    
                    TableFullId = field.TableIdentifier,
                    Aggregate = field.Aggregate,
                    FilterRankLimit = field.FilterRankLimit,
                    FullId = field.FullId,
                    Format = field.Format?.ToJson(),
                    UniqueColumnName = field.UniqueColumnName
                };
            return null;
        }

        public static JsonConversionInfo ToJson(this ConversionInfo conversion)
        {
            if (conversion != null)
                return new JsonConversionInfo
                {
                    OutputType = conversion.OutputType
                };
            return null;
        }

        /// <summary>
        /// Describes the column a filter works on. Its SourceQueryField is mapped through the
        /// QueryField overload, and that can in turn hold another filter, so the nesting continues
        /// as deep as the model goes.
        /// </summary>
        public static JsonInnerColumnInfo ToJson(this InnerColumnInfo field)
        {
            if (field != null)
                return new JsonInnerColumnInfo
                {
                    Name = field.Name,
                    Id = field.Id,                    
                    TableIdentifier = field.TableIdentifier,
                    SourceQueryField = field.SourceQueryField?.ToJson(),
                    Format = field.Format,
                    IsFormat = field.IsFormat
                };
            return null;
        }
        /// <summary>
        /// A single filter condition. Value is wrapped in a ValueInfo, whose IsVariable flag tells
        /// whether Value holds a literal or refers to a variable. ColumnInfo names the column being
        /// filtered. The HasEmpty and HasNull flags are copied as they are.
        /// </summary>
        public static JsonFilterInfo ToJson(this FilterInfo filter)
        {
            if (filter != null)
                return new JsonFilterInfo
                {
                    Conversion = filter.Conversion?.ToJson(),
                    Format = filter.Format,
                    Operator = filter.Operator,
                    Value = filter.Value?.ToJson(),
                    FilterType = filter.FilterType,
                    FilterCatagory = filter.FilterCatagory,
                    Order = filter.Order,
                    Rank = filter.Rank,
                    ColumnInfo = filter.ColumnInfo?.ToJson(),
                    HasEmpty = filter.HasEmpty,
                    HasNull = filter.HasNull,
                    IsHierarchicalFilter = filter.IsHierarchicalFilter,  
                };
            return null;
        }


        public static JsonValueInfo ToJson(this ValueInfo value)
        {
            if (value != null)
                return new JsonValueInfo
                {
                    IsVariable = value.IsVariable,
                    Value = value.Value
                };
            return null;
        }

        public static JsonDataTypeInfo ToJson(this DataTypeInfo type)
        {
            if (type != null)
                return new JsonDataTypeInfo
                {
                    ConnectionTypeString = type.ConnectionTypeString,
                    Type = type.Type
                };
            return null;
        }

        /// <summary>
        /// The root of a filter tree keeps only its IndexOrder and its top-level elements. Each
        /// element is mapped by the AndOrElement&lt;FilterInfo&gt; overload, which recurses into
        /// SubElements, so the whole and/or tree is written at its full depth.
        /// </summary>
        public static JsonAndOrFilter ToJson(this AndOrFilter root)
        {
            if (root != null)
                return new JsonAndOrFilter
                {
                    IndexOrder = root.IndexOrder,
                    Elements = root.Elements?.Select(ToJson).ToArray()
                };
            return null;
        }

        /// <summary>
        /// Recursive step of the filter tree. The element's own FilterInfo is mapped, then each
        /// sub-element is mapped by this same method. The recursion stops where SubElements is null
        /// or empty. A tree two levels deep gives a JSON element whose SubElements hold elements
        /// with null or empty SubElements.
        /// </summary>
        public static JsonAndOrElement<JsonFilterInfo> ToJson(this AndOrElement<FilterInfo> element)
        {
            if (element != null)
                return new JsonAndOrElement<JsonFilterInfo>
                {
                    Element = element.Element?.ToJson(),
                    Operator = element.Operator,
                    SubElements = element.SubElements?.Select(ToJson).ToArray()
                };
            return null;
        }

        /// <summary>
        /// Same shape as the filter tree, but for join conditions. The root holds only Elements,
        /// with no IndexOrder.
        /// </summary>
        public static JsonAndOrRoot<JsonJoinOn> ToJson(this AndOrRoot<JoinOn> root)
        {
            if (root != null)
                return new JsonAndOrRoot<JsonJoinOn>
                {
                    Elements = root.Elements?.Select(ToJson).ToArray()
                };
            return null;
        }

        /// <summary>
        /// Recursive step of the join-condition tree. It mirrors the filter version, with JoinOn in
        /// place of FilterInfo as the element.
        /// </summary>
        public static JsonAndOrElement<JsonJoinOn> ToJson(this AndOrElement<JoinOn> element)
        {
            if (element == null) return null;

            return new JsonAndOrElement<JsonJoinOn>
            {
                Element = element.Element?.ToJson(),
                Operator = element.Operator,
                SubElements = element.SubElements?.Select(ToJson).ToArray()
            };
        }

        public static JsonExpressionField ToJson(this ExpressionField expressionField)
        {
            if (expressionField != null)
                return new JsonExpressionField
                {
                    Expression = expressionField.Expression,
                };
            return null;
        }

        public static JsonCustomExpressionField ToJson(this CustomExpressionField expressionField)
        {
            if (expressionField != null)
                return new JsonCustomExpressionField
                {
                    Expression = expressionField.Expression,
                    DisplayText = expressionField.DisplayText,
                    FormattedExpression = expressionField.FormattedExpression,
                    HasFieldName = expressionField.HasFieldName,
                    IsAggregation = expressionField.IsAggregation,
                    FieldName = expressionField.FieldName
                };
            return null;
        }

        /// <summary>
        /// Unlike most converters here, a null input throws DashboardParameterNullException instead
        /// of giving null, so callers must check for a missing file description first.
        /// ToModelFileProperties on the read side behaves the same way.
        /// </summary>
        public static JsonFileConnectionInfo ToJson(this FileProperties model)
        {
            if (model == null)
                throw new DashboardParameterNullException(nameof(model));
            return new JsonFileConnectionInfo
            {
                CheckIfExists = model.CheckIfExists,
                ExtensionFilter = model.ExtensionFilter,
                FilePath = model.FilePath,
                MultiSelect = model.MultiSelect
            };
        }

        /// <summary>
        /// Rule used by the buffer update manager. IsEnabled switches it on or off, and Unit and
        /// Value are copied without checks.
        /// </summary>
        public static JsonTimeValidationRule ToJson(this TimeValidationRule rule)
        {
            if (rule != null)
                return new JsonTimeValidationRule
                {
                    IsEnabled = rule.IsEnabled,
                    Unit = rule.Unit,
                    Value = rule.Value
                };
            return null;
        }
        #endregion

        #region DataTableJoinInfo
        /// <summary>
        /// Tables are matched on their runtime type first: programmability, custom query and view
        /// tables each go to their own overload. Only the base DataSourceTable reaches the mapping
        /// below. That mapping is also the only one that writes IsShared, SourceId, Alias and
        /// NestedColumnInfo, so those members are not saved for the three derived kinds.
        /// </summary>
        public static JsonDataSourceTable ToJson(this DataSourceTable table)
        {
            switch (table)
            {
                case DataSourceProgrammabilityTable item:
                    return item.ToJson();
                case DataSourceCustomQueryTable queryTable:
                    return queryTable.ToJson();
                case DataSourceViewTable dataSourceTable:
                    return dataSourceTable.ToJson();
            }
            if (table != null)
            {
                return new JsonDataSourceTable
                {
                    ConnectionId = table.ConnectionId,
                    Fields = table.Fields?.Select(ToJson).ToArray(),
                    Id = table.Id,
                    Name = table.Name,
                    Bounds = table.Bounds?.ToJson(),
                    Schema = table.Schema,
                    IsShared = table.IsShared,
                    SourceId = table.SourceId,
                    Alias = table.Alias,
                    NestedColumnInfo = table.NestedColumnInfo?.Select(ToJson).ToArray()
                };
            }
            return null;
        }
        /// <summary>
        /// A view table writes only the connection, fields, identity, bounds and schema.
        /// </summary>
        public static JsonDataSourceViewTable ToJson(this DataSourceViewTable table)
        {

            if (table != null)
            {
                return new JsonDataSourceViewTable
                {
                    ConnectionId = table.ConnectionId,
                    Fields = table.Fields?.Select(ToJson).ToArray(),
                    Id = table.Id,
                    Name = table.Name,
                    Bounds = table.Bounds?.ToJson(),
                    Schema = table.Schema,
                };
            }
            return null;
        }
        /// <summary>
        /// A programmability table adds its Parameters, ProgrammabilityId and Type to the common
        /// table members. Parameters is read without ?., so it must not be null when a table of
        /// this kind is written.
        /// </summary>
        public static JsonDataSourceProgrammabilityTable ToJson(this DataSourceProgrammabilityTable table)
        {
            if (table != null)
            {
                return new JsonDataSourceProgrammabilityTable
                {
                    ConnectionId = table.ConnectionId,
                    Fields = table.Fields?.Select(ToJson).ToArray(),
                    Id = table.Id,
                    Name = table.Name,
                    Bounds = table.Bounds?.ToJson(),
                    Parameters = table.Parameters.Select(ToJson).ToArray(),
                    ProgrammabilityId = table.ProgrammabilityId
                    ,
                    Type = table.Type,
                    Schema = table.Schema
                };
            }
            return null;
        }

        /// <summary>
        /// The custom query table stores its query text in CustomQuery next to the common table
        /// members. The read side restores it in ToModelDataSourceCustomQueryTable.
        /// </summary>
        public static JsonDataSourceCustomQueryTable ToJson(this DataSourceCustomQueryTable table)
        {
            if (table != null)
            {
                return new JsonDataSourceCustomQueryTable
                {
                    ConnectionId = table.ConnectionId,
                    Fields = table.Fields?.Select(ToJson).ToArray(),
                    Id = table.Id,
                    Name = table.Name,
                    Bounds = table.Bounds?.ToJson(),
                    CustomQuery = table.CustomQuery,
                    Schema = table.Schema
                };
            }
            return null;
        }

        /// <summary>
        /// The model's TableIdentifier is written as TableFullId, the same renaming used for data
        /// source fields. IsNull is written next to Value, so a parameter can record an explicit
        /// null separately from a missing value.
        /// </summary>
        public static JsonDataSourceProgrammabilityParameter ToJson(this DataSourceProgrammabilityParameter parameter)
        {
            if (parameter != null)
            {
                return new JsonDataSourceProgrammabilityParameter
                {
                    Id =  parameter.Id,
                    Type = parameter.Type?.ToJson(),
                    Value = parameter.Value?.ToJson(),
                    IsNull = parameter.IsNull,
                    TableFullId = parameter.TableIdentifier
                };
            }
            return null;
        }
        /// <summary>
        /// Position and size of a table in the data source designer. The four numbers are copied
        /// unchanged, and each table reader copies them back one by one onto the table's existing
        /// Bounds.
        /// </summary>
        public static JsonDataSourceTableBounds ToJson(this DataSourceTableBounds bounds)
        {
            if (bounds != null)
            {
                return new JsonDataSourceTableBounds
                {
                    X = bounds.X,
                    Y = bounds.Y,
                    Width = bounds.Width,
                    Height = bounds.Height
                };
            }
            return null;
        }

        /// <summary>
        /// A relation between two tables, named by their left and right identifiers. JoinOn holds
        /// the and/or tree of conditions and is written by the AndOrRoot&lt;JoinOn&gt; overload.
        /// </summary>
        public static JsonDataTableJoinInfo ToJson(this DataTableJoinInfo join)
        {
            if (join != null)
                return new JsonDataTableJoinInfo
                {
                    JoinOn = join.JoinOn?.ToJson(),
                    Type = join.Type,
                    LeftTableIdentifier = join.LeftTableIdentifier,
                    RightTableIdentifier = join.RightTableIdentifier
                };
            return null;
        }

        /// <summary>
        /// A join condition compares Field1 with Field2. When IsValueBased is set, the condition
        /// also carries a literal Value. All members are written whatever the flag, so both forms
        /// survive a round trip.
        /// </summary>
        public static JsonJoinOn ToJson(this JoinOn joinOn)
        {
            if (joinOn != null)
                return new JsonJoinOn
                {
                    Field1 = joinOn.Field1?.ToJson(),
                    Field2 = joinOn.Field2?.ToJson(),
                    Operator = joinOn.Operator,
                    IsValueBased = joinOn.IsValueBased,
                    Value = joinOn.Value
                };
            return null;
        }

        /// <summary>
        /// References a field by ConnectionId, TableId and FieldId, plus an optional Conversion
        /// that is mapped through its own overload.
        /// </summary>
        public static JsonFieldReferenceInfo ToJson(this FieldReferenceInfo reference)
        {
            if (reference != null)
                return new JsonFieldReferenceInfo
                {
                    ConnectionId = reference.ConnectionId,
                    Conversion = reference.Conversion?.ToJson(),
                    FieldId = reference.FieldId,
                    Format = reference.Format,
                    TableId = reference.TableId,
                    Id = reference.Id
                };
            return null;
        }
        #endregion

        #region BufferUpdateManager

        /// <summary>
        /// Takes the default buffer connection as an extra argument because the manager's own data
        /// is only its connection timestamps and validation rule. That buffer is serialized and
        /// cast with as, so DefaultBuffer is null when the buffer is null or its JSON form is not a
        /// JsonBufferConnectionBase.
        /// </summary>
        public static JsonBufferUpdateManager ToJson(this BufferUpdateManager manager, BufferConnectionBase buffer)
        {
            if (manager == null)
                return null;
            var result = new JsonBufferUpdateManager
            {
                BufferConnections = manager.BufferConnections?.Select(ToJson).ToArray(),
                DefaultValidationRule = manager.DefaultValidationRule?.ToJson(),
                DefaultBuffer = buffer?.ToJson() as JsonBufferConnectionBase
            };
            return result;
        }
        /// <summary>
        /// Records timestamps for a link from SourceId to TargetId. Each TimeStampInfo is mapped by
        /// its own overload, one per table.
        /// </summary>
        public static JsonConnectionTimeStamp ToJson(this ConnectionTimeStamp timestamp)
        {
            if (timestamp != null)
            {
                return new JsonConnectionTimeStamp
                {
                    SourceId = timestamp.SourceId,
                    TargetId = timestamp.TargetId,
                    TimeStamps = timestamp.TimeStamps?.Select(ToJson).ToArray()
                };
            }
            return null;
        }

        public static JsonTimeStampInfo ToJson(this TimeStampInfo timestamp)
        {
            if (timestamp != null)
                return new JsonTimeStampInfo
                {
                    Table = timestamp.Table,
                    TimeStamp = timestamp.TimeStamp,
                };
            return null;
        }
        
        #endregion
        #endregion

        #region Read
        #region Dashboard
        /// <summary>
        /// A null input gives a fresh empty dashboard from DashboardContainer.New() instead of
        /// null. Load is called with a new Guid, so a reloaded dashboard gets a new identity every
        /// time and not the one it had when it was saved.
        /// </summary>
        public static DashboardContainer ToModelDashboardContainer(this JsonDashboardContainer jsonDashboard)
        {
            if (jsonDashboard == null)
            {
                return DashboardContainer.New();
            }
            var dashboard = DashboardContainer.Load(Guid.NewGuid(), jsonDashboard.Name, jsonDashboard.Description, jsonDashboard.EnableComment, jsonDashboard.RefreshConfiguration?.ToModelAutoRefreshSetting());
            // The dashboard already exists at this point, so each lambda can pass it to the
            // children it builds. The Select calls are deferred: each child is converted only when
            // Init enumerates its sequence, and a null JSON collection reaches Init as null.
            dashboard.Init(jsonDashboard.Connections?.Select(c => c.ToModelConnectionBase(dashboard)),
                jsonDashboard.DataSources?.Select(d => d.ToModelDataSource(dashboard)),
                jsonDashboard.Variables?.Select(v => v.ToModelVariableParameter(dashboard)),
                jsonDashboard.Widgets?.Select(w => w.ToModelWidgetConfigurationBase(dashboard)),
                jsonDashboard.ParameterColumns?.Select(p => p.ToModelLabelParameter(dashboard))
                );
            return dashboard;
        }
        #endregion
        #region Connections
        /// <summary>
        /// Returns null for a null input. Otherwise it builds a ParameterColumn tied to the
        /// dashboard with a new, empty ColumnList, then adds one item per JSON entry. Because of
        /// the ?? Enumerable.Empty fallback, the loop runs zero times for a null input or a null
        /// ColumnList, instead of throwing.
        /// </summary>
        public static ParameterColumn ToModelLabelParameter(this JsonParameterColumn parameterColumn, DashboardContainer dashboard)
        {
            ParameterColumn parameter = parameterColumn == null ? null :  new ParameterColumn(dashboard) 
            {
                Id = parameterColumn.Id,
                DatasourceId = parameterColumn.DatasourceId,
                ColumnList = new ItemCollection<ParameterColumnItem>(null, Resources.DataSource_LabelParameter, dashboard)
            };

            foreach(JsonParameterColumnItem jsonParameterColumn in parameterColumn?.ColumnList ?? Enumerable.Empty<JsonParameterColumnItem>())
            {
                parameter.ColumnList.Add(jsonParameterColumn.ToModelParameterColumnList(dashboard));
            }
            return parameter;
        }

        /// <summary>
        /// Id is copied on read, as ToJson writes it, so every reloaded item comes back with the
        /// Id it was saved with.
        /// </summary>
        public static ParameterColumnItem ToModelParameterColumnList(this JsonParameterColumnItem jsonParameterColumnItem, DashboardContainer dashboard)
        {
            if (jsonParameterColumnItem != null)
            {
                return new ParameterColumnItem(dashboard)
                {
                    Id = jsonParameterColumnItem.Id,
                    ColumnName = jsonParameterColumnItem.ColumnName,
                    ColumnType = jsonParameterColumnItem.ColumnType,
                    DateFormat = jsonParameterColumnItem.DateFormat,
                    SummaryType = jsonParameterColumnItem.SummaryType,
                    MatchText = jsonParameterColumnItem.MatchText
                };
            }
            return null;
        }
       
        /// <summary>
        /// Throws on null like its write counterpart, then copies the four file options: path,
        /// extension filter, multi-select and check-if-exists.
        /// </summary>
        public static FileProperties ToModelFileProperties(this JsonFileConnectionInfo json)
        {
            if (json == null) throw new DashboardParameterNullException(nameof(json));
            return new FileProperties
            {
                CheckIfExists = json.CheckIfExists,
                ExtensionFilter = json.ExtensionFilter,
                FilePath = json.FilePath,
                MultiSelect = json.MultiSelect,
            };
        }

        /// <summary>
        /// Mirror of the connection writer. The provider for the connection's PluginUID builds the
        /// model connection with the dashboard, then SelectedTablesInfo and Tag are set from the
        /// JSON directly.
        /// </summary>
        public static ConnectionBase ToModelConnectionBase(this JsonConnectionBase connection, DashboardContainer dashboard)
        {
            var jsonProvider = connection != null ? JsonProviderResolver.GetConnectionPluginJsonProvider(connection.PluginUID) : null;
            var tempConnection = jsonProvider?.ToModel<ConnectionBase, JsonConnectionBase>(connection, dashboard);
            tempConnection.SelectedTablesInfo = connection.SelectedTablesInfo;
            tempConnection.Tag = connection.Tag;
            return tempConnection;
        }
        #endregion
        #region DataSource
        /// <summary>
        /// A null JSON data source throws DashboardParameterNullException. The Buffer is rebuilt as
        /// a connection and cast with as, so a connection that is not a BufferConnectionBase
        /// becomes a null Buffer.
        /// </summary>
        public static DataSource ToModelDataSource(this JsonDataSource datasource, DashboardContainer dashboard)
        {
            if (datasource == null)
                throw new DashboardParameterNullException(nameof(datasource));

            var modelConnection = datasource != null ? new DataSource(dashboard)
            {
                Id = datasource.Id,
                Name = datasource.Name,
                Buffer = datasource.Buffer?.ToModelConnectionBase(dashboard) as BufferConnectionBase,
                PublishId = datasource.PublishId,
                OriginalDataSource = datasource.OriginalDataSource,
                Permission = datasource.Permission?.ToModel()
            } : null;

            // The child collections are filled after construction by appending to the lists the
            // new DataSource already owns, in the order relations, main filters, expressions,
            // tables. Main filters may be expression fields, and ToModelDataSourceField picks the
            // right type for them.
            modelConnection?.TableRelations.AddRange(datasource.TableRelations?.Select(e => e.ToModelDataTableJoinInfo()));
            modelConnection?.MainFilters.AddRange(datasource.MainFilters?.Select(e => e.ToModelDataSourceField(dashboard)));
            modelConnection?.Expressions.AddRange(datasource.Expressions?.Select(e => e.ToModelDataSourceExpressionField(dashboard)));

            modelConnection?.Tables.AddRange(datasource.Tables?.Select(t => t.ToModelDataSourceTable(dashboard)));
            return modelConnection;
        }

        /// <summary>
        /// Restores the four permission flags. A null JSON permission gives a null Permission on
        /// the data source.
        /// </summary>
        public static DataSourcePermissionEntity ToModel(this JsonDataSourcePermission permission)
        {
            if (permission != null)
            {
                return new DataSourcePermissionEntity
                {
                    CanDelete = permission.CanDelete,
                    CanRead = permission.CanRead,
                    CanSchedule = permission.CanSchedule,
                    CanWrite = permission.CanWrite
                };
            }
            return null;
        }
        #endregion
        #region Parameters
        /// <summary>
        /// Reverses the renaming done in the AutoRefreshSetting writer, putting the JSON names back
        /// into the model's lower-case members. A null configuration gives null, and
        /// DashboardContainer.Load then receives null for its refresh settings.
        /// </summary>
        public static AutoRefreshSetting ToModelAutoRefreshSetting(this JsonAutoRefreshConfiguration refreshConfig)
        {
            if (refreshConfig != null)
            {
                return new AutoRefreshSetting
                {
                    enableAutoRefresh = refreshConfig.IsRefresh,
                    enableClientCaching = refreshConfig.ClientCaching,                  
                    interval = refreshConfig.Interval,
                    widgetCollection = refreshConfig.Widgets,
                    isRefreshWidget = refreshConfig.RefreshWidget,
                    isRefreshRowCount = refreshConfig.RefreshRowCount
                };
            }
            return null;
        }
        #endregion
        #region Variable
        public static VariableParameter ToModelVariableParameter(this JsonVariableParameter variable, DashboardContainer dashboard)
        {
            return null;
        }

        /// <summary>
        /// Copies the four binding members back one to one.
        /// </summary>
        public static VariableBinding ToModelVariableBinding(this JsonVariableBinding binding)
        {
            if (binding != null)
            {
                return new VariableBinding
                {
                    BindingType = binding.BindingType,
                    IsEnabled = binding.IsEnabled,
                    Key = binding.Key,
                    SenderId = binding.SenderId
                };
            }
            return null;
        }
        #endregion
        #region Widget     

        /// <summary>
        /// Restores grid placement exactly as written, with no checks on the range or size of the
        /// spans.
        /// </summary>
        public static WidgetBounds ToModelWidgetBounds(this JsonWidgetBounds json)
        {
            if (json != null)
            {
                return new WidgetBounds
                {
                    Column = json.Column,
                    ColumnSpan = json.ColumnSpan,
                    Row = json.Row,
                    RowSpan = json.RowSpan
                };
            }
            return null;
        }

        public static FormatOptions ToModelFormatOptions(this JsonFormatOptions json)
        {
            if (json != null)
            {
                return new FormatOptions
                {
                    MeasureFormat = json.MeasureFormat,
                    AbbreviationType = json.AbbreviationType,
                    DecimalPoints = json.DecimalPoints,
                    NegativeValueFormat = json.NegativeValueFormat,
                    Culture = json.Culture,
                    Prefix = json.Prefix,
                    Suffix = json.Suffix
                };
            }
            return null;
        }
        /// <summary>
        /// If the JSON object is an advanced appearance, it is rebuilt as a
        /// WidgetAdvancedAppearance so the export and title settings come back. Otherwise only the
        /// three basic fields are restored.
        /// </summary>
        public static WidgetAppearance ToModelWidgetAppearance(this JsonWidgetAppearance json)
        {
            if (json != null)
            {
                var appearance = json as JsonWidgetAdvancedAppearance;
                return appearance == null ? new WidgetAppearance
                {
                    CornerRadius = json.CornerRadius,
                    EnableComment = json.EnableComment,
                    ShowBorder = json.ShowBorder
                } : appearance.ToModelWidgetAdvancedAppearance();
            }
            return null;
        }

        /// <summary>
        /// ShowHierarchicalFiltering, ShowActAsMaster and ShowAllowFilter are passed to the
        /// constructor in that order. The remaining four flags are set in the initializer. Anyone
        /// changing the FilterOptions constructor must keep this argument order, because the three
        /// values share a type and swapping them would still compile.
        /// </summary>
        public static FilterOptions ToModelFilterOptions(this JsonFilterOptions data)
        {
            if (data != null)
            {
                return new FilterOptions(data.ShowHierarchicalFiltering, data.ShowActAsMaster, data.ShowAllowFilter)
                {
                    ActAsMaster = data.ActAsMaster,
                    AllowFilter = data.AllowFilter,
                    EnableHierarchicalFiltering = data.EnableHierarchicalFiltering,
                    IgnoreFilterActions = data.IgnoreFilterActions
                };
            }
            return null;
        }

        /// <summary>
        /// Pattern-matches the JSON link type in the same order as the writer. Null and unknown
        /// subtypes give null.
        /// </summary>
        public static WidgetLink ToModelWidgetLink(this JsonWidgetLink data)
        {
            switch (data)
            {
                case JsonWidgetDashboardLink item:
                    return item.ToModelWidgetDashboardLink();
                case JsonWidgetUrlLink widgetLink:
                    return widgetLink.ToModelWidgetUrlLink();
                case JsonWidgetInternalLink item:
                    return item.ToModelWidgetInternalLink();
            }
            return null;
        }
        public static WidgetDashboardLink ToModelWidgetDashboardLink(this JsonWidgetDashboardLink data)
        {
            if (data != null)
            {
                return new WidgetDashboardLink
                {
                    DashboardTab = data.DashboardTab,
                    DashboardTarget = data.DashboardTarget
                };
            }
            return null;
        }
        public static WidgetUrlLink ToModelWidgetUrlLink(this JsonWidgetUrlLink data)
        {
            if (data != null)
            {
                return new WidgetUrlLink
                {
                    AppendColumnName = data.AppendColumnName,
                    BaseUrl = data.BaseUrl,
                    Mode = data.Mode
                };
            }
            return null;
        }
        public static WidgetInternalLink ToModelWidgetInternalLink(this JsonWidgetInternalLink data)
        {
            if (data != null)
            {
                return new WidgetInternalLink
                {
                    TabTarget = data.TabTarget,
                };
            }
            return null;
        }
        public static WidgetAdvancedAppearance ToModelWidgetAdvancedAppearance(this JsonWidgetAdvancedAppearance json)
        {
            if (json != null)
            {
                return new WidgetAdvancedAppearance
                {
                    CornerRadius = json.CornerRadius,
                    CSVExport = json.CSVExport,
                    EnableComment = json.EnableComment,
                    ExcelExport = json.ExcelExport,
                    ImageExport = json.ImageExport,
                    PDFExport = json.PDFExport,
                    ShowBorder = json.ShowBorder,
                    ShowMaximize = json.ShowMaximize,
                    TitleAlignment = json.TitleAlignment,
                    TitleColor = json.TitleColor
                };
            }
            return null;
        }

        /// <summary>
        /// The widget model is built by the provider for the widget's PluginUID, together with the
        /// dashboard. An unregistered UID gives null through the ?.
        /// </summary>
        public static WidgetConfigurationBase ToModelWidgetConfigurationBase(this JsonWidgetConfigurationBase widget, DashboardContainer dashboard)
        {
            if (widget != null)
            {
                var jsonProvider = JsonProviderResolver.GetWidgetPluginJsonProvider(widget.PluginUID);
                return jsonProvider?.ToModel<WidgetConfigurationBase, JsonWidgetConfigurationBase>(widget, dashboard);
            }
            return null;
        }
        #endregion
        #region Datasource Field
        /// <summary>
        /// JSON expression fields are caught before the base mapping so they come back as
        /// DataSourceExpressionField. TableFullId is mapped back into TableIdentifier, the reverse
        /// of the name used when writing.
        /// </summary>
        public static DataSourceField ToModelDataSourceField(this JsonDataSourceField field, DashboardContainer dashboard)
        {
            switch (field)
            {
                case JsonDataSourceExpressionField expressionField:
                    return expressionField.ToModelDataSourceExpressionField(dashboard);
            }
            if (field != null)
                return new DataSourceField(dashboard)
                {
                    Id = field.Id,
                    SourceQueryField = field.SourceQueryField?.ToModelQueryField(dashboard),
                    TableIdentifier = field.TableFullId,
                    FilterRankLimit = field.FilterRankLimit,
                    Format = field.Format?.ToModelFormatOptions(),
                    UniqueColumnName = field.UniqueColumnName,
                    ParentFieldId = field.ParentFieldId
                };
            return null;
        }

        /// <summary>
        /// FullId can only be given through the DataSourceExpressionField constructor, so it is
        /// passed there along with the dashboard. The other members are set in the initializer.
        /// </summary>
        public static DataSourceExpressionField ToModelDataSourceExpressionField(
            this JsonDataSourceExpressionField field, DashboardContainer dashboard)
        {
            if (field != null)
                return new DataSourceExpressionField(dashboard, field.FullId)
                {
                    Id = field.Id,
                    SourceQueryField = field.SourceQueryField?.ToModelQueryField(dashboard),
                    TableIdentifier = field.TableFullId,
                    Aggregate = field.Aggregate,
                    FilterRankLimit = field.FilterRankLimit,
                    Format = field.Format?.ToModelFormatOptions(),
                    UniqueColumnName = field.UniqueColumnName
                };
            return null;
        }
        #endregion
        #region Query Fields
        /// <summary>
        /// Rebuilds the nested parts through their own converters. Expression and CustomExpression
        /// both call ToModelExpressionField, and the overload is chosen by their static JSON type.
        /// Filter is converted only when present, because ToModelAndOrFilter throws on null.
        /// </summary>
        public static QueryField ToModelQueryField(this JsonQueryField field, DashboardContainer dashboard)
        {
            if (field != null)
                return new QueryField
                {
                    Alias = field.Alias,
                    Conversion = field.Conversion?.ToModelConversionInfo(),
                    Distinct = field.Distinct,
                    Expression = field.Expression?.ToModelExpressionField(dashboard),
                    CustomExpression = field.CustomExpression?.ToModelExpressionField(dashboard),
                    Filter = field.Filter?.ToModelAndOrFilter(dashboard),
                    Id = field.Id,
                    IsExpressionField = field.IsExpressionField,
                    IsInResult = field.IsInResult,
                    Sorting = field.Sorting,
                    Order = field.Order,
                    TableId = field.TableId,
                    Type = field.Type?.ToModelDataTypeInfo(),
                    IsTop = field.IsTop,
                    IsCondition = field.IsCondition
                };
            return null;
        }
        #endregion

        public static ConversionInfo ToModelConversionInfo(this JsonConversionInfo conversion)
        {
            if (conversion != null)
                return new ConversionInfo
                {
                    OutputType = conversion.OutputType
                };
            return null;
        }

        /// <summary>
        /// Restores a filter's column description. Its query field is converted with the dashboard
        /// so it can hold its own nested filters.
        /// </summary>
        public static InnerColumnInfo ToModelInnerColumnInfoInfo(this JsonInnerColumnInfo field, DashboardContainer dashboard)
        {
            if (field != null)
                return new InnerColumnInfo
                {
                    Name = field.Name,
                    Id = field.Id,
                    SourceQueryField = field.SourceQueryField?.ToModelQueryField(dashboard),
                    TableIdentifier = field.TableIdentifier,
                    Format = field.Format,
                    IsFormat = field.IsFormat
                };
            return null;
        }
        /// <summary>
        /// FilterInfo is built with the dashboard. Its Value and ColumnInfo are converted by the
        /// matching readers, and the remaining members are copied as they are.
        /// </summary>
        public static FilterInfo ToModelFilterInfo(this JsonFilterInfo filter, DashboardContainer dashboard)
        {
            if (filter != null)
                return new FilterInfo(dashboard)
                {
                    Conversion = filter.Conversion?.ToModelConversionInfo(),
                    Format = filter.Format,
                    Operator = filter.Operator,
                    Value = filter.Value?.ToModelValueInfo(dashboard),
                    FilterType = filter.FilterType,
                    FilterCatagory = filter.FilterCatagory,
                    Order = filter.Order,
                    Rank = filter.Rank,
                    ColumnInfo = filter.ColumnInfo?.ToModelInnerColumnInfoInfo(dashboard),
                    HasEmpty = filter.HasEmpty,
                    HasNull = filter.HasNull,
                    IsHierarchicalFilter = filter.IsHierarchicalFilter,
                };
            return null;
        }


        /// <summary>
        /// The dashboard is accepted here but not used. The value and its IsVariable flag are
        /// copied as they are.
        /// </summary>
        public static ValueInfo ToModelValueInfo(this JsonValueInfo value, DashboardContainer dashboard)
        {
            if (value != null)
                return new ValueInfo
                {
                    IsVariable = value.IsVariable,
                    Value = value.Value,
                };
            return null;
        }

        public static DataTypeInfo ToModelDataTypeInfo(this JsonDataTypeInfo type)
        {
            if (type != null)
                return new DataTypeInfo
                {
                    ConnectionTypeString = type.ConnectionTypeString,
                    Type = type.Type
                };
            return null;
        }

        /// <summary>
        /// A null root throws. Otherwise the new filter keeps IndexOrder, and its Elements are
        /// filled by converting each JSON element recursively.
        /// </summary>
        public static AndOrFilter ToModelAndOrFilter(this JsonAndOrFilter root, DashboardContainer dashboard)
        {
            if (root == null)
                throw new DashboardParameterNullException(nameof(root));
            var filter = root != null ? new AndOrFilter
            {
                IndexOrder = root.IndexOrder
            } : null;
            filter?.Elements.AddRange(root.Elements?.Select(e => e.ToModelAndOrElementFilterInfo(dashboard)));
            return filter;
        }

        /// <summary>
        /// Recursive step of reading the filter tree. A null element throws, the element's
        /// FilterInfo is rebuilt, and each sub-element is converted by this same method and
        /// appended. So a null entry at any depth throws for the whole tree.
        /// </summary>
        public static AndOrElement<FilterInfo> ToModelAndOrElementFilterInfo(this JsonAndOrElement<JsonFilterInfo> element, DashboardContainer dashboard)
        {
            if (element == null)
                throw new DashboardParameterNullException(nameof(element));

            var result = element != null ? new AndOrElement<FilterInfo> ()
            {
               Element = element.Element?.ToModelFilterInfo(dashboard),
               Operator = element.Operator,

            } : null;
           result?.SubElements.AddRange(element.SubElements?.Select(e => e.ToModelAndOrElementFilterInfo(dashboard)));
            return result;
        }

        /// <summary>
        /// A null root throws. Otherwise the top-level join elements are converted and appended to
        /// the new root.
        /// </summary>
        public static AndOrRoot<JoinOn> ToModelAndOrRootJoinOn(this JsonAndOrRoot<JsonJoinOn> root)
        {
            if (root == null)
                throw new DashboardParameterNullException(nameof(root));
            var filter = root == null ? null : new AndOrRoot<JoinOn>();
            filter?.Elements.AddRange(root.Elements?.Select(e => e.ToModelAndOrElementJoinOn()));
            return filter;
        }

        /// <summary>
        /// Join-condition version of the recursive element reader. Sub-elements are converted by
        /// this same method.
        /// </summary>
        public static AndOrElement<JoinOn> ToModelAndOrElementJoinOn(this JsonAndOrElement<JsonJoinOn> element)
        {
            if (element == null)
                throw new DashboardParameterNullException(nameof(element));

            var result = element != null ? new AndOrElement<JoinOn>()
            {
                Element = element.Element?.ToModelJoinOn(),
                Operator = element.Operator,

            } : null;
            result?.SubElements.AddRange(element.SubElements?.Select(e => e.ToModelAndOrElementJoinOn()));
            return result;
        }

        /// <summary>
        /// Only the expression text is restored. The dashboard argument is not used.
        /// </summary>
        public static ExpressionField ToModelExpressionField(this JsonExpressionField expressionField, DashboardContainer dashboard)
        {
            if (expressionField != null)
                return new ExpressionField
                {
                    Expression = expressionField.Expression,
                };
            return null;
        }
        /// <summary>
        /// Same name as the plain expression reader, but this overload takes the JSON custom
        /// expression and restores its display text, formatted expression, field name and
        /// aggregation flags as well.
        /// </summary>
        public static CustomExpressionField ToModelExpressionField(this JsonCustomExpressionField expressionField, DashboardContainer dashboard)
        {
            if (expressionField != null)
                return new CustomExpressionField
                {
                    Expression = expressionField.Expression,
                    DisplayText = expressionField.DisplayText,
                    FormattedExpression = expressionField.FormattedExpression,
                    HasFieldName = expressionField.HasFieldName,
                    IsAggregation = expressionField.IsAggregation,
                    FieldName = expressionField.FieldName
                };
            return null;
        }
        /// <summary>
        /// Restores the rule's IsEnabled, Unit and Value as they were written.
        /// </summary>
        public static TimeValidationRule ToModelTimeValidationRule(this JsonTimeValidationRule rule)
        {
            if (rule != null)
                return new TimeValidationRule
                {
                    IsEnabled = rule.IsEnabled,
                    Unit = rule.Unit,
                    Value = rule.Value
                };
            return null;
        }

        #region DataSource Table

        /// <summary>
        /// A null table throws. A base DataSourceTable is built first, but the switch hands the
        /// derived JSON types to their own readers and returns their result, so that object is used
        /// only for the plain table type.
        /// </summary>
        public static DataSourceTable ToModelDataSourceTable(this JsonDataSourceTable table, DashboardContainer dashboard)
        {
            if (table == null)
                throw new DashboardParameterNullException(nameof(table));
            var tableResult = table != null ? new DataSourceTable
            {
                ConnectionId = table.ConnectionId,
                Id = table.Id,
                Name = table.Name,
                Schema = table.Schema,
                IsShared = table.IsShared,
                SourceId = table.SourceId,
                Alias = table.Alias
            } : null;
            switch (table)
            {
                case JsonDataSourceProgrammabilityTable programmabilityTable:
                    return programmabilityTable.ToModelDataSourceProgrammabilityTable(dashboard);
                case JsonDataSourceCustomQueryTable queryTable:
                    return queryTable.ToModelDataSourceCustomQueryTable(dashboard);
                case JsonDataSourceViewTable viewTable:
                    return viewTable.ToModelDataSourceViewTable(dashboard);
            }

            if (tableResult == null)
            {
                return null;
            }

            // Fields and nested columns are converted as data source fields, so expression fields
            // among them keep their type. The bounds are then copied member by member onto the
            // table's existing Bounds object. The JSON table must therefore carry a non-null
            // Bounds.
            tableResult.NestedColumnInfo?.AddRange(table.NestedColumnInfo?.Select(f => f.ToModelDataSourceField(dashboard)).ToList());
            tableResult.Fields.AddRange(table.Fields?.Select(f => f.ToModelDataSourceField(dashboard)).ToList());
            tableResult.Bounds.X = table.Bounds.X;
            tableResult.Bounds.Y = table.Bounds.Y;
            tableResult.Bounds.Width = table.Bounds.Width;
            tableResult.Bounds.Height = table.Bounds.Height;
            return tableResult;
        }

        /// <summary>
        /// A null table throws. The CustomQuery text is restored, the fields are appended and the
        /// bounds are copied member by member, so the JSON table must carry non-null Bounds.
        /// </summary>
        public static DataSourceCustomQueryTable ToModelDataSourceCustomQueryTable(this JsonDataSourceCustomQueryTable table, DashboardContainer dashboard)
        {
            if (table == null)
                throw new DashboardParameterNullException(nameof(table));
            var tableResult = table != null ? new DataSourceCustomQueryTable(dashboard)
            {
                ConnectionId = table.ConnectionId,
                Id = table.Id,
                Name = table.Name,
                CustomQuery = table.CustomQuery,
                Schema = table.Schema
            } : null;

            if (tableResult == null)
            {
                return null;
            }

            tableResult.Fields.AddRange(table.Fields?.Select(f => f.ToModelDataSourceField(dashboard)).ToList());
            tableResult.Bounds.X = table.Bounds.X;
            tableResult.Bounds.Y = table.Bounds.Y;
            tableResult.Bounds.Width = table.Bounds.Width;
            tableResult.Bounds.Height = table.Bounds.Height;
            return tableResult;
        }

        /// <summary>
        /// A null table throws. The fields are appended, then the procedure parameters, each
        /// rebuilt with the dashboard. The bounds are copied member by member and need a non-null
        /// JSON Bounds.
        /// </summary>
        public static DataSourceProgrammabilityTable ToModelDataSourceProgrammabilityTable(this JsonDataSourceProgrammabilityTable table, DashboardContainer dashboard)
        {
            if (table == null)
                throw new DashboardParameterNullException(nameof(table));
            var tableResult = table != null ? new DataSourceProgrammabilityTable(dashboard)
            {
                ConnectionId = table.ConnectionId,
                ProgrammabilityId = table.ProgrammabilityId,
                Id = table.Id,
                Name = table.Name,
                Type = table.Type,
                Schema = table.Schema
            } : null;
            if (tableResult != null)
            {
                tableResult.Fields.AddRange(table.Fields?.Select(f => f.ToModelDataSourceField(dashboard)).ToList());
            }
            tableResult?.Parameters.AddRange(table.Parameters?.Select(p => p.ToModelDataSourceProgrammabilityParameter(dashboard)));
            tableResult.Bounds.X = table.Bounds.X;
            tableResult.Bounds.Y = table.Bounds.Y;
            tableResult.Bounds.Width = table.Bounds.Width;
            tableResult.Bounds.Height = table.Bounds.Height;
            return tableResult;
        }

        public static DataSourceViewTable ToModelDataSourceViewTable(this JsonDataSourceViewTable table, DashboardContainer dashboard)
        {
            if (table == null)
                throw new DashboardParameterNullException(nameof(table));
            // The view table's constructor takes the JSON Id, and Id is also set again in the
            // initializer.
            var tableResult = table != null ? new DataSourceViewTable(table.Id)
            {
                ConnectionId = table.ConnectionId,
                Id = table.Id,
                Name = table.Name,
                Schema = table.Schema
            } : null;
            if (tableResult != null)
            {
                tableResult.Fields.AddRange(table.Fields?.Select(f => f.ToModelDataSourceField(dashboard)).ToList());
            }
            tableResult.Bounds.X = table.Bounds.X;
            tableResult.Bounds.Y = table.Bounds.Y;
            tableResult.Bounds.Width = table.Bounds.Width;
            tableResult.Bounds.Height = table.Bounds.Height;
            return tableResult;
        }

        /// <summary>
        /// Rebuilds a procedure parameter with its type and value. TableFullId goes back into
        /// TableIdentifier.
        /// </summary>
        public static DataSourceProgrammabilityParameter ToModelDataSourceProgrammabilityParameter(this JsonDataSourceProgrammabilityParameter parameter, DashboardContainer dashboard)
        {
            if (parameter != null)
            {
                return new DataSourceProgrammabilityParameter(dashboard)
                {
                    Id = parameter.Id,
                    Type = parameter.Type?.ToModelDataTypeInfo(),
                    Value = parameter.Value?.ToModelValueInfo(dashboard),
                    IsNull = parameter.IsNull,
                    TableIdentifier = parameter.TableFullId
                };
            }
            return null;
        }

        #endregion

        #region DataTableJoinInfo
        /// <summary>
        /// Restores a table relation. Its JoinOn tree is converted only when present, because
        /// ToModelAndOrRootJoinOn throws on null.
        /// </summary>
        public static DataTableJoinInfo ToModelDataTableJoinInfo(this JsonDataTableJoinInfo join)
        {
            if (join != null)
                return new DataTableJoinInfo
                {
                    JoinOn = join.JoinOn?.ToModelAndOrRootJoinOn(),
                    Type = join.Type,
                    LeftTableIdentifier = join.LeftTableIdentifier,
                    RightTableIdentifier = join.RightTableIdentifier
                };
            return null;
        }

        /// <summary>
        /// Both field references are converted, and Value and IsValueBased are restored whatever
        /// the value of the flag.
        /// </summary>
        public static JoinOn ToModelJoinOn(this JsonJoinOn joinOn)
        {
            if (joinOn != null)
                return new JoinOn
                {
                    Field1 = joinOn.Field1?.ToModelFieldReferenceInfo(),
                    Field2 = joinOn.Field2?.ToModelFieldReferenceInfo(),
                    Operator = joinOn.Operator,
                    IsValueBased = joinOn.IsValueBased,
                    Value = joinOn.Value
                };
            return null;
        }

        /// <summary>
        /// Restores a field reference, converting its Conversion only when one was written.
        /// </summary>
        public static FieldReferenceInfo ToModelFieldReferenceInfo(this JsonFieldReferenceInfo reference)
        {
            if (reference != null)
                return new FieldReferenceInfo
                {
                    ConnectionId = reference.ConnectionId,
                    Conversion = reference.Conversion?.ToModelConversionInfo(),
                    FieldId = reference.FieldId,
                    Format = reference.Format,
                    TableId = reference.TableId,
                    Id = reference.Id
                };
            return null;
        }


        #endregion

        #region BufferUpdateManager

        /// <summary>
        /// The manager is created through Activator.CreateInstance with nonPublic set to true,
        /// which can call a non-public parameterless constructor. The timestamps are appended to
        /// its existing BufferConnections, with an empty array used when the JSON list is null.
        /// </summary>
        public static BufferUpdateManager ToModelBufferUpdateManager(this JsonBufferUpdateManager manager)
        {
            BufferUpdateManager result = null;
            if (manager != null)
            {
                result = Activator.CreateInstance(typeof (BufferUpdateManager), true) as BufferUpdateManager ;
                if (result != null)
                {
                    result.BufferConnections.AddRange(manager.BufferConnections?.Select(ToModelConnectionTimeStamp) ?? new ConnectionTimeStamp[0]);
                    result.DefaultValidationRule = manager.DefaultValidationRule?.ToModelTimeValidationRule();
                }
            }
            return result;
        }
        /// <summary>
        /// A null timestamp entry throws. Otherwise SourceId and TargetId are copied and each
        /// per-table timestamp is converted and appended to the new object's TimeStamps list.
        /// </summary>
        public static ConnectionTimeStamp ToModelConnectionTimeStamp(this JsonConnectionTimeStamp timestamp)
        {
            if (timestamp == null)
                throw new DashboardParameterNullException(nameof(timestamp));
            var timeStamp = timestamp != null ? new ConnectionTimeStamp
            {
                SourceId = timestamp.SourceId,
                TargetId = timestamp.TargetId
            } : null;
            timeStamp?.TimeStamps.AddRange(timestamp.TimeStamps?.Select(ToModelTimeStampInfo));
            return timeStamp;
        }

        /// <summary>
        /// Copies one table name and its timestamp as they are.
        /// </summary>
        public static TimeStampInfo ToModelTimeStampInfo(this JsonTimeStampInfo timestamp)
        {
            if (timestamp != null)
                return new TimeStampInfo
                {
                    Table =  timestamp.Table,
                    TimeStamp = timestamp.TimeStamp,
                };
            return null;
        }
        #endregion
        #endregion
    }
}

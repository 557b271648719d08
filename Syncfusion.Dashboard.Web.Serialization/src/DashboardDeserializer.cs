/*
 * Rebuilds an in-memory dashboard model from a set of serialized XML files, passed as a dictionary
 * of path to XML text, and reports the features it could not carry over. OpenDashboard resets the
 * shared state and calls Open. Open picks the newer layout when a "Settings.xml" key is present
 * and routes each file by folder or file name; otherwise it reads the older DataSources and
 * Dashboard files. Data sources go through LoadDataSource, which builds a connection from a plugin
 * and a connection extension, then adds tables, expression fields, join relations and initial
 * filters to the shared container. Widgets are dispatched by LoadReports to the widget
 * deserializer, and their layout bounds are applied last by UpdateLayout.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Web.Script.Serialization;
using System.Xml;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Dashboard;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Core.Exceptions;
using Syncfusion.Dashboard.Core.Helpers;
using Syncfusion.Dashboard.Web.Serialization.Data;
using Syncfusion.Dashboard.Web.Serialization.Helpers;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Data;
using DataSource = Syncfusion.Dashboard.Core.DataSources.DataSource;
using ParameterColumn = Syncfusion.Dashboard.Core.DataSources.ParameterColumn;
using ParameterColumnItem = Syncfusion.Dashboard.Core.DataSources.ParameterColumnItem;
using SimplifiedDataType = Syncfusion.Dashboard.Core.SimplifiedDataType;
using JoinType = Syncfusion.Dashboard.Core.Connection.JoinType;
using ImplicitConversionExtensions = Syncfusion.Dashboard.Core.Connection.ImplicitConversionExtensions;

namespace Syncfusion.Dashboard.Web.Serialization
{
    /// <summary>
    /// One instance carries the state of a single open in its fields: container, widget
    /// deserializer, widget list, master filter list, layout and unsupported list. Every method
    /// reads or writes these fields, so SaveInformation, UpdateLayout and AddTargetDataSourceId act
    /// on whatever the last open left behind.
    /// </summary>
    public class DashboardDeserializer
    {

        #region Constructor
        public WidgetSerializer WidgetSerializer;
        /// <summary>
        /// List to store all the load properties of widgets
        /// </summary>
        private List<Object> widgetProperties = new List<object>();

        /// <summary>
        /// List to store master slave filter information
        /// </summary>
        private List<MasterSlaveFilterAction> MasterFilterInfo = new List<MasterSlaveFilterAction>();

        /// <summary>
        /// Variable to store widget deserializer
        /// </summary>
        private WidgetDeserializer widgetDeserializer;

        /// <summary>
        /// Variable to store dashboard container
        /// </summary>
        private DashboardContainer container;

        /// <summary>
        /// Variable to decide whether dashboard is new or old
        /// </summary>
        private bool isNewDashboard;

        /// <summary>
        /// variable to store the dashboard layout
        /// </summary>
        internal Base.Serialization.DashboardLayout dashboardLayout;

        /// <summary>
        /// Deserialize the entire dashboard xml
        /// </summary>
        public DashboardDeserializer()
        {
            // The container and the widget deserializer are not created here. They stay null until
            // OpenDashboard runs, so Open must not be the first call made on a new instance.
            dashboardLayout = new Base.Serialization.DashboardLayout();
            // Created here and again in OpenDashboard, because AddToUnSupportedList calls Any on
            // this list without a null check. DeserializeDataSource can reach that call through
            // LoadDataSource before any open has happened.
            UnSupportedItems = new List<UnSupportedElements>();
        }
        #endregion

        #region Methods

        /// <summary>
        ///  this method is used to load the dashboard model class from the dashboard xml files which are been serialized
        /// </summary>
        /// <param name="files">files- names and contents of the dashboard xml's</param>
        public Dictionary<DashboardInfoType, object> OpenDashboard(Dictionary<string, string> files)
        {
            // Each call starts from a fresh container, widget deserializer, widget list, master
            // filters, layout and unsupported list. Calling Open directly reuses whatever is
            // already set.
            container = DashboardContainer.New();
            // The widget deserializer is bound to the same new container that data sources are
            // added to. Widgets and their data sources therefore end up in one model.
            widgetDeserializer = new WidgetDeserializer(container);
            widgetProperties = new List<object>();
            MasterFilterInfo = new List<MasterSlaveFilterAction>();
            dashboardLayout = new Base.Serialization.DashboardLayout();
            UnSupportedItems = new List<UnSupportedElements>();
            // Open fills the fields that were just reset and returns them in its result
            // dictionary. The returned widget list and container are the same objects held by this
            // instance.
            return this.Open(files);
        }
        #region Supported Properties
        public List<UnSupportedElements> UnSupportedItems { get; set; }
        private void AddToUnSupportedList(UnSupportedElements element)
        {
            // Deduplicates by Type only. A second "Filter Panel" entry is dropped even if its
            // Element text differs, so each unsupported feature appears once however many files
            // contain it.
            if (!UnSupportedItems.Any(i => i.Type == element?.Type))
            {
                this.UnSupportedItems?.Add(element);
            }
        }
        #endregion
        /// <summary>
        /// Routes every file by its key and fills the container, the widget list, the master
        /// filters and the layout, then packages them with the unsupported list. Dictionary
        /// enumeration order matters in both branches. In the newer layout, refresh widget names
        /// are set only for widget files read after Settings.xml. In the older layout, relational
        /// reports attach only to widgets already read from the Dashboard file.
        /// </summary>
        public Dictionary<DashboardInfoType, object> Open(Dictionary<string, string> files)
        {
            // A fresh GUID is made on each call and is handed only to LoadSettings.
            var dashboardGuid = Guid.NewGuid().ToString();
            var results = new Dictionary<DashboardInfoType, object>();
            // Matching here is exact and case-sensitive, while the routing below upper-cases
            // names. A key such as "settings.xml" is still read as settings, but the whole set is
            // then treated as the older layout.
            isNewDashboard = files.ContainsKey("Settings.xml") ? true : false;
            if (isNewDashboard)
            {
                foreach (var key in files.Keys)
                {
                    // GetDirectoryName returns the full folder part of the key. Only keys sitting
                    // directly under a top-level folder named DataSources, in any case, match:
                    // "DataSources/a.xml" matches, while "x/DataSources/a.xml" does not.
                    if (Path.GetDirectoryName(key).ToUpper() == "DATASOURCES")
                    {
                        var datasourceInfo = DashboardFileSerializer.xmlDataSourceSerializer.Deserialize(new StringReader(files[key])) as Base.Serialization.DataSource;
                        // isSample is false, so the data source keeps the Id stored in its XML.
                        // Its container id therefore becomes "Datasource_" followed by that Id,
                        // and filter targets and widgets can still find it.
                        this.LoadDataSource(datasourceInfo, container, false);
                        // The data source itself is still loaded. Its user filters are not
                        // converted; they are only recorded as an unsupported feature.
                        if (datasourceInfo?.UserFilters.Count > 0)
                        {
                            this.AddToUnSupportedList(new UnSupportedElements() { Type = "User Filter", Element = "User Filter" });
                        }
                    }
                    else if (Path.GetDirectoryName(key).ToUpper() == "DASHBOARDS")
                    {
                        // The last Dashboards file read wins. Its Layout entries give UpdateLayout
                        // the row, column and span of each widget at the end of Open.
                        this.dashboardLayout = DashboardFileSerializer.xmlDashboardSerializer.Deserialize(new StringReader(files[key])) as Base.Serialization.DashboardLayout;
                    }
                    else if (Path.GetDirectoryName(key).ToUpper() == "WIDGETS")
                    {
                        var itemInfo = DashboardFileSerializer.xmlReportSerializer.Deserialize(new StringReader(files[key])) as Base.Serialization.Report;
                        var element = itemInfo.DashboardItem;
                        // Items not on the canvas are not deserialized. The refresh-name step
                        // below still runs for them, because `element` is taken before this check.
                        if (!itemInfo.DashboardItem.IsNotInCanvas)
                        {
                            // Date pickers are exempt. For other widgets, any selected filter
                            // value whose date format is DynamicRange is removed before
                            // deserializing, and the removal is recorded once as "Relative Date
                            // Filters".
                            if (itemInfo?.DashboardItem.WidgetType != Base.Serialization.ItemType.DatePicker && itemInfo != null)
                            {
                                if (itemInfo.DashboardItem.SelectedFilterValues?.Any(i => i.DateFilterInfo?.DateFormat == DateTimeFormat.DynamicRange) == true)
                                {
                                    itemInfo?.DashboardItem.SelectedFilterValues?.RemoveAll(i => i.DateFilterInfo?.DateFormat == DateTimeFormat.DynamicRange);
                                    this.AddToUnSupportedList(new UnSupportedElements() { Type = "Relative Date Filters", Element = "Relative Date Filters" });
                                }
                            }
                            // A null result means LoadReports has no case for this widget type.
                            // Such widgets are not added to the widget list.
                            var widgetProperty = this.LoadReports(itemInfo);
                            if (widgetProperty != null)
                            {
                                this.widgetProperties?.Add(widgetProperty);
                            }
                            else
                            {
                                // Items of type None are skipped quietly; any other unhandled type
                                // is listed as unsupported under its type name.
                                if (itemInfo?.DashboardItem?.WidgetType.ToString().ToUpper() != "NONE")
                                {
                                    this.AddToUnSupportedList(new UnSupportedElements() { Type = itemInfo?.DashboardItem?.WidgetType.ToString(), Element = itemInfo?.DashboardItem?.WidgetType.ToString() });
                                }
                            }
                        }
                        // RefreshSettings.widgetCollection is filled by LoadSettings. If
                        // Settings.xml has not been enumerated yet, this count is zero and the
                        // widget's refresh entry keeps no name.
                        if (this.container.RefreshSettings != null && container.RefreshSettings.widgetCollection.Count > 0)
                        {
                            GetRefreshSettingWidgetName(container, element);
                        }
                    }
                    else if (Path.GetFileNameWithoutExtension(key).ToUpper() == "SETTINGS")
                    {
                        var settingsInfo = DashboardFileSerializer.xmlSettingsSerializer.Deserialize(new StringReader(files[key])) as SettingsWithTitle;
                        // Besides title, description, comments, refresh settings and parameter
                        // columns, LoadSettings replaces MasterFilterInfo and sets the desktop
                        // flag on the widget deserializer. Widget files deserialized before this
                        // call do not see that flag.
                        this.LoadSettings(settingsInfo, dashboardGuid, container);
                    }
                    else if (Path.GetDirectoryName(key).ToUpper() == "FILTERS")
                    {
                        // Filter panel files are never deserialized. Their presence alone is
                        // recorded as unsupported.
                        AddToUnSupportedList(new UnSupportedElements() { Type = "Filter Panel", Element = "Filter Panel" });
                    }
                    else if (Path.GetFileNameWithoutExtension(key).ToUpper() == "DASHBOARDPARAMETER")
                    {
                        var dasboardParameter = DashboardFileSerializer.xmlDashboardParameterSerializer.Deserialize(new StringReader(files[key])) as DashboardParameterSettings;
                        // Dashboard parameters are only counted. A non-empty list is flagged as
                        // unsupported and nothing is added to the container.
                        if (dasboardParameter?.DashboardParameters.Count > 0)
                        {
                            AddToUnSupportedList(new UnSupportedElements() { Type = "Dashboard Parameters", Element = "Dashboard Parameters" });
                        }
                    }
                }
            }
            else
            {
                // Older layout: widgets are gathered first and deserialized after the loop. This
                // lets relational report settings from the DataSources file be attached to them
                // before LoadReports runs.
                var xmlWidgets = new List<Base.Serialization.Report>();
                foreach (var key in files.Keys)
                {
                    // Here the match is on the file name without extension, not the folder, so
                    // "DataSources.xml" at any depth matches.
                    if (Path.GetFileNameWithoutExtension(key).ToUpper() == "DATASOURCES")
                    {
                        var dataSource = DashboardFileSerializer.xmlDataSourceCollectionSerializer.Deserialize(new StringReader(files[key])) as Base.Serialization.DataSourceCollection;
                        foreach (var datasource in dataSource)
                        {
                            this.LoadDataSource(datasource, container, false);
                            // Each relational report is matched to an already gathered widget by
                            // ReportName. Reports with no such widget, including all reports when
                            // the Dashboard file comes later in enumeration, are not attached.
                            foreach (RelationalReportSettings report in datasource.ConnectionProperties.RelationalReports)
                            {
                                var reportItem = xmlWidgets.FirstOrDefault(i => i.DashboardItem.ReportName == report.ReportName);
                                if (reportItem != null)
                                {
                                    reportItem.RelationalReport = report;
                                }
                            }
                        }
                    }
                    else if (Path.GetFileNameWithoutExtension(key).ToUpper() == "DASHBOARD")
                    {
                        // The older dashboard file holds the widget list inside its Layout
                        // property. The cast assumes that property is a List of DashboardItem.
                        var widgetsData = (DashboardFileSerializer.xmlOldDashboardSerializer.Deserialize(new StringReader(files[key])) as DashboardSettings).Layout as List<Base.Serialization.DashboardItem>;
                        foreach (var itemInfo in widgetsData)
                        {
                            // As in the newer layout, items not on the canvas are left out, here
                            // before they are wrapped into Report objects.
                            if (!itemInfo.IsNotInCanvas)
                            {
                                var report = new Base.Serialization.Report();
                                report.DashboardItem = itemInfo;
                                xmlWidgets.Add(report);
                            }
                        }
                    }
                }
                foreach (var report in xmlWidgets)
                {
                    // Unlike the newer-layout path, the result is added exactly as returned,
                    // including null for item types LoadReports has no case for. Nothing is
                    // recorded as unsupported in this branch.
                    this.widgetProperties.Add(this.LoadReports(report));
                }
            }
            // The widget list and container are stored by reference. Layout changes made by
            // UpdateLayout below are therefore visible to the caller through this dictionary.
            results.Add(DashboardInfoType.Widget, this.widgetProperties);
            results.Add(DashboardInfoType.Container, container);
            // The master filter settings are built now from MasterFilterInfo, which LoadSettings
            // may have replaced. In the older layout nothing replaces it, so the result holds an
            // empty action list.
            results.Add(DashboardInfoType.MasterFilterInfo, this.AddTargetDataSourceId(this.MasterFilterInfo));
            results.Add(DashboardInfoType.UnSupportedElements, this.UnSupportedItems);
            // Runs after the results are assembled. It only changes bound values on widget objects
            // already in the returned list.
            this.UpdateLayout();
            return results;
        }

        private void UpdateLayout()
        {
           // For the older layout, dashboardLayout is the empty one created in OpenDashboard, so
           // no bounds change.
           if(this.dashboardLayout != null && this.widgetProperties != null)
            {
                foreach (var item in this.dashboardLayout.Layout)
                {
                    // A layout entry is matched to a widget by comparing the widget's UniqueId
                    // with the entry's Id as a string. Layout entries with no matching widget are
                    // ignored, and widgets with no entry keep the bounds the widget deserializer
                    // gave them.
                    var widget = this.widgetProperties.FirstOrDefault(i => (i as WidgetProperties).UniqueId == item.Id.ToString()) as WidgetProperties;
                    if (widget != null)
                    {
                        widget.ContainerSettings.Bounds.Row = item.Row;
                        widget.ContainerSettings.Bounds.RowSpan = item.RowSpan;
                        widget.ContainerSettings.Bounds.Column = item.Column;
                        widget.ContainerSettings.Bounds.ColumnSpan = item.ColumnSpan;

                    }
                }
            }
        }

        /// <summary>
        /// Method to add target data source id and return master filter info
        /// </summary>
        /// <param name="masterFilterInformation"></param>
        /// <returns></returns>
        internal Model.DataSources.MasterSlaveFilter.Settings AddTargetDataSourceId(List<MasterSlaveFilterAction> masterFilterInformation)
        {
            // Converts the serialized master/slave filter actions into the model's settings type.
            // Along the way it drops masters whose control is not among the loaded widgets and
            // replaces each target data source name with that data source's container id.
            var masterFilterConfiguration = new Model.DataSources.MasterSlaveFilter.Settings();
            var filterActions = new List<Model.DataSources.MasterSlaveFilter.MasterSlaveFilterAction>();
            masterFilterConfiguration.MasterSlaveFilterActions = filterActions;
            foreach (var masterFilter in masterFilterInformation)
            {
                // Masters are matched by the widget's UniqueName against MasterControlName. An
                // action whose master widget was unsupported or off canvas is dropped entirely.
                if (this.widgetProperties.Any(i => (i as WidgetProperties)?.UniqueName == masterFilter.MasterControlName))
                {
                    var masterSlaveFilterAction = new Model.DataSources.MasterSlaveFilter.MasterSlaveFilterAction()
                    {
                        MasterControlName = masterFilter.MasterControlName,
                        FilterActions = new List<Model.DataSources.MasterSlaveFilter.FilterAction>()
                    };
                    foreach (var action in masterFilter.FilterActions)
                    {
                        var filterAction = new Model.DataSources.MasterSlaveFilter.FilterAction()
                        {
                            FilterActionName = action.FilterActionName,
                            IsFilterCasesCustomized = action.IsFilterCasesCustomized,
                            Slaves = action.Slaves,
                            FilterCases = new List<Model.DataSources.MasterSlaveFilter.FilterShell>()
                        };
                        // Filter cases with no TargetDataSource are skipped. The action is still
                        // kept, even when it ends up with no cases.
                        action.FilterCases.ForEach(i =>
                        {
                            if (i.TargetDataSource != null)
                            {
                                filterAction.FilterCases.Add(new Model.DataSources.MasterSlaveFilter.FilterShell()
                                {
                                    TargetDataSource = container.DataSources.FirstOrDefault(f => f.Name == i.TargetDataSource).Id,
                                    TargetDataSourceName = i.TargetDataSourceName,
                                    SourceColumn = new Model.DataSources.MasterSlaveFilter.ColumnAliasPair() { Caption = i.SourceColumn.Caption },
                                    TargetColumn = new Model.DataSources.MasterSlaveFilter.ColumnAliasPair() { Caption = i.TargetColumn?.Caption }
                                });
                            }
                        });
                        masterSlaveFilterAction.FilterActions.Add(filterAction);
                    }
                    filterActions.Add(masterSlaveFilterAction);
                }
            }
            return masterFilterConfiguration;
        }

        /// <summary>
        /// Setting widget name while old version dashboard added to new version, when loading old dashboard
        /// </summary>
        /// <param name="RefreshContainer"></param>
        /// <param name="dashboardItem"></param>
        public void GetRefreshSettingWidgetName(DashboardContainer RefreshContainer, Base.Serialization.DashboardItem dashboardItem)
        {
            // Refresh settings store widget ids taken from Settings.xml. Any entry whose id equals
            // this item's ReportName receives the item's DisplayName, so duplicates in the list
            // all get the same name.
            foreach (var widgetSettings in RefreshContainer.RefreshSettings.widgetCollection)
            {
                if (widgetSettings.widgetID == dashboardItem.ReportName)
                {
                    widgetSettings.widgetName = dashboardItem.DisplayName;
                }
            }
        }

        /// <summary>
        /// Method to load the settings of the Dashboard from XML file
        /// </summary>
        /// <param name="dashboardReport"></param>
        /// <param name="GUID"></param>
        /// <param name="container"></param>
        internal void LoadSettings(SettingsWithTitle dashboardReport, string GUID, DashboardContainer container)
        {
            string CurrentVersion = "3.1.0.1";
            string widgetXmlVersion = dashboardReport != null ? dashboardReport.Version : "3.1.0.1";
            Version.TryParse(widgetXmlVersion, out Version xmlVersion);
            int ret = (new Version(CurrentVersion).CompareTo(xmlVersion));
            this.widgetDeserializer.isdesktopDashboard = ret > 0 ? true : false;
            // Master filter actions come from the first settings entry only. An empty collection
            // gives an empty list.
            this.MasterFilterInfo = dashboardReport.SettingCollection.Count > 0 ? dashboardReport.SettingCollection.First().MasterSlaveFilterActions : new List<MasterSlaveFilterAction>();
            if (dashboardReport != null)
            {
                // Every setting below is read from the first entry of SettingCollection and
                // TitleDescriptionCollection; later entries are not read.
                var settings = dashboardReport?.SettingCollection?.First();
                container.Name = dashboardReport.TitleDescriptionCollection.First().Title;
                container.Description = dashboardReport.TitleDescriptionCollection.First().Description;
                container.EnableComment = dashboardReport.SettingCollection.First().TitleProperties.EnableComment;
                container.RefreshSettings.enableAutoRefresh = dashboardReport.SettingCollection.First().RefreshSetting.AutoRefresh;
                container.RefreshSettings.enableClientCaching = dashboardReport.SettingCollection.First().RefreshSetting.IsLiveData;
                container.RefreshSettings.isRefreshRowCount = dashboardReport.SettingCollection.First().RefreshSetting.CheckForRowCount;
                container.RefreshSettings.isRefreshWidget = dashboardReport.SettingCollection.First().RefreshSetting.IsWidgetSpecific;
                // The interval is stored in seconds in the XML and converted to an "hh:mm:ss"
                // string for the container.
                container.RefreshSettings.interval = GetInterval(dashboardReport.SettingCollection.First().RefreshSetting.Interval);
                container.RefreshSettings.widgetCollection = new List<Core.AutoRefreshConfiguration.AutoRefreshWidget>();
                // Only the widget ids are known at this point. Each widget's name is filled in
                // later by GetRefreshSettingWidgetName as widget files are read.
                foreach (var refreshwidgets in dashboardReport.SettingCollection.First().RefreshSetting.Widgets)
                {
                    var autoRefreshWidget = new Core.AutoRefreshConfiguration.AutoRefreshWidget();
                    autoRefreshWidget.widgetID = refreshwidgets;
                    container.RefreshSettings.widgetCollection.Add(autoRefreshWidget);
                }
                if (settings.ParameterColumns?.Count > 0)
                {
                    // Each serialized parameter entry becomes one ParameterColumn tied to its data
                    // source by UniqueDataSourceName. The empty collection created on the next
                    // line is passed to DeserializeParameterColumn, and the collection it returns
                    // is the one stored.
                    foreach (var parameterItem in settings.ParameterColumns)
                    {
                        var parameters = new ItemCollection<ParameterColumnItem>(null, Syncfusion.Dashboard.Core.Properties.Resources.DataSource_LabelParameter, container);
                        parameters = this.DeserializeParameterColumn(parameters, parameterItem.Columns);
                        var parameterColumn = new ParameterColumn(container)
                        {
                            DatasourceId = parameterItem.UniqueDataSourceName,
                            ColumnList = parameters
                        };
                        container.ParameterColumns.Add(parameterColumn);
                    }
                }
            }
        }

        /// <summary>
        /// Method to deserialize the parameter columns
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="parameterItem"></param>
        public ItemCollection<ParameterColumnItem> DeserializeParameterColumn(ItemCollection<ParameterColumnItem> parameters, List<Base.Serialization.ParameterColumnItem> parameterItem)
        {
            // Builds a new collection, passing the given one as its first constructor argument,
            // and converts each serialized item in order. Date format and summary type are mapped
            // through InitialFilterHelper, and the column type through SchemaExtensions. An empty
            // input list yields an empty collection.
            var parameterColumns = new ItemCollection<ParameterColumnItem>(parameters, Syncfusion.Dashboard.Core.Properties.Resources.DataSource_LabelParameter, container);
            foreach (var item in parameterItem)
            {
                var parameterColumnItem = new ParameterColumnItem(container)
                {
                    DateFormat = InitialFilterHelper.ConvertToFunctionTypeForInitialFilter(item.DateFormat.ToString()),
                    SummaryType = InitialFilterHelper.ConvertSummaryTypeToFunctionType(item.MeasureSummaryType),
                    ColumnName = item.ColumnName,
                    ColumnType = SchemaExtensions.ColumnTypeConversion(item.ColumnType),
                    MatchText = item.MatchText
                };
                parameterColumns.Add(parameterColumnItem);
            }
            return parameterColumns;
        }

        /// <summary>
        /// Method to convert the refresh interval in seconds to a time string
        /// </summary>
        /// <param name="interval"></param>
        /// <returns></returns>
        public string GetInterval(int interval)
        {
            // The "hh" specifier prints only the hours component of the TimeSpan. For example, 90
            // seconds gives "00:01:30", while 90000 seconds (one day and one hour) gives
            // "01:00:00", because the day part is not printed.
            return TimeSpan.FromSeconds(interval).ToString("hh\\:mm\\:ss");
        }

        /// <summary>
        /// Method to load the widget dom from the widget xml file which is been saved in the designtime cache
        /// </summary>
        internal object LoadReports(Base.Serialization.Report report)
        {
            // Dispatches on the widget type to the matching method of the widget deserializer and
            // returns its result. Any other type returns null, which Open treats as unsupported in
            // the newer layout.
            switch (report.DashboardItem.WidgetType)
            {
                case Base.Serialization.ItemType.Grid:
                    return this.widgetDeserializer.DeSerializeGrid(report);
                case Base.Serialization.ItemType.ProportionChart:
                    return this.widgetDeserializer.DeSerializeProportianalChart(report);
                case Base.Serialization.ItemType.Chart:
                    return this.widgetDeserializer.DeSerializeChart(report);
                case Base.Serialization.ItemType.FilterComboBox:
                    return this.widgetDeserializer.DeSerializeFilterComboBox(report);
                case Base.Serialization.ItemType.Card:
                    return this.widgetDeserializer.DeSerializeCard(report);
                case Base.Serialization.ItemType.DatePicker:
                    return this.widgetDeserializer.DeSerializeDatePicker(report);
                case Base.Serialization.ItemType.ListBox:
                    return this.widgetDeserializer.DeSerializeListBox(report);
                case Base.Serialization.ItemType.RangeSlider:
                    return this.widgetDeserializer.DeSerializeRangeSlider(report);
                case Base.Serialization.ItemType.BubbleMap:
                    return this.widgetDeserializer.DeSerializeBubbleMap(report);
                case Base.Serialization.ItemType.ChoroplethMap:
                    return this.widgetDeserializer.DeSerializeChoroplethMap(report);
                case Base.Serialization.ItemType.TreeMap:
                    return this.widgetDeserializer.DeSerializeTreeMap(report);
                case Base.Serialization.ItemType.Label:
                    return this.widgetDeserializer.DeSerializeLabel(report);
                case Base.Serialization.ItemType.Image:
                    return this.widgetDeserializer.DeSerializeImage(report);
                case Base.Serialization.ItemType.HeatMap:
                    return this.widgetDeserializer.DeSerializeHeatMap(report);
                case Base.Serialization.ItemType.Gauge:
                    return this.widgetDeserializer.DeSerializeGauge(report);
                case Base.Serialization.ItemType.RichTextEditor:
                    return this.widgetDeserializer.DeSerializeRTE(report);
                default:
                    return null;
            }
        }

        private FunctionType ConvertToFunctionType_InitialFilter(string type)
        {
            // Maps a filter condition's display text to the query FunctionType. Matching is exact
            // and case-sensitive, so "equals" or "Starts with" fall to the default branch, which
            // throws a DashboardException with InvalidType.
            switch (type)
            {
                case "Equals":
                    {
                        return FunctionType.ISEQUAL;
                    }
                case "Starts With":
                    {
                        return FunctionType.STARTSWITH;
                    }
                case "Ends With":
                    {
                        return FunctionType.ENDSWITH;
                    }
                case "Contains":
                    {
                        return FunctionType.CONTAINS;
                    }
                case "Not Contains":
                    {
                        return FunctionType.NOTCONTAINS;
                    }
                case "DoesNotEquals":
                    {
                        return FunctionType.NOTEQUALS;
                    }
                case "GreaterThan":
                    {
                        return FunctionType.GREATERTHAN;
                    }
                case "GreaterThanOrEqualTo":
                    {
                        return FunctionType.GREATEROREQUALS;
                    }
                case "LessThan":
                    {
                        return FunctionType.LESSTHAN;
                    }
                case "LessThanOrEqualTo":
                    {
                        return FunctionType.LESSOREQUALS;
                    }
                case "Between":
                    {
                        return FunctionType.BETWEEN;
                    }
                case "NotBetween":
                    {
                        return FunctionType.NOTBETWEEN;
                    }
                default:
                    throw new DashboardException(DashboardErrorCode.InvalidType, ImplicitConversionExtensions.ToCustomDashboardExpectionTrace(new StackFrame(true), type.ToString()), true, null, System.Reflection.MethodBase.GetCurrentMethod());
            }
        }

        private void setInitialFilters(List<Model.DataSources.FilterInfos.InitialFilterSchemaInfo> filterModel, DataSource requiredDataset, DashboardContainer container)
        {
            // Replaces, rather than adds to, the data set's main filters with the fields generated
            // from the filter model. If MainFilters is null, both the Clear and the AddRange are
            // skipped.
            InitialFilterHelper initialFilterHelper = new InitialFilterHelper(container);
            List<DataSourceField> initialFilterSchemaInfo = initialFilterHelper.GenerateInitialFilterInfo(filterModel, requiredDataset);
            requiredDataset.MainFilters?.Clear();
            requiredDataset.MainFilters?.AddRange(initialFilterSchemaInfo);
        }

        /// <summary>
        /// Method to load a data source.
        /// </summary>
        internal string LoadDataSource(Base.Serialization.DataSource datasource, DashboardContainer container, bool isSample)
        {
            // Sample data sources get a new Id, so the "Datasource_" id built from it differs from
            // the one stored in the XML. Non-sample loads keep the stored Id.
            if (isSample) datasource.Id = System.Guid.NewGuid();
            // Tables, fields and expression fields must exist before the next steps. Join
            // conditions look up fields by id, and initial filters look up both source fields and
            // expressions.
            var loadedDataSource = LoadConnectionAndTables(datasource, container);

            this.FillJoinRelationShip(datasource, loadedDataSource);
            loadedDataSource.Buffer = null;
            // Initial filters of the Relative date type are removed from the serialized list
            // before conversion and recorded once as "Relative Date Filters"; the remaining
            // filters still load.
            if (datasource.InitialFilters.Any(i => i.DateFilterInfo?.DateFilterType == Base.Filter.InitialDateType.Relative))
            {
                datasource.InitialFilters.RemoveAll(i => i.DateFilterInfo?.DateFilterType == Base.Filter.InitialDateType.Relative);
                this.AddToUnSupportedList(new UnSupportedElements() { Type = "Relative Date Filters", Element = "Relative Date Filters" });
            }
            if (datasource.InitialFilters != null && datasource.InitialFilters.Count > 0)
            {
                // Converted initial filters are appended to MainFilters. Filters whose column id
                // is not found among the data source's fields are dropped inside GetInitialFilter.
                loadedDataSource.MainFilters.AddRange(this.GetInitialFilter(datasource.InitialFilters, container, loadedDataSource));
            }
            // The data source is added to the container only after all its parts are built. The
            // returned id is the "Datasource_" form that filters and widgets use to refer to it.
            container.DataSources.Add(loadedDataSource);

            return loadedDataSource.Id;
        }

        private void FillJoinRelationShip(Base.Serialization.DataSource datasource, DataSource datasources)
        {
            // Turns each serialized table relation into a DataTableJoinInfo on the loaded data
            // source. Conditions are combined in order with their own And/Or connectors.
            if (datasource.TableRelationshipInformation != null && datasource.TableRelationshipInformation.Count >= 1)
            {
                datasource.TableRelationshipInformation.ForEach(join =>
                {
                    AndOrRoot<JoinOn> joinOn = new AndOrRoot<JoinOn>();
                    foreach (var conditions in join.RelationshipConditions)
                    {
                        joinOn.Add(new JoinOn()
                        {
                            Field1 = new FieldReferenceInfo(datasources.GetAllSourceFields(false)?.FirstOrDefault(d => d.Id.Equals(conditions?.LeftUniqueColumnName))),
                            Field2 = new FieldReferenceInfo(datasources.GetAllSourceFields(false)?.FirstOrDefault(d => d.Id.Equals(conditions?.RightUniqueColumnName))),
                            Operator = this.GetJoinFunctionType(conditions.Condition),
                            IsValueBased = conditions.IsValueChecked,
                            Value = conditions.IsValueChecked ? conditions.SelectedRightColumnValue : string.Empty
                        },
                         this.GetJoinOperator(conditions.ConditionRelationShip));
                    }
                    datasources.TableRelations.Add(new DataTableJoinInfo()
                    {
                        LeftTableIdentifier = datasources.TableRelations?.Count > 0 ? null : join.LeftTableUniqueColumnName,
                        RightTableIdentifier = join.RightTableUniqueColumnName,
                        JoinOn = joinOn,
                        Type = this.GetJoinType(join)
                    });
                });
            }
        }


        private AndOrOperator GetJoinOperator(string condition)
        {
            // Upper-cases the connector text so that matching ignores case. "or", "OR NOT" and
            // "and not" map to their operators, and anything else, including "AND" or an empty
            // string, becomes And.
            switch (condition.ToUpper())
            {
                case "OR": return AndOrOperator.Or;
                case "OR NOT": return AndOrOperator.OrNot;
                case "AND NOT": return AndOrOperator.AndNot;
                default: return AndOrOperator.And;
            }
        }
        private FunctionType GetJoinFunctionType(string requiredJoinInfo)
        {
            FunctionType type = FunctionType.ISEQUAL;
            // Only "=", "<=", ">=" and "!=" are accepted. Any other text, "<" and ">" included,
            // throws a DashboardException with InvalidType.
            switch (requiredJoinInfo)
            {
                case "=":
                    type = FunctionType.ISEQUAL;
                    break;
                case "<=":
                    type = FunctionType.LESSOREQUALS;
                    break;
                case ">=":
                    type = FunctionType.GREATEROREQUALS;
                    break;
                case "!=":
                    type = FunctionType.NOTEQUALS;
                    break;
                default:
                    throw new DashboardException(DashboardErrorCode.InvalidType, ImplicitConversionExtensions.ToCustomDashboardExpectionTrace(new StackFrame(true), requiredJoinInfo.ToString()), true, null, System.Reflection.MethodBase.GetCurrentMethod());
            }
            return type;
        }
        private JoinType GetJoinType(Base.Serialization.DataSources.TableRelation joinInfo)
        {
            // Matching is exact and case-sensitive on the four join names; anything else throws a
            // DashboardException with InvalidType.
            switch (joinInfo.JoinRelation)
            {
                case ("Inner Join"):
                    return JoinType.InnerJoin;
                case ("Left Outer Join"):
                    return JoinType.LeftOuterJoin;
                case ("Right Outer Join"):
                    return JoinType.RightOuterJoin;
                case ("Full Outer Join"):
                    return JoinType.FullOuterJoin;
                default:
                    throw new DashboardException(DashboardErrorCode.InvalidType, ImplicitConversionExtensions.ToCustomDashboardExpectionTrace(new StackFrame(true), joinInfo.JoinRelation), true, null, System.Reflection.MethodBase.GetCurrentMethod());
            }
        }


        private DataSource LoadConnectionAndTables(Base.Serialization.DataSource datasource, DashboardContainer container)
        {
            // The connection plugin is found in two steps: the provider enum name is translated to
            // a plugin key by GetConnectionType, and the key to a plugin GUID by GetConnectionID.
            // For example, SqlServer gives "SQL" and then the SQL plugin's id. Providers outside
            // the five handled ones throw at the first step.
            ConnectionProviderType type = datasource.ConnectionProperties.ConnectionType;
            Guid id = DashboardDeserializer.GetConnectionID(DashboardDeserializer.GetConnectionType(type.ToString()));
            ConnectionBase connection = this.GetConnectionPlugin(id).BuildNewConnection(container);
            IDataExtension dataExtention = DashboardDeserializer.GetExtension(datasource, datasource.ConnectionProperties.ConnectionType);
            // The new connection is rebuilt from the extension, which carries the server, database
            // and credentials, decrypted when the XML marks them encrypted. The result replaces
            // the connection built by the plugin.
            connection = connection.PortConnection(dataExtention);

            DataSource dataset = new DataSource(container);
            // The connection and the data set share the data source's name and the id
            // "Datasource_" plus the GUID. DeserializeExpressionField later finds this connection
            // again by that name.
            connection.Name = dataset.Name = datasource.Name;
            connection.Tag = datasource.ConnectionProperties.CubeName;

            dataset.OriginalDataSource = datasource.SourceConnectionParameters;
            connection.Id = dataset.Id = "Datasource_" + datasource.Id.ToString();
            container.Connections.Add(connection);

            foreach (Base.Serialization.Table table in datasource.TreeViewSchemaInfo)
            {
                // In query mode, every entry in the tree-view schema becomes a custom query table
                // running the same QueryText. Each entry keeps its own id, schema, source id,
                // shared flag, alias and fields. Otherwise each entry is converted to an ordinary
                // table with the connection properties and query parameters.
                if (datasource.ConnectionProperties.IsQueryMode)
                {
                    var customQueryTable = dataset.AddCustomQueryTable(connection.Id);
                    customQueryTable.CustomQuery = datasource.ConnectionProperties.QueryText;
                    customQueryTable.Id = table.UniqueColumnName;
                    customQueryTable.Schema = table.SchemaName;
                    customQueryTable.SourceId = table.SourceId;
                    customQueryTable.IsShared = table.IsShared;
                    customQueryTable.Alias = table.Caption;
                    (customQueryTable as DataSourceCustomQueryTable).AddDataSourceFields(table.Fields?.ToDataSourceFields(container, customQueryTable));
                }
                else
                {
                    dataset.AddTable(table.ToDataSourceTable(connection.Id, container, datasource.ConnectionProperties, datasource.ConnectionProperties?.QueryParameters));
                }
            }
            List<Base.Serialization.FieldInfo> expressionList = new List<Base.Serialization.FieldInfo>();
            // Expression fields are collected from all tables after the tables are added. This
            // lets each expression resolve its field names against the finished data set.
            datasource?.TreeViewSchemaInfo?.ForEach(i => { expressionList.AddRange(i?.Fields?.Where(j => j.IsExpression)?.ToList()); });
            if (expressionList != null)
            {
                expressionList.ForEach(field =>
                {
                    dataset?.Expressions.Add(this.DeserializeExpressionField(container, field, datasource, dataset));
                });
            }
            return dataset;
        }

        public DataSourceExpressionField DeserializeExpressionField(DashboardContainer container, Base.Serialization.FieldInfo fieldInfo, Base.Serialization.DataSource datasource, DataSource dataSet)
        {
            // Finds the connection by the data source name, which is the one
            // LoadConnectionAndTables has just added. If names repeat in the container, the first
            // match is used.
            ConnectionBase connection = container?.Connections?.FirstOrDefault(i => i.Name.Equals
            (datasource.Name));
            var dataSourceExpressionField = new DataSourceExpressionField(container, fieldInfo.UniqueColumnName)
            {
                Id = fieldInfo.UniqueColumnName,
                Name = fieldInfo.ColumnName
            };
            // An expression field has no backing column, so its query field gets empty Id and
            // TableId and is flagged both as in the result and as an expression field. Its type is
            // derived from the stored data type text by ToDataType.
            var sourceField = new QueryField
            {
                Id = string.Empty,
                TableId = string.Empty
            };
            sourceField.Type = new DataTypeInfo()
            {
                ConnectionTypeString = fieldInfo.DataType,
                Type = ToDataType(fieldInfo.DataType)
            };
            sourceField.IsInResult = true;
            sourceField.IsExpressionField = true;
            var root = new CustomExpressionField
            {
                DisplayText = fieldInfo.Expression.DisplayText,
                Expression = fieldInfo.Expression.Expression,
                FormattedExpression = fieldInfo.Expression.FormattedExpression,
                HasFieldName = connection?.IsExpressionContainsFieldName(fieldInfo.Expression.FormattedExpression, dataSet) ?? false,
                FieldName = connection?.GetExpressionFieldName(fieldInfo.Expression.FormattedExpression, dataSet)
            };
            sourceField.CustomExpression = root;
            dataSourceExpressionField.SourceQueryField = sourceField;
            dataSourceExpressionField.Name = fieldInfo.ColumnName;
            // IsAggregation is computed from the custom expression just assigned, so it must come
            // after CustomExpression is set on the query field.
            dataSourceExpressionField.SourceQueryField.CustomExpression.IsAggregation = dataSourceExpressionField.SourceQueryField.CustomExpression.IsAggregateExpression();
            return dataSourceExpressionField;
        }


        private static SimplifiedDataType ToDataType(string dataType)
        {
            // Maps a stored type name to a simplified type, ignoring case. For example,
            // "DateTime2" gives Date, "int32" and also "numeric" give Integer, and "decimal" gives
            // Real. Any unlisted name, such as "varchar", falls back to String.
            switch (dataType.ToLower())
            {
                case "bit":
                case "boolean": return SimplifiedDataType.Boolean;
                case "datetime":
                case "datetimelowercase":
                case "date":
                case "date1":
                case "datetime2":
                case "smalldatetime":
                case "dbdate": return SimplifiedDataType.Date;
                case "numeric":
                case "integer":
                case "int16":
                case "int32":
                case "int64":
                case "short":
                case "smallint":
                case "bigint":
                case "long": return SimplifiedDataType.Integer;
                case "double":
                case "decimal":
                case "float": return SimplifiedDataType.Real;
                default: return SimplifiedDataType.String;
            }
        }

        private List<DataSourceField> GetInitialFilter(List<Base.Serialization.FilterColumnSettings> initialFilter, DashboardContainer container, DataSource NewDataSource)
        {
            List<DataSourceField> sourceFields = new List<DataSourceField>();
            // The field pool is the data source's source fields united with its expression fields,
            // so initial filters on calculated columns are found too. Union also drops any entry
            // that appears in both lists.
            List<DataSourceField> AllFields = NewDataSource.GetAllSourceFields(false).Union(NewDataSource.Expressions).ToList();
            foreach (var item in initialFilter)
            {
                // Filters whose column id is not in the pool are skipped without any record in the
                // unsupported list.
                if (AllFields.Any(i => (i.Id == item.ColumnInfo.UniqueColumnName)))
                {
                    // IsTop, the filter and, for dates, a format expression are written on the
                    // object returned by Clone(), not on the field held in the data source.
                    var datasourceField = AllFields.FirstOrDefault(i => (i.Id == item.ColumnInfo.UniqueColumnName))?.Clone();
                    datasourceField.SourceQueryField.IsTop = item.IsTop;
                    datasourceField.SourceQueryField.Filter = this.DeserializeInitialFilterItems(item, container, datasourceField, NewDataSource, AllFields);
                    sourceFields.Add(datasourceField);
                }
            }
            return sourceFields;
        }

        private AndOrFilter DeserializeInitialFilterItems(Base.Serialization.FilterColumnSettings filterColumnSettings
          , DashboardContainer container, DataSourceField dataSourceField, DataSource NewDatasource, List<DataSourceField> alldatasourcefields)
        {
            // Builds one filter element from the serialized settings. Its category comes from
            // GetFilterCatagory, and its operator and value from the matching measure, dimension,
            // date or boolean branch. Then a Top element is appended by FilltopSettings. When the
            // category is NONE, or the branch leaves no value, only the Top element, if any, ends
            // up in the result.
            AndOrFilter settings = new AndOrFilter();
            AndOrElement<FilterInfo> filterAndOrElement = new AndOrElement<FilterInfo>();
            // The And/Or operator stored on this element decides how it joins the elements before
            // it in the AndOrFilter.
            filterAndOrElement.Operator = filterColumnSettings.SelectedOperator == Base.Serialization.OperatorType.And ? AndOrOperator.And : AndOrOperator.Or;
            filterAndOrElement.Element = new FilterInfo(container);
            filterAndOrElement.Element.FilterType = FunctionType.ALLOW;
            filterAndOrElement.Element.FilterCatagory = GetFilterCatagory(filterColumnSettings);
            // Measure filters: when null values are selected, Equals becomes ISNULL and any other
            // condition becomes ISNOTNULL, with a null value. Otherwise the condition is mapped by
            // GetMeasureOperatorType and the values are joined with commas; for example, IsBetween
            // with 10 and 20 gives BETWEEN with "10,20".
            if (filterAndOrElement.Element.FilterCatagory == FunctionType.MEASURE && filterColumnSettings.MeasureFilterInfo != null)
            {
                if (filterColumnSettings.MeasureFilterInfo.IsNullPresent)
                {
                    if (filterColumnSettings.MeasureFilterInfo.Conditions == Base.Filter.NumberFilterOption.Equals)
                    {
                        filterAndOrElement.Element.Operator = FunctionType.ISNULL;
                    }
                    else
                    {
                        filterAndOrElement.Element.Operator = FunctionType.ISNOTNULL;
                    }
                }
                else
                {
                    filterAndOrElement.Element.Operator = this.GetMeasureOperatorType(filterColumnSettings.MeasureFilterInfo.Conditions);
                }
                filterAndOrElement.Element.Value.Value = filterColumnSettings.MeasureFilterInfo.IsNullPresent ? null : string.Join(",", filterColumnSettings.MeasureFilterInfo.Values);
                // Measure elements are added even when Values is empty.
                settings.Elements.Add(filterAndOrElement);
            }
            else if (filterAndOrElement.Element.FilterCatagory == FunctionType.DIMENSION && filterColumnSettings.DimensionFilterInfo != null)
            {
                filterAndOrElement.Element.Operator = this.GetDimensionOperatorType(filterColumnSettings.DimensionFilterInfo.Conditions);
                // For NotContains the empty and null flags are inverted, since the stored flags
                // describe what is shown rather than what is excluded. For example, HasNull false
                // with NotContains gives HasNull true on the element.
                filterAndOrElement.Element.HasEmpty = filterColumnSettings.DimensionFilterInfo.Conditions == Base.Filter.TextFilterOption.NotContains ? !filterColumnSettings.HasEmpty : filterColumnSettings.HasEmpty;
                filterAndOrElement.Element.HasNull = filterColumnSettings.DimensionFilterInfo.Conditions == Base.Filter.TextFilterOption.NotContains ? !filterColumnSettings.HasNull : filterColumnSettings.HasNull;
                if (filterAndOrElement.Element.HasEmpty)
                {
                    // The "(Blanks)" and "(Null)" markers are appended to the serialized Text list
                    // itself, so they end up in the comma-joined value. For example, Text ["A"]
                    // with HasNull gives "A,(Null)".
                    filterColumnSettings.DimensionFilterInfo.Text.Add("(Blanks)");
                }
                if (filterAndOrElement.Element.HasNull)
                {
                    filterColumnSettings.DimensionFilterInfo.Text.Add("(Null)");
                }
                filterAndOrElement.Element.Value.Value = string.Join(",", filterColumnSettings.DimensionFilterInfo.Text);
                // A dimension element is added only if there is at least one value or marker.
                if (filterColumnSettings.DimensionFilterInfo.Text.Count > 0)
                {
                    settings.Elements.Add(filterAndOrElement);
                }
            }
            else if (filterAndOrElement.Element.FilterCatagory == FunctionType.DATE && filterColumnSettings.DateFilterInfo != null)
            {
                // The date format picks the date function. Only DATE, meaning a whole-date format,
                // together with an Exact, Custom filter takes the range path below.
                var functionType = InitialFilterHelper.ConvertToFunctionTypeForInitialFilter(filterColumnSettings.DateFilterInfo.DateFormat.ToString());
                // As for dimensions, the empty and null flags are inverted when the action is
                // Exclude, and the markers are appended to the serialized date list.
                filterAndOrElement.Element.HasEmpty = filterColumnSettings.DateFilterInfo?.Action == Base.Filter.FilterColumnAction.Exclude ? !filterColumnSettings.HasEmpty : filterColumnSettings.HasEmpty;
                filterAndOrElement.Element.HasNull = filterColumnSettings.DateFilterInfo?.Action == Base.Filter.FilterColumnAction.Exclude ? !filterColumnSettings.HasNull : filterColumnSettings.HasNull;
                if (filterAndOrElement.Element.HasEmpty)
                {
                    filterColumnSettings.DateFilterInfo.DateFilterList.Add("(Blanks)");
                }
                if (filterAndOrElement.Element.HasNull)
                {
                    filterColumnSettings.DateFilterInfo.DateFilterList.Add("(Null)");
                }

                // Exact custom date filters compare raw dates: AtLeast uses StartDate with
                // GREATEROREQUALS, AtMost uses EndDate with LESSOREQUALS, and Range joins both as
                // "start,end" with BETWEEN. Other exact types set nothing here.
                if (filterColumnSettings.DateFilterInfo != null && functionType == FunctionType.DATE && filterColumnSettings.DateFilterInfo.DateFilterType == Base.Filter.InitialDateType.Exact && filterColumnSettings.DateFilterInfo.Action == Base.Filter.FilterColumnAction.Custom)
                {
                    switch (filterColumnSettings.DateFilterInfo.ExactDateFilterType)
                    {
                        case Base.Filter.DateFilterType.AtLeast:
                            filterAndOrElement.Element.Value = filterColumnSettings.DateFilterInfo.StartDate.ToString().ToValueInfo(container);
                            filterAndOrElement.Element.Operator = FunctionType.GREATEROREQUALS;
                            break;
                        case Base.Filter.DateFilterType.AtMost:
                            filterAndOrElement.Element.Value = filterColumnSettings.DateFilterInfo.EndDate.ToString().ToValueInfo(container);
                            filterAndOrElement.Element.Operator = FunctionType.LESSOREQUALS;
                            break;
                        case Base.Filter.DateFilterType.Range:
                            filterAndOrElement.Element.Value = String.Join(",", new[] { filterColumnSettings.DateFilterInfo.StartDate, filterColumnSettings.DateFilterInfo.EndDate }).ToValueInfo(container);
                            filterAndOrElement.Element.Operator = FunctionType.BETWEEN;
                            break;
                    }
                }
                else
                {
                    // Each listed value is converted from its display form by FormatValueHelper
                    // using the date function, and the values are joined with commas. The operator
                    // comes from the action: IN, or NOTCONTAINS for Exclude.
                    filterAndOrElement.Element.Value = String.Join(",", filterColumnSettings.DateFilterInfo.DateFilterList.Select(j => ((FormatValueHelper.GetValueFromFormatedValue(j, functionType))).ToString())).ToValueInfo(container);
                    filterAndOrElement.Element.Operator = GetDateFilterOperator(filterColumnSettings.DateFilterInfo.Action);
                    // The cloned field's query expression is wrapped in the same date-format
                    // function, so the column is formatted in the query before it is compared with
                    // the formatted values.
                    var expressionInfo = dataSourceField.BuildDateFormatFunction(functionType).Expression as OneArgFunctionInfo;
                    dataSourceField.SourceQueryField.Expression = expressionInfo.ToExpressionField();
                }
                filterAndOrElement.Element.Format = InitialFilterHelper.ConvertToFunctionTypeForInitialFilter(filterColumnSettings.DateFilterInfo.DateFormat.ToString());
                // A date element is added only when its value text is non-empty. For example, an
                // exact type with no case above, or an empty list with no markers, adds nothing.
                if (!string.IsNullOrEmpty(filterAndOrElement.Element.Value?.Value))
                {
                    settings.Elements.Add(filterAndOrElement);
                }
            }
            else if (filterAndOrElement.Element.FilterCatagory == FunctionType.BOOLEAN && filterColumnSettings.DimensionFilterInfo != null)
            {
                // Boolean filters use IN with the lowercase words "true" and/or "false". The
                // selection text itself is matched exactly as "True", "False" and "null".
                if (filterColumnSettings.DimensionFilterInfo.SelectedBoolValues.Contains("True") || filterColumnSettings.DimensionFilterInfo.SelectedBoolValues.Contains("False"))
                {
                    filterAndOrElement.Element.Operator = FunctionType.IN;
                    List<string> boolValues = new List<string>();
                    if (filterColumnSettings.DimensionFilterInfo.SelectedBoolValues.Contains("True"))
                    {
                        boolValues.Add("true");
                    }
                    if (filterColumnSettings.DimensionFilterInfo.SelectedBoolValues.Contains("False"))
                    {
                        boolValues.Add("false");
                    }
                    filterAndOrElement.Element.Value = string.Join(",", boolValues).ToValueInfo(container);
                }
                // The boolean element is added whether or not True or False was selected. If only
                // "null" was selected, its operator is switched to ISNULL below.
                settings.Elements.Add(filterAndOrElement);
                if (filterColumnSettings.DimensionFilterInfo.SelectedBoolValues.Contains("null"))
                {
                    FilterInfo filterInfoNull = new FilterInfo(container);
                    // An empty value here means neither True nor False was selected, so the single
                    // element becomes an ISNULL test.
                    if (string.IsNullOrEmpty(filterAndOrElement.Element.Value.Value))
                    {
                        filterAndOrElement.Element.Operator = FunctionType.ISNULL;
                    }
                    else
                    {
                        // Beside True or False, null is a second element joined with Or, so
                        // both kinds of rows are kept.
                        filterInfoNull.Operator = FunctionType.ISNULL;
                        settings.Add(filterInfoNull, AndOrOperator.Or);
                    }
                }
            }
            // Runs for every category, including NONE. A Top element can therefore exist without
            // any value element before it.
            this.FilltopSettings(filterColumnSettings, container, alldatasourcefields, settings, filterAndOrElement.Element.FilterCatagory);
            return settings;
        }

        private void FilltopSettings(Base.Serialization.FilterColumnSettings filterColumnSettings
          , DashboardContainer container, List<DataSourceField> alldatasourcefields, AndOrFilter settings, FunctionType FilterCategory)
        {
            // A Top element is built only when the named measure is found among the data source's
            // fields or expressions, matched by id. Otherwise no ranking is applied.
            if (filterColumnSettings.TopProperties != null && alldatasourcefields.Any(i => i.Id == filterColumnSettings.TopProperties.TopMeasureName))
            {
                var dataSourceFields = alldatasourcefields.FirstOrDefault(i => i.Id == filterColumnSettings.TopProperties.TopMeasureName).Clone();
                // Date fields ranked by a date format get a date-format function; every other
                // field gets an aggregate by the stored summary type. For example, Top 5 by Sum of
                // Sales ranks by SUM over a clone of the Sales field.
                var expressionInfo = dataSourceFields.Type.Type.IsDate() && filterColumnSettings.TopProperties.IsTopNDateFormat
                  ? dataSourceFields.BuildDateFormatFunction(InitialFilterHelper.ConvertToFunctionTypeForInitialFilter(filterColumnSettings.TopProperties.TopNDateFormat.ToString())).Expression as OneArgFunctionInfo
                  : dataSourceFields.BuildAggregateFunction(InitialFilterHelper.ConvertSummaryTypeToFunctionType(filterColumnSettings.TopProperties.SummaryType)).Expression as OneArgFunctionInfo;
                dataSourceFields.SourceQueryField.Expression = expressionInfo.ToExpressionField();
                AndOrElement<FilterInfo> FilterNoOfRecords = new AndOrElement<FilterInfo>();
                FilterNoOfRecords.Operator = AndOrOperator.And;
                FilterNoOfRecords.Element = new FilterInfo(container);
                FilterNoOfRecords.Element.ColumnInfo = new InnerColumnInfo()
                {
                    Id = dataSourceFields.Id,
                    Name = dataSourceFields.Name,
                    TableIdentifier = dataSourceFields.TableIdentifier,
                    SourceQueryField = dataSourceFields.SourceQueryField,
                    IsFormat = filterColumnSettings.TopProperties.IsTopNDateFormat,
                    Format = InitialFilterHelper.GetDateOperatorType(filterColumnSettings.TopProperties.TopNDateFormat)
                };
                FilterNoOfRecords.Element.FilterType = FunctionType.TOP;
                // The Top element takes the category of the main filter element, not one derived
                // from the measure field.
                FilterNoOfRecords.Element.FilterCatagory = FilterCategory;
                // Rank is the number of records to keep. Top ranks in descending order and any
                // other mode in ascending order, so Bottom 3 gives Rank 3 with Asc.
                FilterNoOfRecords.Element.Rank = filterColumnSettings.TopProperties.NoOfRecords;
                FilterNoOfRecords.Element.Order = filterColumnSettings.TopProperties.Mode == Base.Filter.FilterRange.Top ? QueryOrder.Desc : QueryOrder.Asc;
                settings.Elements.Add(FilterNoOfRecords);
            }
        }

        private FunctionType GetDimensionFilterSummeryType(SummaryType summaryType)
        {
            // Maps a summary type to its aggregate function. DistinctCount becomes COUNTD and None
            // becomes NONE; unlisted values throw a DashboardException with InvalidType.
            switch (summaryType)
            {
                case SummaryType.Count: return FunctionType.COUNT;
                case SummaryType.Median: return FunctionType.Median;
                case SummaryType.Mode: return FunctionType.Mode;
                case SummaryType.Sum: return FunctionType.SUM;
                case SummaryType.Average: return FunctionType.AVG;
                case SummaryType.None: return FunctionType.NONE;
                case SummaryType.Maximum: return FunctionType.MAX;
                case SummaryType.Minimum: return FunctionType.MIN;
                case SummaryType.DistinctCount: return FunctionType.COUNTD;
                default: throw new DashboardException(DashboardErrorCode.InvalidType, ImplicitConversionExtensions.ToCustomDashboardExpectionTrace(new StackFrame(true), summaryType.ToString()), true, null, System.Reflection.MethodBase.GetCurrentMethod());
            }
        }

        private FunctionType GetDateFilterOperator(Base.Filter.FilterColumnAction type)
        {
            // Every inclusive action, including Range, Custom and Relative, maps to IN. Exclude
            // maps to NOTCONTAINS; any other action throws.
            switch (type)
            {
                case Base.Filter.FilterColumnAction.Include:
                case Base.Filter.FilterColumnAction.Range:
                case Base.Filter.FilterColumnAction.Custom:
                case Base.Filter.FilterColumnAction.Relative: return FunctionType.IN;
                case Base.Filter.FilterColumnAction.Exclude: return FunctionType.NOTCONTAINS;
                default: throw new DashboardException(DashboardErrorCode.InvalidType, ImplicitConversionExtensions.ToCustomDashboardExpectionTrace(new StackFrame(true), type.ToString()), true, null, System.Reflection.MethodBase.GetCurrentMethod());
            }
        }

        private FunctionType GetFilterCatagory(Base.Serialization.FilterColumnSettings filterColumnSettings)
        {
            // Order of checks decides the category when several infos are set: measure first, then
            // dimension (BOOLEAN when flagged as boolean), then date. NONE is returned when all
            // three are null.
            if (filterColumnSettings.MeasureFilterInfo != null)
            {
                return FunctionType.MEASURE;
            }
            else if (filterColumnSettings.DimensionFilterInfo != null)
            {
                if (filterColumnSettings.DimensionFilterInfo.IsBoolean)
                {
                    return FunctionType.BOOLEAN;
                }
                return FunctionType.DIMENSION;
            }
            else if (filterColumnSettings.DateFilterInfo != null)
            {
                return FunctionType.DATE;
            }
            return FunctionType.NONE;
        }

        private FunctionType GetMeasureOperatorType(Base.Filter.NumberFilterOption numberFilterOption)
        {
            // One-to-one mapping of numeric conditions to query operators. Top maps to TOP here,
            // even though ranking itself is built separately by FilltopSettings.
            switch (numberFilterOption)
            {
                case Base.Filter.NumberFilterOption.Equals: return FunctionType.ISEQUAL;
                case Base.Filter.NumberFilterOption.GreaterThan: return FunctionType.GREATERTHAN;
                case Base.Filter.NumberFilterOption.GreaterThanOrEquals: return FunctionType.GREATEROREQUALS;
                case Base.Filter.NumberFilterOption.IsBetween: return FunctionType.BETWEEN;
                case Base.Filter.NumberFilterOption.Top: return FunctionType.TOP;
                case Base.Filter.NumberFilterOption.LessThan: return FunctionType.LESSTHAN;
                case Base.Filter.NumberFilterOption.LessThanOrEquals: return FunctionType.LESSOREQUALS;
                case Base.Filter.NumberFilterOption.NotEquals: return FunctionType.NOTEQUALS;
                default: throw new DashboardException(DashboardErrorCode.InvalidType, ImplicitConversionExtensions.ToCustomDashboardExpectionTrace(new StackFrame(true), numberFilterOption.ToString()), true, null, System.Reflection.MethodBase.GetCurrentMethod());
            }
        }

        private FunctionType GetDimensionOperatorType(Base.Filter.TextFilterOption textFilterOption)
        {
            // Include and Equals both become IN, and Exclude and DoesNotEquals both become NOTIN.
            // Conditions not listed throw a DashboardException with InvalidType.
            switch (textFilterOption)
            {
                case Base.Filter.TextFilterOption.Include:
                case Base.Filter.TextFilterOption.Equals: return FunctionType.IN;
                case Base.Filter.TextFilterOption.NotContains: return FunctionType.NOTCONTAINS;
                case Base.Filter.TextFilterOption.StartsWith: return FunctionType.STARTSWITH;
                case Base.Filter.TextFilterOption.EndsWith: return FunctionType.ENDSWITH;
                case Base.Filter.TextFilterOption.Contains: return FunctionType.CONTAINS;
                case Base.Filter.TextFilterOption.Exclude:
                case Base.Filter.TextFilterOption.DoesNotEquals: return FunctionType.NOTIN;
                default: throw new DashboardException(DashboardErrorCode.InvalidType, ImplicitConversionExtensions.ToCustomDashboardExpectionTrace(new StackFrame(true), textFilterOption.ToString()), true, null, System.Reflection.MethodBase.GetCurrentMethod());
            }
        }

        private Model.DataSources.FilterInfos.MeasureFilterCondition GetMeasureFilterConditionForInitialFilter(Base.Filter.NumberFilterOption conditions)
        {
            // Maps the same numeric conditions to the model's measure filter condition names, for
            // example NotEquals to DoesNotEquals. Unlisted values throw.
            switch (conditions)
            {
                case Base.Filter.NumberFilterOption.Equals: return Model.DataSources.FilterInfos.MeasureFilterCondition.Equals;
                case Base.Filter.NumberFilterOption.GreaterThan: return Model.DataSources.FilterInfos.MeasureFilterCondition.GreaterThan;
                case Base.Filter.NumberFilterOption.GreaterThanOrEquals: return Model.DataSources.FilterInfos.MeasureFilterCondition.GreaterThanOrEqualTo;
                case Base.Filter.NumberFilterOption.IsBetween: return Model.DataSources.FilterInfos.MeasureFilterCondition.Between;
                case Base.Filter.NumberFilterOption.Top: return Model.DataSources.FilterInfos.MeasureFilterCondition.Top;
                case Base.Filter.NumberFilterOption.LessThan: return Model.DataSources.FilterInfos.MeasureFilterCondition.LessThan;
                case Base.Filter.NumberFilterOption.LessThanOrEquals: return Model.DataSources.FilterInfos.MeasureFilterCondition.LessThanOrEqualTo;
                case Base.Filter.NumberFilterOption.NotEquals: return Model.DataSources.FilterInfos.MeasureFilterCondition.DoesNotEquals;
                default: throw new DashboardException(DashboardErrorCode.InvalidType, ImplicitConversionExtensions.ToCustomDashboardExpectionTrace(new StackFrame(true), conditions.ToString()), true, null, System.Reflection.MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// Method to gave translation for the connection type
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        internal static string GetConnectionType(string type)
        {
            string value = string.Empty;
            // Translates the provider enum name to the key GetConnectionID understands. SqlServer
            // becomes "SQL" and PostgreSql becomes "PostgreSQL"; the others pass through
            // unchanged. Every key returned here has a case in GetConnectionID.
            switch (type)
            {
                case "SqlServer":
                    value = "SQL";
                    break;
                case "MySQL":
                    value = "MySQL";
                    break;
                case "PostgreSql":
                    value = "PostgreSQL";
                    break;
                case "Oracle":
                    value = "Oracle";
                    break;
                case "Jalritia":
                    value = "Jalritia";
                    break;
                default:
                    throw new DashboardException(DashboardErrorCode.InvalidType, ImplicitConversionExtensions.ToCustomDashboardExpectionTrace(new StackFrame(true), type.ToString()), true, null, System.Reflection.MethodBase.GetCurrentMethod());
            }
            return value;
        }

        internal static Guid GetConnectionID(string type)
        {
            Guid value = default(Guid);
            // Each plugin key maps to one fixed plugin GUID, which GetConnectionPlugin uses to ask
            // the connection factory for the plugin. Keys are case-sensitive, and an unknown key
            // throws.
            switch (type)
            {
                case "SQL":
                    value = new Guid("dc8b01ad-9970-4dab-a066-499ec13a6e21");
                    break;
                case "Jalritia":
                    value = new Guid("60da598b-b8f2-4d30-8615-b6f9b11a7d29");
                    break;
                case "Oracle":
                    value = new Guid("459bd948-d36a-4c42-9336-8c59d4930657");
                    break;
                case "MySQL":
                    value = new Guid("cec095e0-c987-4bca-a3e3-14f2693673c6");
                    break;
                case "PostgreSQL":
                    value = new Guid("dc8b01ad-9970-4dab-a066-499ec13a6e22");
                    break;
                default:
                    throw new DashboardException(DashboardErrorCode.InvalidType, ImplicitConversionExtensions.ToCustomDashboardExpectionTrace(new StackFrame(true), type.ToString()), true, null, System.Reflection.MethodBase.GetCurrentMethod());
            }
            return value;
        }
        #endregion

        internal static IDataExtension GetExtension(Base.Serialization.DataSource dataSource, ConnectionProviderType connectionType)
        {
            // Returns the extension builder for the provider. In LoadConnectionAndTables the null
            // default is not reached, because GetConnectionType has already thrown for any other
            // provider.
            switch (connectionType)
            {
                case ConnectionProviderType.SqlServer:
                    return DashboardDeserializer.GetSqlExtension(dataSource);
                case ConnectionProviderType.PostgreSql:
                    return DashboardDeserializer.GetPostgreExtension(dataSource);
                case ConnectionProviderType.Oracle:
                    return DashboardDeserializer.GetOracleExtension(dataSource);
                case ConnectionProviderType.MySQL:
                    return DashboardDeserializer.GetMySqlExtension(dataSource);
                case ConnectionProviderType.Jalritia:
                    return DashboardDeserializer.GetJalritiaExtension(dataSource);
                default: return null;
            }
        }

        /// <summary>
        /// Method to get sql connection properties
        /// </summary>
        /// <param name="datasource"></param>
        /// <returns></returns>
        public static IDataExtension GetSqlExtension(Base.Serialization.DataSource datasource)
        {
            // The connection string, user name, password and server name are decrypted only when
            // IsEncrypted is set; database and command timeout are always used as stored.
            SQLExtension sqlExtension = new SQLExtension()
            {
                ConnectionString = datasource.ConnectionProperties.IsEncrypted ? DashboardSerializer.DecryptConnectionString(datasource.ConnectionProperties.ConnectionString) : datasource.ConnectionProperties.ConnectionString,
                Username = datasource.ConnectionProperties.IsEncrypted ? DashboardSerializer.DecryptConnectionString(datasource.ConnectionProperties.ConnectionParameters.UserName) : datasource.ConnectionProperties.ConnectionParameters.UserName,
                Password = datasource.ConnectionProperties.IsEncrypted ? DashboardSerializer.DecryptConnectionString(datasource.ConnectionProperties.ConnectionParameters.Password) : datasource.ConnectionProperties.ConnectionParameters.Password
            };
            // Set from the password after decryption. A null or empty password switches the
            // connection to integrated security.
            sqlExtension.IntegratedSecurity = string.IsNullOrEmpty(sqlExtension.Password);
            sqlExtension.Database = datasource.ConnectionProperties.ConnectionParameters.Database;
            sqlExtension.CommandTimeout = datasource.ConnectionProperties.ConnectionParameters.CommandTimeout;
            sqlExtension.ServerName = datasource.ConnectionProperties.IsEncrypted ? DashboardSerializer.DecryptConnectionString(datasource.ConnectionProperties.ConnectionParameters.ServerName) : datasource.ConnectionProperties.ConnectionParameters.ServerName;
            return sqlExtension;
        }
        public static IDataExtension GetMySqlExtension(Base.Serialization.DataSource datasource)
        {
            var mysqlExtension = new MySQLExtension();
            // Same pattern as SQL Server, with the port also decrypted when encrypted. Database
            // and command timeout are used as stored.
            mysqlExtension.ConnectionString = datasource.ConnectionProperties.IsEncrypted ? DashboardSerializer.DecryptConnectionString(datasource.ConnectionProperties.ConnectionString) : datasource.ConnectionProperties.ConnectionString;
            mysqlExtension.Username = datasource.ConnectionProperties.IsEncrypted ? DashboardSerializer.DecryptConnectionString(datasource.ConnectionProperties.ConnectionParameters.UserName) : datasource.ConnectionProperties.ConnectionParameters.UserName;
            mysqlExtension.Password = datasource.ConnectionProperties.IsEncrypted ? DashboardSerializer.DecryptConnectionString(datasource.ConnectionProperties.ConnectionParameters.Password) : datasource.ConnectionProperties.ConnectionParameters.Password;
            mysqlExtension.Username = datasource.ConnectionProperties.IsEncrypted ? DashboardSerializer.DecryptConnectionString(datasource.ConnectionProperties.ConnectionParameters.UserName) : datasource.ConnectionProperties.ConnectionParameters.UserName;
            mysqlExtension.Password = datasource.ConnectionProperties.IsEncrypted ? DashboardSerializer.DecryptConnectionString(datasource.ConnectionProperties.ConnectionParameters.Password) : datasource.ConnectionProperties.ConnectionParameters.Password;
            mysqlExtension.ServerName = datasource.ConnectionProperties.IsEncrypted ? DashboardSerializer.DecryptConnectionString(datasource.ConnectionProperties.ConnectionParameters.ServerName) : datasource.ConnectionProperties.ConnectionParameters.ServerName;
            mysqlExtension.Port = datasource.ConnectionProperties.IsEncrypted ? DashboardSerializer.DecryptConnectionString(datasource.ConnectionProperties.ConnectionParameters.PortNumber) : datasource.ConnectionProperties.ConnectionParameters.PortNumber;
            mysqlExtension.Database = datasource.ConnectionProperties.ConnectionParameters.Database;
            mysqlExtension.CommandTimeout = datasource.ConnectionProperties.ConnectionParameters.CommandTimeout;
            return mysqlExtension;
        }
        public static IDataExtension GetJalritiaExtension(Base.Serialization.DataSource datasource)
        {
            // Only the connection string can be encrypted here; the service, web address, row
            // limit and timeout are copied as stored. DataProvider is the provider enum's name.
            var jalritiaExtension = new JalritiaExtension()
            {
                ConnectionString = datasource.ConnectionProperties.IsEncrypted ? DashboardSerializer.DecryptConnectionString(datasource.ConnectionProperties.ConnectionString) : datasource.ConnectionProperties.ConnectionString,
                ServiceId = datasource.ConnectionProperties.ConnectionParameters.ServiceId,
                Service = datasource.ConnectionProperties.ConnectionParameters.ServiceName,
                DataProvider = datasource.ConnectionProperties.ConnectionType.ToString(),
                WebUrl = datasource.ConnectionProperties.ConnectionParameters.WebUrl,
                MaxRows = datasource.ConnectionProperties.ConnectionParameters.MaxRows,
                CommandTimeout = datasource.ConnectionProperties.ConnectionParameters.CommandTimeout
            };
            return jalritiaExtension;
        }

        public static IDataExtension GetPostgreExtension(Base.Serialization.DataSource datasource)
        {
            // As for MySQL, the connection string, credentials, port and server name are decrypted
            // when IsEncrypted is set.
            return new PostgreSqlExtension()
            {
                ConnectionString = datasource.ConnectionProperties.IsEncrypted ? DashboardSerializer.DecryptConnectionString(datasource.ConnectionProperties.ConnectionString) : datasource.ConnectionProperties.ConnectionString,
                Username = datasource.ConnectionProperties.IsEncrypted ? DashboardSerializer.DecryptConnectionString(datasource.ConnectionProperties.ConnectionParameters.UserName) : datasource.ConnectionProperties.ConnectionParameters.UserName,
                Password = datasource.ConnectionProperties.IsEncrypted ? DashboardSerializer.DecryptConnectionString(datasource.ConnectionProperties.ConnectionParameters.Password) : datasource.ConnectionProperties.ConnectionParameters.Password,
                Port = datasource.ConnectionProperties.IsEncrypted ? DashboardSerializer.DecryptConnectionString(datasource.ConnectionProperties.ConnectionParameters.PortNumber) : datasource.ConnectionProperties.ConnectionParameters.PortNumber,
                ServerName = datasource.ConnectionProperties.IsEncrypted ? DashboardSerializer.DecryptConnectionString(datasource.ConnectionProperties.ConnectionParameters.ServerName) : datasource.ConnectionProperties.ConnectionParameters.ServerName,
                Database = datasource.ConnectionProperties.ConnectionParameters.Database,
                CommandTimeout = datasource.ConnectionProperties.ConnectionParameters.CommandTimeout
            };
        }
        public static IDataExtension GetOracleExtension(Base.Serialization.DataSource datasource)
        {
            // No connection string is set for Oracle. The connection is described by server,
            // service name and port, each decrypted when IsEncrypted is set.
            var oracleExtension = new OracleExtension()
            {
                ServerName = datasource.ConnectionProperties.IsEncrypted ? DashboardSerializer.DecryptConnectionString(datasource.ConnectionProperties.ConnectionParameters.ServerName) : datasource.ConnectionProperties.ConnectionParameters.ServerName,
                Service = datasource.ConnectionProperties.IsEncrypted ? DashboardSerializer.DecryptConnectionString(datasource.ConnectionProperties.ConnectionParameters.ServiceName) : datasource.ConnectionProperties.ConnectionParameters.ServiceName,
                Port = datasource.ConnectionProperties.IsEncrypted ? DashboardSerializer.DecryptConnectionString(datasource.ConnectionProperties.ConnectionParameters.PortNumber) : datasource.ConnectionProperties.ConnectionParameters.PortNumber,
                Username = datasource.ConnectionProperties.IsEncrypted ? DashboardSerializer.DecryptConnectionString(datasource.ConnectionProperties.ConnectionParameters.UserName) : datasource.ConnectionProperties.ConnectionParameters.UserName,
                Password = datasource.ConnectionProperties.IsEncrypted ? DashboardSerializer.DecryptConnectionString(datasource.ConnectionProperties.ConnectionParameters.Password) : datasource.ConnectionProperties.ConnectionParameters.Password,
                Database = datasource.ConnectionProperties.ConnectionParameters.Database,
                CommandTimeout = datasource.ConnectionProperties.ConnectionParameters.CommandTimeout
            };
            return oracleExtension;
        }

        public void SaveInformation()
        {
            // Writes the current container and widget list as JSON under DesignTimeCache/Open in
            // the application's base directory, as reportdata.json and widgetdata.json.
            // MaxJsonLength is raised to its largest value so large models do not exceed the
            // serializer's default length limit.
            JavaScriptSerializer jsonSerializer = new JavaScriptSerializer() { MaxJsonLength = Int32.MaxValue };
            var widgetdatafileName = Path.ChangeExtension(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DesignTimeCache", "Open", "widgetdata"), "json");
            var containersfileName = Path.ChangeExtension(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DesignTimeCache", "Open", "reportdata"), "json");

            var folderName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DesignTimeCache", "Open");
            // The folder is created on first use. Each StreamWriter then replaces any earlier file
            // of the same name.
            if (!Directory.Exists(folderName))
            {
                Directory.CreateDirectory(folderName);
            }
            using (StreamWriter file = new StreamWriter(containersfileName))
            {
                // Serializes whatever this instance last loaded. Before any open, the container
                // field is still null.
                var containers = jsonSerializer.Serialize(this.container);
                file.WriteLine(containers);
            }
            using (StreamWriter file = new StreamWriter(widgetdatafileName))
            {
                var widgets = jsonSerializer.Serialize(this.widgetProperties);
                file.WriteLine(widgets);
            }
        }

        public string DeserializeDataSource(string datasourceXml, DashboardContainer container, bool isSample, string itemId)
        {
            // Handles both XML shapes. For a DataSources collection only its first data source is
            // loaded; otherwise the single data source is loaded as is. Either way the container
            // id from LoadDataSource is returned.
            if (IsDataSourceCollection(datasourceXml))
            {
                var collectedDatasourceXmlString = DashboardFileSerializer.xmlDataSourceCollectionSerializer.Deserialize(new StringReader(datasourceXml)) as Base.Serialization.DataSourceCollection;
                // When an item id is given, it must parse as a GUID. It replaces the first data
                // source's stored Id before loading, unless isSample then assigns a new one.
                if (itemId != null)
                    collectedDatasourceXmlString.FirstOrDefault().Id = new Guid(itemId);
                return this.LoadDataSource(collectedDatasourceXmlString.FirstOrDefault(), container, isSample);
            }
            else
            {
                var singleDatasource = DashboardFileSerializer.xmlDataSourceSerializer.Deserialize(new StringReader(datasourceXml)) as Base.Serialization.DataSource;
                return this.LoadDataSource(singleDatasource, container, isSample);
            }
        }

        private bool IsDataSourceCollection(string datasourceXml)
        {
            XmlDocument document = new XmlDocument();
            // With no resolver, external references in the XML are not resolved while the document
            // is parsed.
            document.XmlResolver = null;
            document.LoadXml(datasourceXml);
            // The XML is a collection only when its root element is DataSources with at least one
            // DataSource child.
            return document.SelectSingleNode("/DataSources/DataSource") != null;
        }

        public Core.Plugin.IConnectionPlugin GetConnectionPlugin(Guid plugInID)
        {
            // Looks the plugin up in the global connection factory by the GUID from
            // GetConnectionID.
            return Core.CoreConfiguration.Instance.ConnectionFactory.GetPlugin(plugInID);
        }

        /// <summary>
        /// Method to check whether the dashboard version is supported
        /// </summary>
        /// <param name="files"></param>
        /// <returns></returns>
        public bool VersionComparison(Dictionary<string, string> files)
        {
            bool isSupported = true;
            // Only the newer layout is checked, and only when the key is exactly "Settings.xml".
            // Older dashboards always count as supported.
            if (files.ContainsKey("Settings.xml"))
            {
                // The settings file is found again by name, ignoring case, to get its key for the
                // lookup below.
                var settingsFile = files.FirstOrDefault(i => Path.GetFileNameWithoutExtension(i.Key).ToUpper() == "SETTINGS");
                var settingsInfo = DashboardFileSerializer.xmlSettingsSerializer.Deserialize(new StringReader(files[settingsFile.Key])) as SettingsWithTitle;
                var supportedVersion = new Version("3.1.0.2");
                var dashboardVersion = new Version(settingsInfo.Version);
                if (supportedVersion.CompareTo(dashboardVersion) < 0 && !settingsInfo.IsWebDesignerDashboard)
                {
                    isSupported = false;
                }
            }
            return isSupported;
        }
    }
}

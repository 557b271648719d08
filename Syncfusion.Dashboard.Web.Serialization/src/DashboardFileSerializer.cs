namespace Syncfusion.Dashboard.Web.Serialization
{
    using Syncfusion.Dashboard.Core;
    using Syncfusion.Dashboard.Core.DataSources;
    using global::Syncfusion.Dashboard.Web.Serialization;
    using global::Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos;
    using global::Syncfusion.Dashboard.Web.Serialization.Model.DataSources.MasterSlaveFilter;
    using global::Syncfusion.Dashboard.Web.Serialization.Utility;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Serialization;

    #region Class DashboardFileSerializer
    /// <summary>
    /// Dashboard File Serializer Class.
    /// </summary>
    public class DashboardFileSerializer : IDisposable
    {
        #region Serializer Objects

        /// <summary>
        /// The xml dashboard Layout serializer.
        /// </summary>
        internal static readonly XmlSerializer xmlDashboardSerializer = new XmlSerializer(typeof(global::Syncfusion.Dashboard.Base.Serialization.DashboardLayout));

        /// <summary>
        /// The xml data source serializer.
        /// </summary>
        internal static readonly XmlSerializer xmlDataSourceSerializer = new XmlSerializer(typeof(global::Syncfusion.Dashboard.Base.Serialization.DataSource));

        /// <summary>
        /// The xml data source collection serializer.
        /// </summary>
        internal static readonly XmlSerializer xmlDataSourceCollectionSerializer = new XmlSerializer(typeof(global::Syncfusion.Dashboard.Base.Serialization.DataSourceCollection));

        /// <summary>
        /// The xml report serializer.
        /// </summary>
        internal static readonly XmlSerializer xmlReportSerializer = new XmlSerializer(typeof(global::Syncfusion.Dashboard.Base.Serialization.Report));

        /// <summary>
        /// Xml Setting serializer
        /// </summary>
        internal static readonly XmlSerializer xmlSettingsSerializer = new XmlSerializer(typeof(global::Syncfusion.Dashboard.Base.Serialization.Dashboard.SettingsWithTitle));


        /// <summary>
        /// These serializers are static, so the cost of building each XmlSerializer is paid once
        /// per type and not once per instance.
        /// </summary>
        internal static readonly XmlSerializer xmlOldDashboardSerializer = new XmlSerializer(typeof(global::Syncfusion.Dashboard.Base.Serialization.DashboardSettings));

        internal static readonly XmlSerializer xmlDashboardParameterSerializer = new XmlSerializer(typeof(global::Syncfusion.Dashboard.Base.Serialization.Dashboard.DashboardParameterSettings));
        #endregion

        /// <summary>
        /// The widget serializer
        /// </summary>
        public WidgetSerializer WidgetSerializer;

        /// <summary>
        /// The xml dashboard object
        /// </summary>
        DashboardSerializer xmlDashboardObject;

        /// <summary>
        /// The stream collection
        /// </summary>
        StreamCollection streamCollection;

        /// <summary>
        /// The master slave filter data
        /// </summary>
        public List<MasterSlaveFilterAction> masterSlaveFilterData;        

        public List<InitialFilterInfo> initialFilterData;

        /// <summary>
        /// This starts as an empty settings object, so it is never null on a new instance.
        /// </summary>
        internal global::Syncfusion.Dashboard.Base.Serialization.Dashboard.DashboardParameterSettings DashboardParameter = new global::Syncfusion.Dashboard.Base.Serialization.Dashboard.DashboardParameterSettings();
        #region Public methods

        /// <summary>
        /// Initializes a new instance of the DashboardFileSerializer class.
        /// </summary>
        public DashboardFileSerializer()
        {
            // This constructor leaves xmlDashboardObject unset. Only the Syds methods,
            // SerializeDashboardLayout and Save build their own DashboardSerializer.
            this.streamCollection = new StreamCollection();
        }

        /// <summary>
        /// Initializes a new instance of the DashboardFileSerializer class with the widget json, masterfilter json, and dashboard container.
        /// </summary>
        /// <param name="dashboardContainer">The dashboard container</param>
        /// <param name="widgetJson">The widget json</param>        
        /// <param name="masterFilterJson"> The master filter json</param>
        /// <param name="id"> The datasource id </param>
        /// <param name="connectionString"> The connection string </param>
        public DashboardFileSerializer(DashboardContainer dashboardContainer, string widgetJson, string masterFilterJson, string id = null, string connectionString = null)
        {
            // The filter JSON is parsed first so that masterSlaveFilterData is already set when
            // the object initializer below copies it into filterData.
            this.streamCollection = new StreamCollection();
            this.SerializeMasterSlaveFilter(masterFilterJson);
            this.xmlDashboardObject = new DashboardSerializer(dashboardContainer, id,connectionString)
                                    {
                                        filterData = this.masterSlaveFilterData
                                    };
            // This runs after construction, so the widget JSON is applied to a serializer that
            // already carries the filter data.
            this.xmlDashboardObject.FillXmlSerializableObject(widgetJson);            
        }

        /// <summary>
        /// The Get Dashboard Stream Collection
        /// </summary>
        /// <returns>The Stream Collection</returns>
        public StreamCollection GetDashboardStreamCollection()
        {
            // The collection is rebuilt from xmlDashboardObject on each call. That object is set
            // only by the constructor that takes a container.
            this.GenerateStreamCollection();
            return this.streamCollection;
        }
        #endregion

        #region Private Method/ Public method
        /// <summary>
        /// Generate Stream Collection Method
        /// </summary>
        private void GenerateStreamCollection()
        {
            // Every call starts a new collection, so entries from an earlier call do not show up
            // in the result.
            this.streamCollection = new StreamCollection();

            //// serialized setting details
            MemoryStream xmlEntryStream = new MemoryStream();
            xmlSettingsSerializer.Serialize(xmlEntryStream, this.xmlDashboardObject.SettingWithTitle);
            // "Settings" has no extension, so the entry name is "Settings.xml".
            streamCollection.Add(Path.ChangeExtension("Settings", "xml"), xmlEntryStream);

            ////Serialized Data source details
            foreach (var item in this.xmlDashboardObject.DataSources)
            {
                xmlEntryStream = new MemoryStream();
                xmlDataSourceSerializer.Serialize(xmlEntryStream, item);
                // The entry name comes from the data source id. Id "7" gives
                // "DataSources\DataSource_7.xml", using the platform's separator from
                // Path.Combine.
                streamCollection.Add(Path.ChangeExtension(Path.Combine("DataSources", "DataSource_" + item.Id.ToString()), "xml"), xmlEntryStream);
            }

            ////Serialized widget details
            foreach (var report in xmlDashboardObject?.widgetSerializer?.WidgetReportCollection)
            {
                xmlEntryStream = new MemoryStream();
                // Path.ChangeExtension replaces everything after the last dot in the report name,
                // so "Sales.Q1" gives "Widgets\Sales.xml" and not "Widgets\Sales.Q1.xml".
                var entryName = Path.ChangeExtension(Path.Combine("Widgets", report.DashboardItem.UniqueReportName), "xml");
                xmlReportSerializer.Serialize(xmlEntryStream, report);
                streamCollection.Add(entryName, xmlEntryStream);
            }

            ////Serialized dashboard layout
            xmlEntryStream = new MemoryStream();
            xmlDashboardSerializer.Serialize(xmlEntryStream, this.xmlDashboardObject.DashboardLayout);
            // The layout is written last, after settings, data sources and widgets, and is named
            // after the dashboard id. Id "3" gives "Dashboards\Dashboard_3.xml".
            streamCollection.Add(Path.ChangeExtension(Path.Combine("Dashboards", "Dashboard_" + this.xmlDashboardObject.DashboardObject.Id.ToString()), "xml"), xmlEntryStream);
        }

        /// <summary>
        /// The Save
        /// </summary>
        /// <param name="savedObject">The savedObject</param>
        /// <param name="widgetJson">The widget Json</param>
        /// <param name="filterJson">The filter Json</param>
        /// <param name="websourceJson">The website datasource json</param>
        public void Save(DashboardContainer savedObject, string widgetJson, string filterJson, string websourceJson)
        {
            if (savedObject != null)
            {
                if (!string.IsNullOrEmpty(websourceJson))
                {
                    Dictionary<string, global::Syncfusion.Dashboard.Base.Serialization.SourceConnection> webSource = JsonConvert.DeserializeObject<Dictionary<string, global::Syncfusion.Dashboard.Base.Serialization.SourceConnection>>(websourceJson);
                }
                string datasourcePath = string.Empty;
                foreach (DataSource item in savedObject.DataSources)
                {
                    datasourcePath = Path.ChangeExtension(Path.Combine("DataSources", "DataSource_" + item.Id), "xml");
                }
                string dashboardPath = Path.ChangeExtension(Path.Combine("Dashboards", "Dashboard_" + savedObject.Id.ToString()), "xml");
                this.xmlDashboardObject = this.xmlDashboardObject ?? new DashboardSerializer(savedObject, null, null);
                this.SerializeSettings();
                MemoryStream fileStream = new MemoryStream();
                this.SerializeDashboardLayout(dashboardPath, savedObject, false,false);
            }
        }

        /// <summary>
        /// The generate syds file
        /// </summary>
        /// <param name="dashboardJson">The dashboardJson</param>
        /// <param name="websourceJson">The websourceJson</param>
        /// <param name="dsName">The dsName</param>
        /// <param name="dsId">The dsId</param>
        /// <param name="id">The id</param>
        /// <param name="connectionString">The connectionString</param>
        /// <returns>The Stream Collection</returns>
        public StreamCollection GenerateSydsFile(string dashboardJson, string websourceJson, string dsName, string dsId, string id, string connectionString)
        {
            // New() is called before every load, so each generated file starts from its own loaded
            // container.
            DashboardContainer.New();
            DashboardContainer dashboardObject = CoreConfiguration.Instance.CoreRepository.LoadDashboardFromString(dashboardJson);
            string filepath = Path.ChangeExtension(Path.Combine("DataSources", "DataSource_" + dsId), "xml");
            // If no data source has this id, the result is null and SerializeSyds skips
            // WrapDataSource.
            DataSource dataSource = dashboardObject.DataSources.FirstOrDefault(i => i.Id == dsId);
            this.SerializeSyds(filepath, dataSource, dashboardObject, id, connectionString);
            return this.streamCollection;
        }

        /// <summary>
        /// The generate syds file based on connection string
        /// </summary>
        /// <param name="dsId">The dsId</param>
        /// <param name="JsonData">The Json Data</param>
        /// <returns>The Stream Collection</returns>
        public StreamCollection GenerateSydsFilebasedOnConnectionString(string dsId, object JsonData)
        {
            DashboardContainer.New();
            DashboardContainer dashboardObject = CoreConfiguration.Instance.CoreRepository.LoadDashboardFromString(JsonData.ToString());
            // If no data source matches the id, nothing is written and the collection comes back
            // unchanged.
            DataSource dataSource = dashboardObject.DataSources.FirstOrDefault(i => i.Id == dsId);
            if (dataSource != null)
            {
                this.SerializeSydsBasedOnConnectionString(dataSource, dashboardObject);
            }
            return this.streamCollection;
        }

        /// <summary>
        /// The Serialize Master Slave Filter
        /// </summary>
        /// <param name="filterJson">The Filter Json</param>
        private void SerializeMasterSlaveFilter(string filterJson)
        {
            // A null or empty filter string leaves masterSlaveFilterData as it was, which is null
            // on a new instance.
            if (!string.IsNullOrEmpty(filterJson))
            {
                try
                {
                    var deserializedObject = Utility.JsonConverter.DeSerializeDOM(filterJson);
                    this.WrapFilterSettings(deserializedObject);
                }
                catch (Exception e)
                {
                    // Any parse failure is passed on to the caller, so the constructor fails and
                    // no dashboard object is built.
                    throw e;
                }
            }
        }

        /// <summary>
        /// The Wrap Filter Settings
        /// </summary>
        /// <param name="deserializedObject">The Deserialized Object</param>
        private void WrapFilterSettings(object deserializedObject)
        {
            // Only a MasterSlaveFilter Settings object fills the list. Any other deserialized type
            // is ignored without an error.
            if (deserializedObject is global::Syncfusion.Dashboard.Web.Serialization.Model.DataSources.MasterSlaveFilter.Settings)
            {
                this.masterSlaveFilterData = ((Model.DataSources.MasterSlaveFilter.Settings)deserializedObject).MasterSlaveFilterActions;
            }
        }

        /// <summary>
        /// Serialize the dashboard layout.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="dashboardReport">The dashboard report.</param>
        /// <param name="fromPublish">The from publish flag.</param>
        /// <param name="isBookMark">The is bookMark flag.</param>
        internal void SerializeDashboardLayout(string filePath, DashboardContainer dashboardReport, bool fromPublish, bool isBookMark)
        {
            // A null, empty or whitespace path writes no layout entry.
            if (!string.IsNullOrWhiteSpace(filePath))
            {
                MemoryStream xmlEntryStream = new MemoryStream();
                //// Serialize Dashboard Layout
                DashboardSerializer wrappedDashboard = new DashboardSerializer(dashboardReport,null,null);

                xmlDashboardSerializer.Serialize(xmlEntryStream, wrappedDashboard.DashboardLayout);
                this.streamCollection.Add(filePath, xmlEntryStream);
            }
        }

        /// <summary>
        /// The Serialize Dashboard Settings
        /// </summary>
        internal void SerializeSettings()
        {
            // Settings are wrapped before the title and description. Both calls act on
            // xmlDashboardObject, so that object must already exist.
            this.xmlDashboardObject.WrapSettingsCollection();
            this.xmlDashboardObject.WrapTitleAndDescription();
        }

        /// <summary>
        /// Serialize SYDS file.
        /// </summary>
        /// <param name="filePath">The filepath.</param>
        /// <param name="dataSource">The dataSource</param>
        /// <param name="dashboardObject">The dashboard object</param>
        /// <param name="id">The ID.</param>
        /// <param name="connectionstring">The Connection String</param>
        internal void SerializeSyds(string filePath, DataSource dataSource, DashboardContainer dashboardObject, string id, string connectionstring)
        {
            MemoryStream xmlEntryStream = new MemoryStream();
            DashboardSerializer wrappedDashboard = new DashboardSerializer(dashboardObject, id,connectionstring);
            if (dataSource != null)
            {
                wrappedDashboard.WrapDataSource(dataSource);
            }
            // Only the first data source of the wrapper is written, as a single DataSource element
            // and not as a collection.
            xmlDataSourceSerializer.Serialize(xmlEntryStream, wrappedDashboard.DataSources.FirstOrDefault());
            this.streamCollection.Add(filePath, xmlEntryStream);
        }

        /// <summary>
        /// Serialize SYDS file based on connection string.
        /// </summary>
        /// <param name="dataSource">The dataSource</param>
        /// <param name="dashboardObject">The dashboard object</param>
        internal void SerializeSydsBasedOnConnectionString(DataSource dataSource, DashboardContainer dashboardObject)
        {
            MemoryStream xmlEntryStream = new MemoryStream();
            DashboardSerializer wrappedDashboard = new DashboardSerializer(dashboardObject, null, null);
            wrappedDashboard.WrapDataSource(dataSource);
            // Unlike SerializeSyds, this writes the whole DataSources list with the collection
            // serializer.
            xmlDataSourceCollectionSerializer.Serialize(xmlEntryStream, wrappedDashboard.DataSources);
            // Keyed by path like the entries of GenerateSydsFile.
            streamCollection.Add(Path.ChangeExtension(Path.Combine("DataSources", "DataSource_" + dataSource.Id), "xml"), xmlEntryStream);
        }

        /// <summary>
        /// The Dispose
        /// </summary>
        public void Dispose()
        {
            // Calling Dispose again does nothing, because the field is set to null after the first
            // call.
            this.streamCollection?.Dispose();
            this.streamCollection = null;
        }

        internal static string RemoveDatSourceTextFromID(string datasetid)
        {
            // Every "Datasource_" in the string is removed, and the match is case sensitive.
            // "Datasource_12" gives "12", and "DataSource_12" stays as it is. A null id throws.
            return datasetid.Replace("Datasource_", "");
        }
        #endregion
    }
    #endregion 
}

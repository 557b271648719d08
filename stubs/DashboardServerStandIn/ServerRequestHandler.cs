// Stand-in: replaces ServerRequestHandler, the designer's client of the dashboard server (a server that publishes,
// schedules and commands other machines, which cannot be had here). It keeps what is published (dashboards, data
// sources, schedules, categories, activity log) in a local folder (appSettings "DashboardServerStandInFolder", by
// default DashboardServer/ under the application folder) and answers from what it holds. The intermediate database
// settings come from configuration (connectionStrings "IntermediateDatabase", else "PortablePostgreSQLDatabase"),
// encrypted with TokenCryptography as the server hands them out. MakeDesignerRequest is a plain HTTP request.
namespace Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using Newtonsoft.Json;
    using Syncfusion.Dashboard.Web.Data.Handler.CustomExceptions;
    using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model;
    using Syncfusion.Server.Base.Encryption;

    /// <summary>
    /// The designer's requests to the dashboard server, answered from a local folder.
    /// </summary>
    public class ServerRequestHandler
    {
        private static readonly object StoreLock = new object();

        private readonly string token;

        /// <summary>
        /// Initializes a new instance of the ServerRequestHandler class.
        /// </summary>
        /// <param name="token">The bearer token of the signed-in user</param>
        public ServerRequestHandler(string token)
        {
            this.token = token;
        }

        /// <summary>
        /// Gets the folder the published items are kept in.
        /// </summary>
        public static string StoreFolder
        {
            get
            {
                return ConfigurationManager.AppSettings["DashboardServerStandInFolder"] ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DashboardServer");
            }
        }

        #region Requests

        /// <summary>
        /// Sends a request with the bearer token; a request object is sent as the JSON body of a POST, or as the query of a GET.
        /// </summary>
        /// <returns>The reply body</returns>
        public string MakeDesignerRequest(string url, RequestType requestType, object request = null)
        {
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                if (!string.IsNullOrEmpty(this.token))
                {
                    client.Headers[HttpRequestHeader.Authorization] = "Bearer " + this.token;
                }

                if (requestType == RequestType.POST)
                {
                    client.Headers[HttpRequestHeader.ContentType] = "application/json";
                    return client.UploadString(url, request == null ? string.Empty : JsonConvert.SerializeObject(request));
                }

                if (request != null)
                {
                    Dictionary<string, string> values = JsonConvert.DeserializeObject<Dictionary<string, string>>(JsonConvert.SerializeObject(request));
                    string query = string.Join("&", values.Where(i => i.Value != null).Select(i => Uri.EscapeDataString(i.Key) + "=" + Uri.EscapeDataString(i.Value)));
                    url += query.Length == 0 ? string.Empty : (url.Contains("?") ? "&" : "?") + query;
                }

                return client.DownloadString(url);
            }
        }

        #endregion

        #region Settings

        /// <summary>
        /// Gets the intermediate database settings, from configuration.
        /// </summary>
        /// <returns>Data is an ApiIntermediateDBSettings with the encrypted connection string; Status is false when none is configured</returns>
        public ApiResponse IntermediateDbConnector()
        {
            string connectionString = (ConfigurationManager.ConnectionStrings["IntermediateDatabase"] ?? ConfigurationManager.ConnectionStrings["PortablePostgreSQLDatabase"])?.ConnectionString;
            if (string.IsNullOrEmpty(connectionString))
            {
                return new ApiResponse { ApiStatus = true, Status = false, Message = "No intermediate database is configured" };
            }

            return new ApiResponse { ApiStatus = true, Status = true, Data = new ApiIntermediateDBSettings { ConnectionString = TokenCryptography.DoEncryption(connectionString, EncryptionKeyLength.HashSize256) } };
        }

        /// <summary>
        /// Gets the Azure blob storage settings: none here, so design-time files stay on local disk.
        /// </summary>
        public AzureBlobResponse GetAzureBlobConnectionString()
        {
            return null;
        }

        /// <summary>
        /// Gets the number of rows the tenant may keep in the intermediate database (appSettings "IntermediateDbRowLimit", 0: no limit).
        /// </summary>
        public ApiResponse GetAllocatedRowCountFromIntermediateDb()
        {
            long limit;
            long.TryParse(ConfigurationManager.AppSettings["IntermediateDbRowLimit"], out limit);
            return new ApiResponse { ApiStatus = true, Status = true, Data = limit };
        }

        /// <summary>
        /// Gets the preview features switched on (appSettings "PreviewFeatures", comma separated).
        /// </summary>
        public ApiResponse DownloadPreviewFeatures()
        {
            string features = ConfigurationManager.AppSettings["PreviewFeatures"] ?? string.Empty;
            return new ApiResponse { ApiStatus = true, Status = true, Data = features.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(i => i.Trim()).ToList() };
        }

        #endregion

        #region Dashboards

        /// <summary>
        /// Publishes a new dashboard into a category.
        /// </summary>
        public ApiResponse SaveDashboard(string id, string name, string description, string categoryId, bool isPublic, bool isUnlisted, byte[] fileContent, bool isSampleData, string sourceDsMetadata)
        {
            return this.Change(items =>
            {
                if (!items.Any(i => i.Type == ItemType.Folder && i.Id == categoryId))
                {
                    return new ApiResponse { ApiStatus = true, Status = false, StatusMessage = "Category not found" };
                }

                if (items.Any(i => i.Type == ItemType.Dashboard && i.CategoryId == categoryId && string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase)))
                {
                    return new ApiResponse { ApiStatus = true, Status = false, StatusMessage = "A dashboard with the same name already exists in this category" };
                }

                StoredItem item = new StoredItem { Id = Guid.NewGuid().ToString(), Type = ItemType.Dashboard, CategoryId = categoryId, CreatedDate = DateTime.UtcNow };
                items.Add(item);
                return this.Publish(item, name, description, fileContent);
            });
        }

        /// <summary>
        /// Publishes a new version of a dashboard.
        /// </summary>
        public ApiResponse UpdateDashboard(string id, string name, string description, string categoryId, bool isPublic, bool isUnlisted, byte[] fileContent, bool isSampleData, string sourceDsMetadata)
        {
            return this.Change(items =>
            {
                StoredItem item = items.FirstOrDefault(i => i.Type == ItemType.Dashboard && i.Id == id);
                if (item == null)
                {
                    return new ApiResponse { ApiStatus = true, Status = false, StatusMessage = "Dashboard not found" };
                }

                item.CategoryId = string.IsNullOrEmpty(categoryId) ? item.CategoryId : categoryId;
                return this.Publish(item, name, description, fileContent);
            });
        }

        /// <summary>
        /// Downloads the latest version of a dashboard.
        /// </summary>
        /// <param name="itemId">The dashboard id</param>
        /// <returns>The package, or null when there is no such dashboard</returns>
        public MemoryStream DownloadDashboard(string itemId)
        {
            byte[] content = this.ReadContent(ItemType.Dashboard, itemId, null);
            return content == null ? null : new MemoryStream(content);
        }

        /// <summary>
        /// Gets when an item was last changed.
        /// </summary>
        /// <returns>DateTime.MinValue when there is no such item</returns>
        public DateTime GetModfiedDateTime(string itemId)
        {
            return this.Find(itemId)?.ModifiedDate ?? DateTime.MinValue;
        }

        /// <summary>
        /// Links published data sources with a dashboard.
        /// </summary>
        /// <returns>The links made</returns>
        public DashboardDataSourceUpdate UpdateSharedDatasource(DashboardDataSourceUpdate update)
        {
            this.Change(items =>
            {
                StoredItem dashboard = items.FirstOrDefault(i => i.Type == ItemType.Dashboard && i.Id == update.DashboardId);
                if (dashboard == null)
                {
                    throw Error("4004", "Dashboard not found");
                }

                List<DataSourceMappingInfo> unknown = update.DataSourceDetails.Where(d => !items.Any(i => i.Type == ItemType.Datasource && i.Id == d.DataSourceId)).ToList();
                if (unknown.Count > 0)
                {
                    throw Error("4004", "Data source not found: " + string.Join(", ", unknown.Select(i => i.Name)));
                }

                dashboard.DataSourceIds = update.DataSourceDetails.Select(i => i.DataSourceId).ToList();
                return true;
            });
            return update;
        }

        /// <summary>
        /// Gets the published data sources a dashboard is linked with.
        /// </summary>
        public List<DashboardSharedDataSource> GetDashboardSharedDataSources(string dashboardId)
        {
            List<StoredItem> items = this.Load();
            StoredItem dashboard = items.FirstOrDefault(i => i.Type == ItemType.Dashboard && i.Id == dashboardId);
            return (dashboard?.DataSourceIds ?? new List<string>()).Select(id => items.FirstOrDefault(i => i.Id == id)).Where(i => i != null)
                .Select(i => new DashboardSharedDataSource { DataSourceName = i.Name, DataSourcePath = "/" + ItemType.Datasource + "/" + i.Name, CanWrite = true }).ToList();
        }

        #endregion

        #region Data sources

        /// <summary>
        /// Publishes a data source (.syds): a new item when no id is given, else a new version of it.
        /// </summary>
        /// <returns>PublishedItemId is the item id</returns>
        public ApiResponse CreateOrUpdateDatasource(ItemRequest request, string dataSourceId)
        {
            return this.Change(items =>
            {
                StoredItem item = items.FirstOrDefault(i => i.Type == ItemType.Datasource && i.Id == dataSourceId);
                if (item == null)
                {
                    if (!string.IsNullOrEmpty(dataSourceId))
                    {
                        throw Error("4004", "Data source not found");
                    }

                    item = new StoredItem { Id = Guid.NewGuid().ToString(), Type = ItemType.Datasource, CreatedDate = DateTime.UtcNow };
                    items.Add(item);
                }

                item.IsDraft = request.IsDraft;
                return this.Publish(item, request.Name, request.Description, request.ItemContent);
            });
        }

        /// <summary>
        /// Gets the published data sources.
        /// </summary>
        public List<ItemResponse> GetSharedDataSources()
        {
            return this.Load().Where(i => i.Type == ItemType.Datasource && !i.IsDraft).Select(ToResponse).ToList();
        }

        /// <summary>
        /// Downloads a version of a data source (.syds).
        /// </summary>
        /// <param name="dataSourceId">The data source id</param>
        /// <param name="versionId">The version; null for the latest</param>
        /// <returns>The file, or null when there is no such data source or version</returns>
        public byte[] DownloadDataSource(string dataSourceId, string versionId)
        {
            return this.ReadContent(ItemType.Datasource, dataSourceId, versionId);
        }

        /// <summary>
        /// Gets an item and what the user may do with it.
        /// </summary>
        /// <returns>Null when there is no such item</returns>
        public ItemResponse GetItemDetail(Guid itemId)
        {
            StoredItem item = this.Find(itemId.ToString());
            return item == null ? null : ToResponse(item);
        }

        /// <summary>
        /// Deletes a data source, with its schedules.
        /// </summary>
        /// <returns>Whether it existed</returns>
        public bool DeleteDatasourceItem(string dataSourceId)
        {
            return this.Change(items => items.RemoveAll(i => (i.Type == ItemType.Datasource && i.Id == dataSourceId) || (i.Type == ItemType.Schedule && i.ScheduledItemId == dataSourceId)) > 0);
        }

        /// <summary>
        /// Deletes an item (e.g. a schedule).
        /// </summary>
        /// <returns>Whether it existed</returns>
        public bool DeleteItem(string itemId)
        {
            return this.Change(items => items.RemoveAll(i => i.Id == itemId) > 0);
        }

        #endregion

        #region Schedules

        /// <summary>
        /// Creates a schedule for an item.
        /// </summary>
        public ScheduleResponse CreateScheduleDatasource(ScheduleRequest schedule)
        {
            return this.Change(items =>
            {
                if (!items.Any(i => i.Type == ItemType.Datasource && i.Id == schedule.ItemId.ToString()))
                {
                    throw Error("4004", "The item to schedule was not found");
                }

                StoredItem item = new StoredItem { Id = Guid.NewGuid().ToString(), Type = ItemType.Schedule, CreatedDate = DateTime.UtcNow };
                items.Add(item);
                return this.SetSchedule(item, schedule, "Schedule has been created successfully");
            });
        }

        /// <summary>
        /// Updates a schedule.
        /// </summary>
        public ScheduleResponse UpdateScheduleDatasource(ScheduleRequest schedule)
        {
            return this.Change(items =>
            {
                StoredItem item = items.FirstOrDefault(i => i.Type == ItemType.Schedule && i.Id == schedule.ScheduleId.ToString());
                if (item == null)
                {
                    throw Error("4004", "Schedule not found");
                }

                return this.SetSchedule(item, schedule, "Schedule has been updated successfully");
            });
        }

        #endregion

        #region Categories and activity

        /// <summary>
        /// Gets the categories whose name contains the given text (all when it is empty).
        /// </summary>
        public List<CategoryResponse> GetCategories(string categoryName)
        {
            return this.Load().Where(i => i.Type == ItemType.Folder && (string.IsNullOrEmpty(categoryName) || i.Name.IndexOf(categoryName, StringComparison.OrdinalIgnoreCase) >= 0))
                .Select(i => new CategoryResponse { Id = new Guid(i.Id), Name = i.Name, ItemType = i.Type }).ToList();
        }

        /// <summary>
        /// Creates a category.
        /// </summary>
        /// <returns>Data is the category id</returns>
        public ApiResponse CreateCategory(string categoryName, string categoryDescription)
        {
            return this.Change(items =>
            {
                if (string.IsNullOrWhiteSpace(categoryName))
                {
                    return new ApiResponse { ApiStatus = true, Status = false, Message = "Category name is empty" };
                }

                if (items.Any(i => i.Type == ItemType.Folder && string.Equals(i.Name, categoryName, StringComparison.OrdinalIgnoreCase)))
                {
                    throw Error("4009", "A category with the same name already exists");
                }

                StoredItem item = new StoredItem { Id = Guid.NewGuid().ToString(), Type = ItemType.Folder, Name = categoryName, Description = categoryDescription, CreatedDate = DateTime.UtcNow, ModifiedDate = DateTime.UtcNow };
                items.Add(item);
                return new ApiResponse { ApiStatus = true, Status = true, Message = "Category has been created successfully", Data = item.Id };
            });
        }

        /// <summary>
        /// Appends an entry to the activity log (activity.log, one JSON entry a line).
        /// </summary>
        public ApiResponse AddActivityLog(ActivityLog log)
        {
            lock (StoreLock)
            {
                Directory.CreateDirectory(StoreFolder);
                File.AppendAllText(Path.Combine(StoreFolder, "activity.log"), JsonConvert.SerializeObject(new { Date = DateTime.UtcNow, log.Action, log.ItemId, log.ItemType, log.ItemSubType }) + Environment.NewLine);
            }

            return new ApiResponse { ApiStatus = true, Status = true };
        }

        #endregion

        #region Store

        private static DashboardServerException Error(string statusCode, string message)
        {
            return new DashboardServerException(JsonConvert.SerializeObject(new ErrorMessage { StatusCode = statusCode, Message = message }));
        }

        private static ItemResponse ToResponse(StoredItem item)
        {
            return new ItemResponse { Id = item.Id, Name = item.Name, Description = item.Description, ItemCreatedDate = item.CreatedDate.ToString("o"), ItemModifiedDate = item.ModifiedDate.ToString("o"), CanWrite = true, CanSchedule = item.Type == ItemType.Datasource };
        }

        private ApiResponse Publish(StoredItem item, string name, string description, byte[] content)
        {
            item.Name = name;
            item.Description = description;
            item.Version++;
            item.ModifiedDate = DateTime.UtcNow;
            if (content != null)
            {
                Directory.CreateDirectory(Path.Combine(StoreFolder, item.Id));
                File.WriteAllBytes(Path.Combine(StoreFolder, item.Id, item.Version + ".bin"), content);
            }

            return new ApiResponse { ApiStatus = true, Status = true, PublishedItemId = item.Id, Version = item.Version.ToString(), StatusMessage = item.Type + " has been published successfully" };
        }

        private ScheduleResponse SetSchedule(StoredItem item, ScheduleRequest schedule, string message)
        {
            schedule.ScheduleId = new Guid(item.Id);
            item.Name = schedule.Name;
            item.ScheduledItemId = schedule.ItemId.ToString();
            item.Schedule = JsonConvert.SerializeObject(schedule);
            item.ModifiedDate = DateTime.UtcNow;
            return new ScheduleResponse { ScheduleId = schedule.ScheduleId, StatusMessage = message };
        }

        private byte[] ReadContent(ItemType type, string itemId, string versionId)
        {
            StoredItem item = this.Find(itemId);
            if (item == null || item.Type != type)
            {
                return null;
            }

            string file = Path.Combine(StoreFolder, item.Id, (string.IsNullOrEmpty(versionId) ? item.Version.ToString() : versionId) + ".bin");
            return File.Exists(file) ? File.ReadAllBytes(file) : null;
        }

        private StoredItem Find(string itemId)
        {
            return this.Load().FirstOrDefault(i => string.Equals(i.Id, itemId, StringComparison.OrdinalIgnoreCase));
        }

        private List<StoredItem> Load()
        {
            lock (StoreLock)
            {
                string file = Path.Combine(StoreFolder, "items.json");
                return File.Exists(file) ? JsonConvert.DeserializeObject<List<StoredItem>>(File.ReadAllText(file)) : new List<StoredItem>();
            }
        }

        private T Change<T>(Func<List<StoredItem>, T> change)
        {
            lock (StoreLock)
            {
                List<StoredItem> items = this.Load();
                T result = change(items);
                Directory.CreateDirectory(StoreFolder);
                File.WriteAllText(Path.Combine(StoreFolder, "items.json"), JsonConvert.SerializeObject(items, Formatting.Indented));
                return result;
            }
        }

        /// <summary>
        /// An item kept in items.json; its versions are kept as {Id}/{Version}.bin.
        /// </summary>
        private class StoredItem
        {
            public string Id { get; set; }

            public ItemType Type { get; set; }

            public string Name { get; set; }

            public string Description { get; set; }

            public string CategoryId { get; set; }

            public int Version { get; set; }

            public bool IsDraft { get; set; }

            public DateTime CreatedDate { get; set; }

            public DateTime ModifiedDate { get; set; }

            public List<string> DataSourceIds { get; set; }

            public string ScheduledItemId { get; set; }

            public string Schedule { get; set; }
        }

        #endregion
    }
}

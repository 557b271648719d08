#region NameSpaces
using Newtonsoft.Json;
using Npgsql;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Core.Widget;
using Syncfusion.Dashboard.Json.Base.Google_Analytics;
using Syncfusion.Dashboard.Service.Base.CoreHelpers;
using Syncfusion.Dashboard.Web.Data.Handler;
using Syncfusion.Dashboard.Web.Data.Handler.CustomExceptions;
using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers;
using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model;
using Syncfusion.Dashboard.Web.Data.Handler.Model;
using Syncfusion.Dashboard.Web.OAuth;
using Syncfusion.Dashboard.Web.OAuth.Model;
using Syncfusion.Dashboard.Web.Serialization;
using Syncfusion.Server.Base;
using Syncfusion.Server.Base.Encryption;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Web;
using System.Web.Configuration;
using System.Web.Script.Serialization;
#endregion



namespace Syncfusion.Dashboard.Service.Base
{
    public partial class DashboardDesignerHelper
    {
#if NETFRAMEWORK
        public ApiResponse GetRowCountPerDatasource(ItemRequest connectionParameter)
        {
            try
            {
                var machineKey = (MachineKeySection)ConfigurationManager.GetSection("system.web/machineKey");
                
                if (connectionParameter == null || (string.IsNullOrEmpty(connectionParameter.EncryptedString)))
                    return new ApiResponse() { Status = false, ApiStatus = true, Message = "Request data is incomplete", Data = null };

                var decryptedString = new TokenCryptography().Decrypt(connectionParameter.EncryptedString, EncryptionKeyLength.HashSize256);
                var decryptedObject = JsonConvert.DeserializeObject<Dictionary<string, string>>(decryptedString);

                var decryptedValidationKey = decryptedObject.ContainsKey("validationKey") ? decryptedObject["validationKey"] : "";
                var decryptedDecryptionKey = decryptedObject.ContainsKey("decryptionKey") ? decryptedObject["decryptionKey"] : "";
                var dbConnectionString = string.Empty;
                var intermediateDataBaseType = ConfigurationManager.AppSettings["IntermediateDatabaseType"];

                if (intermediateDataBaseType.ToLower().Equals("postgresql"))
                {
                    dbConnectionString = GetConnectionStringOfPortablePostgreSQLDatabase(null);
                }
                else
                {
                    dbConnectionString = decryptedObject.ContainsKey("connectionString") ? decryptedObject["connectionString"] : "";
                }

                if (string.IsNullOrEmpty(dbConnectionString))
                    return new ApiResponse() { Status = false, ApiStatus = true, Message = "Connection string is empty", Data = null };


                if (machineKey.ValidationKey == decryptedValidationKey && machineKey.DecryptionKey == decryptedDecryptionKey)
                {
                    var recordCount = new IntermediateDbDataMover(GetConnectionStringBuilderForIntermediateDb(dbConnectionString, intermediateDataBaseType), null)
                                                             .GetUsedRowCountPerDataSource(connectionParameter.DatasourceIds);
                    return new ApiResponse() { Status = true, ApiStatus = true, Message = "Record count has been fetched Successfully.", Data = recordCount };
                }
                else
                    return new ApiResponse() { Status = false, ApiStatus = true, Message = "Machine Key or Decryption key is not Valid", Data = null };
            }
            catch (Exception ex)
            {
                BaseLogHandler.LogError(ex.Message, true, ex, System.Reflection.MethodBase.GetCurrentMethod());
                return new ApiResponse() { Status = false, ApiStatus = true, Message = "An error occured while fetching the information", Data = null };
            }
        }

        public ApiResponse GetOAuthDetails(ItemRequest connectionParameter)
        {
            try
            {
                var machineKey = (MachineKeySection)ConfigurationManager.GetSection("system.web/machineKey");

                if (connectionParameter == null || (string.IsNullOrEmpty(connectionParameter.EncryptedString)))
                    return new ApiResponse() { Status = false, ApiStatus = true, Message = "Request data is incomplete", Data = null };

                var decryptedString = new TokenCryptography().Decrypt(connectionParameter.EncryptedString, EncryptionKeyLength.HashSize256);
                var decryptedObject = JsonConvert.DeserializeObject<LinkedAccoutRequestDetails>(decryptedString);
                var connectionString = string.Empty;

                var intermediateDataBaseType = ConfigurationManager.AppSettings["IntermediateDatabaseType"];

                if (intermediateDataBaseType.ToLower().Equals("postgresql"))
                {
                    connectionString = GetConnectionStringOfPortablePostgreSQLDatabase(null);
                }
                else
                {
                    connectionString = decryptedObject.ConnectionString;
                }

                if (string.IsNullOrEmpty(connectionString))
                    return new ApiResponse() { Status = false, ApiStatus = true, Message = "Connection string is empty", Data = null };

                if (string.IsNullOrEmpty(decryptedObject.UserId))
                    return new ApiResponse() { Status = false, ApiStatus = true, Message = "User Id is empty", Data = null };

                if (machineKey.ValidationKey == decryptedObject.ValidationKey && machineKey.DecryptionKey == decryptedObject.DecryptionKey)
                {
                    var userCredentials = (new IntermediateDbDataMover(GetConnectionStringBuilderForIntermediateDb(connectionString, intermediateDataBaseType), null)
                                           .GetOAuthDetails(decryptedObject.UserId) as ApiResponse)?.Data;
                    if (userCredentials == null || userCredentials.ToString() == string.Empty)
                        return new ApiResponse() { Status = true, ApiStatus = true, Message = "No Accounts found", Data = null };

                    var userDetailsList = JsonConvert.DeserializeObject<List<OAuthUserCredential>>(userCredentials.ToString());
                    var accountsModelData = new List<LinkedAccountResponse>();
                    if (userDetailsList != null)
                    {
                        foreach (var credentials in userDetailsList)
                        {
                            List<dynamic> serviceList = new List<dynamic>();

                            credentials.Services.ForEach((item) => { serviceList.Add(new { path = $"{credentials.Provider.ToString().ToLowerInvariant()}/{item.ToLowerInvariant()}.png", text = CultureInfo.InvariantCulture.TextInfo.ToTitleCase(item), service = item }); });

                            accountsModelData.Add(new LinkedAccountResponse()
                            {
                                Id = credentials.Id,
                                Provider = credentials.Provider.ToString(),
                                Name = credentials.FullName,
                                Services = credentials.Services,
                                CreatedOn = credentials.CreatedOn,
                                AuthorizedOn = credentials.AuthorizedOn,
                                Email = credentials.Email,
                                ServiceList = serviceList,
                                BaseUrl = credentials.BaseUrl
                            });
                        }

                    }
                    return new ApiResponse() { Status = true, ApiStatus = true, Message = "Data returned Successfully", Data = accountsModelData };
                }
                else
                    return new ApiResponse() { Status = false, ApiStatus = true, Message = "Machine Key or Decryption key is not Valid", Data = null };
            }
            catch (Exception ex)
            {
                BaseLogHandler.LogError(ex.Message, true, ex, System.Reflection.MethodBase.GetCurrentMethod());
                return new ApiResponse() { Status = false, ApiStatus = true, Message = ex.Message, Data = null };
            }
        }

        public ApiResponse DropTableFromIntermediateDB(ItemRequest connectionParameter)
        {
            try
            {
                var machineKey = (MachineKeySection)ConfigurationManager.GetSection("system.web/machineKey");
                if (connectionParameter == null || (string.IsNullOrEmpty(connectionParameter.EncryptedString)))
                    return new ApiResponse() { Status = false, ApiStatus = true, Message = "Request data is incomplete", Data = null };

                if (connectionParameter.DataSourceId == Guid.Empty)
                    return new ApiResponse() { Status = false, ApiStatus = true, Message = "Invalid Datasource Id", Data = null };

                var decryptedString = new TokenCryptography().Decrypt(connectionParameter.EncryptedString, EncryptionKeyLength.HashSize256);
                var decryptedObject = JsonConvert.DeserializeObject<Dictionary<string, string>>(decryptedString);

                var decryptedValidationKey = decryptedObject.ContainsKey("validationKey") ? decryptedObject["validationKey"] : "";
                var decryptedDecryptionKey = decryptedObject.ContainsKey("decryptionKey") ? decryptedObject["decryptionKey"] : "";
                var dbConnectionString = string.Empty;
                var intermediateDataBaseType = ConfigurationManager.AppSettings["IntermediateDatabaseType"];

                if (intermediateDataBaseType.ToLower().Equals("postgresql"))
                {
                    dbConnectionString = GetConnectionStringOfPortablePostgreSQLDatabase(null);
                }
                else
                {
                    dbConnectionString = decryptedObject.ContainsKey("connectionString") ? decryptedObject["connectionString"] : "";
                }

                if (string.IsNullOrEmpty(dbConnectionString))
                    return new ApiResponse() { Status = false, ApiStatus = true, Message = "Connection string is empty", Data = null };


                if (machineKey.ValidationKey == decryptedValidationKey && machineKey.DecryptionKey == decryptedDecryptionKey)
                {
                    var dataMover = new IntermediateDbDataMover(GetConnectionStringBuilderForIntermediateDb(dbConnectionString,intermediateDataBaseType), null);
                    var dataSourceInfo = dataMover.GetDataSourceInfo(connectionParameter.DataSourceId.ToString());

                    if (dataSourceInfo == null || dataSourceInfo.Count == 0)
                    {
                        return new ApiResponse() { Status = false, ApiStatus = true, Message = "Data source not found" };
                    }
                    dataMover.DropTable(dataSourceInfo.First().SchemaName, dataSourceInfo.Select(i => i.TableName).ToList());
                    return new ApiResponse() { Status = true, ApiStatus = true, Message = "Data souce dropped successfully" };
                }
                else
                    return new ApiResponse() { Status = false, ApiStatus = true, Message = "Machine Key or Decryption key is not Valid", Data = null };
            }
            catch (Exception ex)
            {
                BaseLogHandler.LogError(ex.Message, true, ex, System.Reflection.MethodBase.GetCurrentMethod());
                return new ApiResponse() { Status = false, ApiStatus = true, Message = "An error occured while processing the operation. Reason:" + ex.Message, Data = null };
            }
        }

        public static string GetEncodedCode()
        {
            return HttpContext.Current.Request.Headers["keyCode"];
        }

        public static bool IsReportCompatible(object reportDOM)
        {
            return DashboardUtil.IsReportCompatible(reportDOM);
        }

        public static bool IsReportCompatible(string serverUrl, string reportPath)
        {
            try
            {
                return DashboardUtil.IsReportCompatible(null);
            }
            catch
            {
                
            }
            return false;
        }

        public int WriteScriptErrors(string jsonData, string clientId)
        {
            try
            {
                FilePathHelper.WriteTextFile(jsonData, this.GetAzureBlobSettings(_token), clientId, Path.ChangeExtension("runtimescripterrors", "json"), UserData?.UserId, null, false, true);
            }
            catch (Exception ex)
            {
                BaseLogHandler.LogError(ex.ToString(), true, ex, System.Reflection.MethodBase.GetCurrentMethod());
                return 0;
            }
            return 1;
        }

        public string GetAuthTokenFromHeader()
        {
            if (HttpContext.Current != null)
            {
                return HttpContext.Current.Request.Headers["Authorization"];
            }
            return null;
        }

        public static bool IsDataBase(string fileName)
        {

            switch (fileName.Substring(fileName.LastIndexOf(".") + 1).ToLower())
            {
                case "mdb":
                case "accdb":
                case "xls":
                case "xlsx":
                case "xlsm":
                case "xlsb":
                case "xml":
                case "sdf":
                    return true;
                default:
                    return false;
            }
        }

        public string GetSerializedDashboardPath(string id, string widgetData, string masterFilterInfo)
        {
            try
            {
                this.LoadDashboard(id, false);
                var isGoogleAccountWidgetExists = this.DashboardObject.Connections.Any(i => i.PluginUID.ToString() == "60da598b-b8f2-4d30-8615-b6f9b11a7d29");
                string userId = null, accountsJson = null;
                if (isGoogleAccountWidgetExists)
                {
                    userId = this.UserData.UserId;
                    accountsJson = this.GetConnectionString();
                }
                var azureBlobResponse = this.GetAzureBlobSettings(_token);
                var dashborardJson = FilePathHelper.ReadTextFile(Path.ChangeExtension("dashboard", "json"),
                    id, this.UserData?.UserId, azureBlobResponse, false);
                var dashboardWidgetsData = !string.IsNullOrWhiteSpace(widgetData) ? widgetData : FilePathHelper.ReadTextFile(Path.ChangeExtension("widgetdata", "json"), id, this.UserData?.UserId, azureBlobResponse, false);
                var viewerMasterFilterInfo = !string.IsNullOrWhiteSpace(masterFilterInfo) ? masterFilterInfo : FilePathHelper.ReadTextFile(Path.ChangeExtension("filterdata", "json"), id, this.UserData?.UserId, azureBlobResponse, false);
                var streamCollection = new DashboardFileSerializer(CoreConfiguration.Instance.CoreRepository.LoadDashboardFromString(dashborardJson), dashboardWidgetsData, viewerMasterFilterInfo, userId, accountsJson).GetDashboardStreamCollection();
                return Path.GetFullPath(this.WriteStreamCollectionToFile(streamCollection, azureBlobResponse, id, "Preview", id, true));
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public Stream GetPreviewDashboardAsStream(string id)
        {
            return FilePathHelper.ReadFileAsStream(this.GetAzureBlobSettings(_token), id, this.UserData?.UserId, $"{id}.SYDX");
        }

        public AzureBlobResponse response()
        {
            return this.GetAzureBlobSettings(_token);
        }

        public ApiResponse SaveDashboardToServer(string Id, string name, string description, string categoryId, string widgetData, string masterFilterInfo, string clientId, bool isPublic, bool isUnlisted, bool isSampleData = false, string sourceDsMetadata = null)
        {
            var blobResponse = this.GetAzureBlobSettings(_token);

            var dashboardFile = this.GetDashboardFileAsBytes(clientId, widgetData, masterFilterInfo, name, description);

            dashboardFile.ResetMoveCounter();

            var content = this.GetSydxFile(dashboardFile, blobResponse, clientId);

            var response = this.SaveDashboardToServer(Id, name, description, categoryId, isSampleData, sourceDsMetadata, content.ToArray(), isPublic, isUnlisted);

            return response;
        }

        private ApiResponse SaveDashboardToServer(string Id, string name, string description, string categoryId, bool isSampleData, string sourceDsMetadata, byte[] fileContent, bool isPublic = false, bool isUnlisted = false)
        {
            var dataHandler = new ServerRequestHandler(_token);
            var response = new ApiResponse() { ApiStatus = true };
            try
            {
                if (!String.IsNullOrEmpty(Id))
                {
                    response = dataHandler.UpdateDashboard(Id, name, description, categoryId, isPublic, isUnlisted, fileContent, isSampleData, sourceDsMetadata);
                }
                else
                {
                    response = dataHandler.SaveDashboard(Id, name, description, categoryId, isPublic, isUnlisted, fileContent, isSampleData, sourceDsMetadata);
                }
            }
            catch (Exception ex)
            {
                BaseLogHandler.LogError(ex.ToString(), true, ex, System.Reflection.MethodBase.GetCurrentMethod());
                throw;
            }

            if (response.Status)
            {
                if (!isSampleData)
                {
                    var result = this.LinkDashboardWithSharedDS(response.PublishedItemId);
                    if (!result.Status)
                    {
                        this.DeleteItem(response.PublishedItemId, null);
                        return new ApiResponse() { Status = false, Message = "Save failed.An error occured while configuring the data source to the dashboard." };
                    }
                    if (!result.ApiStatus)
                    {
                        BaseLogHandler.LogError(result.Message, true, null, System.Reflection.MethodBase.GetCurrentMethod());
                    }
                }
                return new ApiResponse() { Status = response.Status, Message = "Dashboard has been Published Successfully.", ItemId = response.PublishedItemId, Version = response.Version };
            }
            return new ApiResponse() { Status = response.Status, Message = response.StatusMessage };
        }

        public ApiResponse LinkDashboardWithSharedDS(string dashboardId)
        {
            var result = new ApiResponse();
            try
            {

                var dataSourceGroup = new DashboardDataSourceUpdate() { DashboardId = dashboardId };
                if (this.DashboardObject.DataSources.Count == 0)
                {
                    return new ApiResponse() { ApiStatus = false, Status = true, Message = "Dashboard doesn't have any datasources." };
                }

                foreach (DataSource item in this.DashboardObject.DataSources)
                {
                    if (!String.IsNullOrEmpty(item.PublishId))
                    {
                        dataSourceGroup.DataSourceDetails.Add(new DataSourceMappingInfo() { DataSourceId = item.PublishId, Name = item.Name });
                    }
                }
                if (dataSourceGroup.DataSourceDetails.Count == 0)
                {
                    return new ApiResponse() { ApiStatus = false, Status = true, Message = "Datasources does not have publish id's. It may be an older dashboard from desktop designer.Dashboard ID=" + dashboardId };
                }
                var shareLinkResult = new ServerRequestHandler(_token).UpdateSharedDatasource(dataSourceGroup);

                if (shareLinkResult != null)
                {
                    result.Data = shareLinkResult;
                    result.Status = result.ApiStatus = true;
                }
            }
            catch (DashboardServerException dex)
            {
                result.Message = JsonConvert.DeserializeObject<ErrorMessage>(dex.Message).Message;
            }
            catch (Exception ex)
            {
                BaseLogHandler.LogError(ex.ToString(), true, ex, System.Reflection.MethodBase.GetCurrentMethod());
                result.Message = ex.Message;
            }
            return result;
        }

        private bool DeleteItem(string dsId, string scheduleId)
        {
            try
            {
                var datahandler = new ServerRequestHandler(_token);
                if (!String.IsNullOrEmpty(dsId))
                {
                    datahandler.DeleteDatasourceItem(dsId);
                }
                if (!String.IsNullOrEmpty(scheduleId))
                {
                    datahandler.DeleteItem(scheduleId);
                }
            }
            catch (Exception ex)
            {
                BaseLogHandler.LogError(ex.ToString(), true, ex, System.Reflection.MethodBase.GetCurrentMethod());
                return false;
            }
            return true;
        }

        public ApiResponse GetCategories(string clientId, string categoryName)
        {
            var result = new ApiResponse();
            try
            {
                var dataHandler = new ServerRequestHandler(_token);
                var categories = dataHandler.GetCategories(categoryName);
                result.Status = result.ApiStatus = true;

                if (categories != null && categories.Count > 0)
                {
                    var categoryList = new List<CategoryItem>();
                    categories.ForEach(item =>
                    {
                        categoryList.Add(new CategoryItem()
                        {
                            Type = (Int32)(item.ItemType) == (int)ItemType.Folder ? CategoryItemType.Folder : CategoryItemType.File,
                            Files = new List<CategoryItem>(),
                            Id = item.Id.ToString(),
                            Name = item.Name
                        });
                    });
                    result.Data = JsonConvert.SerializeObject(categoryList);
                }
            }
            catch (WebException webEx)
            {
                string errorResponse = webEx.Response != null ? new StreamReader(webEx.Response.GetResponseStream()).ReadToEnd() : webEx.Message;
                BaseLogHandler.LogError(errorResponse, true, webEx, System.Reflection.MethodBase.GetCurrentMethod());
                result.Message = errorResponse;
            }
            catch (DashboardServerException dex)
            {
                ErrorMessage error = JsonConvert.DeserializeObject<ErrorMessage>(dex.Message);
                return new ApiResponse() { Status = true, ApiStatus = false, StatusCode = error.StatusCode, Message = error.Message };
            }
            catch (Exception ex)
            {
                BaseLogHandler.LogError(ex.ToString(), true, ex, System.Reflection.MethodBase.GetCurrentMethod());
                result.Message = ex.Message;
            }
            return result;
        }

        public ApiResponse CreateCategory(string clientId, string categoryName, string categoryDesc)
        {
            var result = new ApiResponse();
            try
            {
                var dataHandler = new ServerRequestHandler(_token);
                result = dataHandler.CreateCategory(categoryName, categoryDesc);
            }
            catch (DashboardServerException dex)
            {
                ErrorMessage error = JsonConvert.DeserializeObject<ErrorMessage>(dex.Message);
                return new ApiResponse() { Status = true, ApiStatus = false, StatusCode = error.StatusCode, Message = error.Message };
            }
            catch (Exception ex)
            {
                BaseLogHandler.LogError(ex.ToString(), true, ex, System.Reflection.MethodBase.GetCurrentMethod());
                result.Message = ex.Message;
            }
            return result;
        }
#endif
    }
}

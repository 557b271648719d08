using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model;
using System;
using System.Linq;

namespace Syncfusion.Dashboard.Service.Base.Implementation.ApiController
{
    /// <summary>
    /// SharePointData object to maintain the driveid, path and file name
    /// </summary>
    public class SharePointData
    {
        public string driveId { get; set; }
        public string path { get; set; }
        public string fileName { get; set; }
    }
    /// <summary>
    /// MicrosoftSharePoint class to get the urls for the need rest APIs
    /// </summary>
    public class MicrosoftSharePoint : IFileDrivesURL
    {
        /// <summary>
        /// getAllFiles to get all files from root path
        /// getAllFilesInSelectedDrive to get files in selected drive
        /// getAllFilesInSelectedFolder to get the files in selected folder
        /// downloadurl to get the downloadURL for the selected file
        /// </summary>
        #region private members
        private const string getAllFiles = @"https://graph.microsoft.com/v1.0/sites/{0}/drives";
        private const string getAllFilesInSelectedDrive = @"https://graph.microsoft.com/v1.0/sites/{0}/drives/{1}/root/children";
        private const string getAllFilesInSelectedFolder = @"https://graph.microsoft.com/v1.0/sites/{0}{1}/{2}:/children";
        private const string downloadurl = @"https://graph.microsoft.com/v1.0/sites/{0}{1}/{2}:/content";
        #endregion

        /// <summary>
        /// DownloadFileURL used to download the selected file and return downloadableUrl
        /// </summary>
        /// <param name="request">driveFileRequest</param>
        /// <returns>string</returns>
        #region public methods
        public string DownloadFileURL(DriveFileRequest request)
        {
            // FileId must be the JSON form of SharePointData written by ProcessData; a plain id
            // fails to deserialize.
            SharePointData data = JsonConvert.DeserializeObject<SharePointData>(request.FileId);
            return string.Format(downloadurl, request.SiteId, data.path, data.fileName);
        }
        /// <summary>
        /// GetFilesURL to get downloadURL to get the URL for the selected folder
        /// </summary>
        /// <param name="request">driveFileRequest</param>
        /// <returns>string</returns>
        public string GetFilesURL(DriveFileRequest request)
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(request.PageToken) && IsGraphLink(request.PageToken))//get files based on page and folder id's
            {
                result = request.PageToken;
            }
            else if (request.FolderId == null)
            {
                // With no folder the site's drives are listed, and each drive is treated as a
                // folder in ProcessData.
                result = string.Format(getAllFiles, request.SiteId);
            }
            else
            {
                SharePointData filesinfo = JsonConvert.DeserializeObject<SharePointData>(request.FolderId);
                // A drive carries only driveId, so a null path lists the drive root; otherwise
                // path and name form a path-based address.
                result = filesinfo.path == null ? string.Format(getAllFilesInSelectedDrive, request.SiteId, filesinfo.driveId) : string.Format(getAllFilesInSelectedFolder, request.SiteId, filesinfo.path, filesinfo.fileName);
            }
            return result;
        }
        /// <summary>
        /// ProcessData used to avoid unwanted files and add the iconUrl for the needed files
        /// </summary>
        /// <param name="jsonData">data string to be processed</param>
        /// <returns>string</returns>
        public string ProcessData(string jsonData)
        {
            JObject data = JObject.Parse(jsonData);
            JArray temp = data["value"] as JArray;
            int count = temp.Count;
            for (int i = count - 1; i >= 0; i--)
            {
                SharePointData innerId = new SharePointData();
                JToken assetInfo = temp[i];
                innerId.fileName = assetInfo["name"].ToString();
                // Drives have no parentReference, so their own id is kept; items keep their parent
                // path instead.
                if (assetInfo["parentReference"] == null) // add driveid and file path
                {
                    innerId.driveId = assetInfo["id"].ToString();
                }
                else
                {
                    innerId.path = assetInfo["parentReference"]["path"].ToString();
                }
                // Drives, marked by driveType, get the folder icon so they can be opened like
                // folders.
                if (assetInfo["folder"] != null || assetInfo["driveType"] != null) // check wether its a folder and set the icon based on type
                {
                    assetInfo["fileExtension"] = null;
                    assetInfo["iconLink"] = "e-designer-tile-microsoftdrive-folder";
                }
                if (assetInfo["file"] != null) // to remove unwanted file and set the icon for the needed files
                {
                    string[] spiltedFile = assetInfo["name"].ToString().Split('.');
                    string extension = spiltedFile[spiltedFile.Length - 1];
                    if (spiltedFile.Length < 2 || (extension != "json" && extension != "csv"))
                    {
                        assetInfo.Remove();
                        // Skips the rewrite of id and the later check, which would touch an entry
                        // that has already been removed.
                        continue;
                    }
                    else
                    {
                        assetInfo["fileExtension"] = extension;
                        assetInfo["iconLink"] = extension == "csv" ? "e-designer-tile-microsoftdrive-csv" : "e-designer-tile-microsoftdrive-json";
                    }
                }
                // The id is replaced by serialized SharePointData, which GetFilesURL and
                // DownloadFileURL read back from FolderId and FileId.
                assetInfo["id"] = JsonConvert.SerializeObject(innerId); // serilize the object and store as string to be used for next request
                // Entries that are not a file, folder or drive are dropped after their id has been
                // rewritten.
                if (assetInfo["file"] == null && assetInfo["folder"] == null && assetInfo["driveType"] == null)
                {
                    assetInfo.Remove();
                }
            }
            data["files"] = temp;
            if (data["@odata.nextLink"] != null) //assign nextPageToken if the @odata.nextLink has values
                data["nextPageToken"] = data["@odata.nextLink"].ToString();
            return data.ToString();
        }

        /// <summary>
        /// Same check as for OneDrive: only absolute HTTPS links on the Graph host with the default
        /// port and no user info are followed.
        /// </summary>
        private static bool IsGraphLink(string link)
        {
            Uri uri;
            return Uri.TryCreate(link, UriKind.Absolute, out uri)
                && uri.Scheme == Uri.UriSchemeHttps
                && uri.IsDefaultPort
                && string.IsNullOrEmpty(uri.UserInfo)
                && string.Equals(uri.Host, new Uri(getAllFiles).Host, StringComparison.OrdinalIgnoreCase);
        }
    }
}
#endregion

using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model;
using System.Linq;

namespace Syncfusion.Dashboard.Service.Base.Implementation.ApiController
{
    /// <summary>
    /// GoogleFileDrive cloass to get the urls for the need rest APIs
    /// </summary>
    public class GoogleFileDrive : IFileDrivesURL
    {
        /// <summary>
        /// getAllFiles to get all files from root path, files in given folder.
        /// down load url to get url for download the files
        /// </summary>
        #region private Strings
        private const string getFilesInSelectedFolderWithPageToken = @"https://www.googleapis.com/drive/v3/files?fields=files,nextPageToken&orderBy=folder&pageToken={0}&q='{1}'+ in + parents and (mimeType contains 'folder' or fileExtension = 'csv' or fileExtension = 'json') and trashed=false &spaces=drive";
        /// <summary>
        /// The root listing includes both the root and the app data folder, and only folders, CSV
        /// and JSON files that are not trashed.
        /// </summary>
        private const string getAllFilesWithPageToken = @"https://www.googleapis.com/drive/v3/files?fields=files,nextPageToken&orderBy=folder&pageToken={0}&q=(mimeType contains 'folder' or fileExtension = 'csv' or fileExtension= 'json') and ('root' in parents or 'appDataFolder' in parents) and trashed=false";
        private const string getAllFiles = @"https://www.googleapis.com/drive/v3/files?fields=files,nextPageToken&orderBy=folder&q=(mimeType contains 'folder' or fileExtension = 'csv' or fileExtension= 'json') and ('root' in parents or 'appDataFolder' in parents) and trashed=false";
        /// <summary>
        /// The folder id is placed inside single quotes in the query, so a quote in the id would
        /// break the query text.
        /// </summary>
        private const string getFilesInSelectedFolder = @"https://www.googleapis.com/drive/v3/files?fields=files,nextPageToken&orderBy=folder&q='{0}'+ in + parents and (mimeType contains 'folder' or fileExtension = 'csv' or fileExtension = 'json') and trashed=false &spaces=drive";
        private const string downloadurl = @"https://www.googleapis.com/drive/v3/files/{0}?alt=media";
        #endregion
        /// <summary>
        /// DownloadFileURL used to download the selected file and return downloadableUrl
        /// </summary>
        /// <param name="request">driveFileRequest</param>
        /// <returns>string</returns>
        #region public methods
        public string DownloadFileURL(DriveFileRequest request)
        {
            return string.Format(downloadurl, request.FileId);
        }
        /// <summary>
        /// GetFilesURL to get urls based on rootpath or selected folders
        /// </summary>
        /// <param name="request">driveFileRequest</param>
        /// <returns>string</returns>
        public string GetFilesURL(DriveFileRequest request)
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(request.PageToken))
            {
                string token = request.PageToken;
                // Argument order differs from Box: the token fills {0} and the folder id {1} here.
                result = request.FolderId == null ? string.Format(getAllFilesWithPageToken, token) : string.Format(getFilesInSelectedFolderWithPageToken, token, request.FolderId);
            }
            else
            {
                result = request.FolderId == null ? getAllFiles : string.Format(getFilesInSelectedFolder, request.FolderId);
            }
            return result;
        }
        /// <summary>
        /// ProcessData use to process recieved data from the cloud and update require data
        /// </summary>
        /// <param name="jsonData">data string to be processed</param>
        /// <returns>string</returns>
        public string ProcessData(string jsonData)
        {
            // Filtering by type is left to the query in the URL, so this only adjusts icons.
            Newtonsoft.Json.Linq.JObject data = Newtonsoft.Json.Linq.JObject.Parse(jsonData);
            Newtonsoft.Json.Linq.JToken temp = data["files"];
            foreach (Newtonsoft.Json.Linq.JToken assetInfo in temp)
            {
                // Swaps the 16 pixel icon path for the 32 pixel one; an entry without iconLink
                // throws here.
                assetInfo["iconLink"] = assetInfo["iconLink"].ToString().Replace("/16/", "/32/");
            }
            data["files"] = temp;
            return data.ToString();
        }
        #endregion
    }
}

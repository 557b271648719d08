using Newtonsoft.Json.Linq;
using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model;
using System;
using System.Linq;

namespace Syncfusion.Dashboard.Service.Base.Implementation.ApiController
{
    /// <summary>
    /// BoxFileDrive class to get the urls for the need rest APIs
    /// </summary>
    public class BoxFileDrive : IFileDrivesURL
    {
        /// <summary>
        /// getAllFiles to get all files from root path
        /// getFilesInSelectedFolderWithPageToken to get files in selected folders with pageToken
        /// getAllFilesWithPageToken to get all files with pageToken
        /// getFilesInSelectedFolder to get files in selected folders
        /// downloadurl to get the downloadURL for the selected file
        /// </summary>
        #region private Strings
        private const string getAllFiles = @"https://api.box.com/2.0/folders/0?offset=0&limit=1000";
        /// <summary>
        /// {0} is the folder id and {1} the offset; the page token carries its own
        /// "&amp;limit=1000" suffix from ProcessData.
        /// </summary>
        private const string getFilesInSelectedFolderWithPageToken = @"https://api.box.com/2.0/folders/{0}?offset={1}";
        /// <summary>
        /// Folder 0 is the root, so a paged request with no folder pages through the root.
        /// </summary>
        private const string getAllFilesWithPageToken = @"https://api.box.com/2.0/folders/0?offset={0}";
        private const string getFilesInSelectedFolder = @"https://api.box.com/2.0/folders/{0}?offset=0&limit=1000";
        private const string downloadurl = @"https://api.box.com/2.0/files/{0}/content";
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
        /// GetFilesURL to get downloadURL to get the URL for the selected folder
        /// </summary>
        /// <param name="request">driveFileRequest</param>
        /// <returns>string</returns>
        public string GetFilesURL(DriveFileRequest request)
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(request.PageToken)) //get files based on page and folder id's
            {
                string token = request.PageToken;
                // A null FolderId means the root; an empty but non-null FolderId still goes to the
                // folder template and leaves an empty id.
                result = request.FolderId == null ? string.Format(getAllFilesWithPageToken, token) : string.Format(getFilesInSelectedFolderWithPageToken, request.FolderId, token);
            }
            else
            {
                result = request.FolderId == null ? getAllFiles : string.Format(getFilesInSelectedFolder, request.FolderId);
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
            JToken temp = data.SelectToken("item_collection.entries");
            int count = temp.Count();
            // Walks backwards so that removing an entry does not shift the indexes still to be
            // visited.
            for (int i = count - 1; i >= 0; i--)
            {
                JToken assetInfo = temp[i];
                if (assetInfo["type"] != null)  // check the type of the file and add needed informations
                {
                    if (assetInfo["type"].ToString().ToLower() == "folder")
                    {
                        assetInfo["fileExtension"] = null;
                        assetInfo["iconLink"] = "e-designer-tile-box-folder";
                    }
                    else if (assetInfo["type"].ToString().ToLower() == "file")
                    {
                        // The extension is the text after the last dot, compared case-sensitively,
                        // so "DATA.CSV" is removed.
                        string[] fileSplit = assetInfo["name"].ToString().Split('.');
                        string extension = fileSplit[fileSplit.Length - 1];
                        // A name with no dot splits into one part, which would otherwise be taken
                        // as its own extension; such files are dropped.
                        if (fileSplit.Length < 2 || (extension != "json" && extension != "csv")) // remove the unwanted file
                        {
                            assetInfo.Remove();
                        }
                        else
                        {
                            assetInfo["fileExtension"] = extension;
                            assetInfo["iconLink"] = extension == "csv" ? "e-designer-tile-box-csv" : "e-designer-tile-box-json";
                        }
                    }
                }
                else
                {
                    // Entries with no type are dropped, as are files that fail the check; folders
                    // are always kept.
                    assetInfo.Remove();
                }
            }
            data["files"] = temp;
            data["nextPageToken"] = "";
            // The next offset is offset plus limit; for example offset 0 and limit 1000 with a
            // total of 2500 gives 1000.
            long limit = ((JToken)data.SelectToken("item_collection.offset")).Value<long>() + ((JToken)data.SelectToken("item_collection.limit")).Value<long>();
            if (((JToken)data.SelectToken("item_collection.total_count")).Value<long>() > limit) // calculate and assign nextPageToken
                data["nextPageToken"] = limit + "&limit=1000";
            return data.ToString();
        }
        #endregion
    }
}

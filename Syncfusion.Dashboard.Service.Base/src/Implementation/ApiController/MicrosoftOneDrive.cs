using Newtonsoft.Json.Linq;
using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Syncfusion.Dashboard.Service.Base.Implementation.ApiController
{
    /// <summary>
    /// MicrosoftOneDrive class to get the urls for the need rest APIs
    /// </summary>
    public class MicrosoftOneDrive : IFileDrivesURL
    {
        /// <summary>
        /// getAllFiles to get all files from root path
        /// getFilesInSelectedFolder to get files in selected folders
        /// downloadurl to get the downloadURL for the selected file
        /// </summary>
        #region private members
        private const string getAllFiles = @"https://graph.microsoft.com/v1.0/me/drive/root/children";
        private const string getFilesInSelectedFolder = @"https://graph.microsoft.com/v1.0/me/drive/items/{0}/children";
        private const string downloadurl = @"https://graph.microsoft.com/v1.0/me/drive/items/{0}/content";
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
            // A page token is used as the whole request URL only when it is an absolute HTTPS link
            // on the Graph host with the default port and no user info; anything else falls back
            // to the folder listing.
            if (!string.IsNullOrEmpty(request.PageToken) && IsGraphLink(request.PageToken))  //get files based on page and folder id's
            {
                result = request.PageToken;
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
            JArray temp = data["value"] as JArray;
            int count = temp.Count;
            // Walks backwards so that removing an entry does not shift the indexes still to be
            // visited.
            for (int i = count - 1; i >= 0; i--)
            {
                JToken assetInfo = temp[i];
                if (assetInfo["folder"] != null) // check wether its a folder add new icon
                {
                    assetInfo["fileExtension"] = null;
                    assetInfo["iconLink"] = "e-designer-tile-microsoftdrive-folder";
                }
                if (assetInfo["file"] != null)
                {
                    string[] spiltedFile = assetInfo["name"].ToString().Split('.');
                    string extension = spiltedFile[spiltedFile.Length - 1];
                    // Only a final ".json" or ".csv" is kept, matched case-sensitively; a name
                    // with no dot is removed.
                    if (spiltedFile.Length < 2 || (extension != "json" && extension != "csv")) // to remove the unwanted files and add new icon for the needed files
                    {
                        assetInfo.Remove();
                        // Skips the later check, which would touch an entry that has already been
                        // removed.
                        continue;
                    }
                    else
                    {
                        assetInfo["fileExtension"] = extension;
                        assetInfo["iconLink"] = extension == "csv" ? "e-designer-tile-microsoftdrive-csv" : "e-designer-tile-microsoftdrive-json";
                    }
                }

                // Entries that are neither file nor folder are dropped.
                if (assetInfo["file"] == null && assetInfo["folder"] == null)
                {
                    assetInfo.Remove();
                }
            }
            data["files"] = temp;
            if (data["@odata.nextLink"] != null) //assign nextPageToken if the @odata.nextLink has values
                data["nextPageToken"] = data["@odata.nextLink"].ToString();
            return data.ToString();
        }
        #endregion

        /// <summary>
        /// The host is taken from getAllFiles, so the accepted host follows that constant.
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

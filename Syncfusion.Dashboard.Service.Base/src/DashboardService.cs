using System.IO;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Dashboard.Web.Serialization;
using Syncfusion.Dashboard.Web.Data.Handler;
using System.Threading.Tasks;
using System.Web;
using Syncfusion.Server.Base.Encryption;
using Newtonsoft.Json;

namespace Syncfusion.Dashboard.Service.Base
{
    /// <summary>
    /// Callback that resolves the stored OAuth credential for a provider and user; every token and
    /// time argument after connectionString is optional and defaults to null.
    /// </summary>
    public delegate Web.OAuth.Model.OAuthUserCredential GetOAuthUserData(string provider, string userId, string service, string serviceId, string connectionString, string jalritiaAccessToken = null, string jalritiaRefreshToken = null, string modifiedAccessToken = null, string modifiedRefreshToken = null, string modifiedTime = null);
    /// <summary>
    /// Enables dashboard designer to communicate with server
    /// </summary>
    public interface IDashboardDesignerController
    {
        /// <summary>
        /// Entry point for all designer action get converted to object
        /// and process it in the server
        /// </summary>
        /// <param name="jsonResult">List of object from client side</param>
        /// <returns>method returns object serialized to object</returns>
        Task<object> PostDesignerAction(Dictionary<string, object> jsonResult);

        /// <summary>
        /// This method is used to process the UploadReport action command
        /// </summary>
        void UploadReportAction();

        /// <summary>
        /// Get image and send back its path to client
        /// </summary>
        /// <param name="key">Image key</param>
        /// <param name="image">Image</param>
        object GetImage(string key, string image);

        /// <summary>
        /// Upload the file in the server specified location
        /// </summary>
        /// <param name="httpPostedFile">File</param>
        /// <returns>Returns whether file upload is success or not</returns>
        bool UploadFile(HttpPostedFile httpPostedFile);

        /// <summary>
        /// Gets the file in the server
        /// </summary>
        /// <param name="filename">File name</param>
        /// <param name="isOverride">Is overridable</param>
        /// <returns>Gets file from server specified by it's name </returns>
        FileModel GetFile(string filename, bool isOverride);

        /// <summary>
        /// Gets the file list in the specified folder
        /// </summary>
        /// <param name="fileType">file type</param>
        /// <returns>Gets the list of files in the server</returns>
        List<FileModel> GetFiles(FileType fileType);

        /// <summary>
        /// Gets the file path
        /// </summary>
        /// <param name="key">Image Key</param>
        /// <returns>Gets the path of the file</returns>
        string GetFilePath(string key);

    }   
}

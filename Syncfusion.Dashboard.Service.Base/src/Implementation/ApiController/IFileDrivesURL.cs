/*
 * Declares how to build URLs that list and download files for a DriveFileRequest, and how to turn
 * raw JSON data into a string result.
 */
using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model;
using System.Web;
using Newtonsoft.Json.Linq;
using System.Web.Script.Serialization;

namespace Syncfusion.Dashboard.Service.Base.Implementation.ApiController
{
    public interface IFileDrivesURL
    {
        string GetFilesURL(DriveFileRequest request);
        string DownloadFileURL(DriveFileRequest request);
        string ProcessData(string jsonData);
    }
}

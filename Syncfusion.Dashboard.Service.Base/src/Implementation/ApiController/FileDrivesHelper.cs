/*
 * Picks a cloud storage handler from a service name and passes each call through to it. The
 * constructor chooses the handler once, then DownloadFile, GetFiles and ProcessData forward to it.
 * ProcessData is meant for the response of the URL that GetFiles built.
 */
using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model;
using System;

namespace Syncfusion.Dashboard.Service.Base.Implementation.ApiController
{
    /// <summary>
    /// FileDrivesHelper class to initialize the objects based on service name
    /// </summary>
    public class FileDrivesHelper
    {
        /// <summary>
        /// FileDrivesHelper
        /// </summary>
        /// <param name="serviceName">string</param>
        #region private objects
        private readonly string service;
        /// <summary>
        /// Chosen once in the constructor and shared by all three public methods; it is null when
        /// the name matched no case.
        /// </summary>
        private readonly IFileDrivesURL handler;
        #endregion
        #region Constructor
        public FileDrivesHelper(string serviceName)
        {
            service = serviceName;
            // Must follow the assignment of service, because GetIFileDrivesHandler reads that
            // field.
            handler = GetIFileDrivesHandler();
        }
        #endregion
        /// <summary>
        /// DownloadFile
        /// </summary>
        /// <param name="request">driveFileRequest</param>
        /// <returns></returns>
        #region public Methods
        public string DownloadFile(DriveFileRequest request)
        {
           return handler.DownloadFileURL(request);
        }
        /// <summary>
        /// GetFiles
        /// </summary>
        /// <param name="request">driveFileRequest</param>
        /// <returns></returns>
        public string GetFiles(DriveFileRequest request)
        {
            return handler.GetFilesURL(request);
        }
        /// <summary>
        /// ProcessData
        /// </summary>
        /// <param name="jsonData"></param>
        /// <returns></returns>
        public string ProcessData(string jsonData)
        {
            return handler.ProcessData(jsonData);
        }
        #endregion
        #region private methods
        private IFileDrivesURL GetIFileDrivesHandler()
        {
            // Lowercasing makes the match case-insensitive, so "Box" and "BOX" both pick
            // BoxFileDrive. A null serviceName throws here, inside the constructor.
            switch (service.ToLower()) // Geting IFileDrives object corresponding to specified service
            {
                case "drive":
                    return new GoogleFileDrive();
                case "onedrive":
                    return new MicrosoftOneDrive();
                case "sharepoint":
                    return new MicrosoftSharePoint();
                case "box":
                    return new BoxFileDrive();
                default:
                    // With a null handler, each public method throws NullReferenceException when
                    // called.
                    return null;
            }
        }
        #endregion
    }
}

/*
 * Walks the source folder and rewrites data source definitions according to flags in
 * ResourceManager, then writes the results to the destination folder. It handles both data sources
 * stored inside .sydx archives and standalone .syds files. UpdateIMDBConnection picks each file by
 * extension and hands it to UpdateDashboard or UpdateDataSource. Both deserialize the data source
 * XML into a fresh DashboardContainer, pass it through PortDataSourceConnectionParameters and then
 * PortIMDBConnection, re-serialize it with the shared static XmlSerializer, and give the bytes to
 * WriteStreamTofile. ResourceManager.Instance must be assigned before any of these run, since they
 * read paths, flags and replacement values from it, and progress and failures are written through
 * its log methods.
 */
using Syncfusion.Compression.Zip;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Service.Base;
using Syncfusion.Dashboard.Web.Serialization;
using Syncfusion.Dashboard.Web.Serialization.Utility;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Script.Serialization;
using System.Xml.Serialization;

namespace Jalritia.Migration.Utility
{
    public class Migrator
    {
        private MigrationHelper migrationHelper;

        private int scannedFiles = 0;
        private int fileCount = 0;
        /// <summary>
        /// Accumulates the value Utility.LogError returns for each exception logged by
        /// UpdateIMDBConnection.
        /// </summary>
        private int linesWritten = 0;
        /// <summary>
        /// Incremented only in UpdateIMDBConnection's catch block; because any exception ends that
        /// run, it grows by at most one per call.
        /// </summary>
        private int erroredFiles = 0;
        private DashboardDesignerHelper designerHelper = new DashboardDesignerHelper();
        private JavaScriptSerializer _dbrdTypeSerializer = new JavaScriptSerializer(new DBRDTypeResolver()) { MaxJsonLength = int.MaxValue };

        #region Implementation

        /// <summary>
        /// Only files directly in the source folder are processed, not subfolders. Any exception
        /// ends the whole run at that point, so later files are skipped and the success message is
        /// not logged. Each finished file is logged as processed, and the failing one as
        /// "path,message"; Merge mode skips the processed files and ClearError mode takes only the
        /// failed ones.
        /// </summary>
        public void UpdateIMDBConnection()
        {
            // Declared outside the try so the catch can report the file in progress; it stays null
            // when the failure happens before the first file, for example when Directory.GetFiles
            // throws on a missing source folder.
            string currentFile = null;
            try
            {
                // The list is empty when the folder exists but holds no files, which takes the
                // else branch below.
                List<string> filesPath = Directory.GetFiles(ResourceManager.Instance.SourceFolderPath).ToList();

                if (filesPath != null && filesPath.Count > 0)
                {
                    foreach (var filePath in filesPath)
                    {
                        if (!string.IsNullOrEmpty(filePath))
                        {
                            // Paths are compared as exact strings, so entries logged under a
                            // differently spelled source folder path do not match and the file is
                            // processed again.
                            if ((Utility.Mode == Mode.Merge && Utility.ProcessedFiles.Value.Contains(filePath))
                                || (Utility.Mode == Mode.ClearError && !Utility.FailedFiles.Value.Contains(filePath)))
                                continue;
                            currentFile = filePath;
                            // The extension test ignores case; a file with any other extension
                            // matches neither branch, is not copied, and is still written to the
                            // processed log below.
                            if (Path.GetExtension(filePath).ToUpperInvariant() == ".SYDX")
                            {
                                UpdateDashboard(filePath);
                            }
                            else if (Path.GetExtension(filePath).ToUpperInvariant() == ".SYDS")
                            {
                                UpdateDataSource(filePath);
                            }
                            // Reached only when the update call returned without throwing, so a
                            // failed file is never marked processed.
                            ResourceManager.LogProcessedFile(filePath);
                        }
                    }
                    Utility.LogInfo("Migration completed successfully.", false, 0);
                }
                else
                {
                    // In this case the processed log receives a message rather than a file path.
                    ResourceManager.LogProcessedFile($"Source file is empty. Path :{ResourceManager.Instance.SourceFolderPath}");
                }
                
            }
            catch (Exception ex)
            {
                erroredFiles++;
                // Message is normally set, so the inner exception's text is used only when Message
                // is null.
                var error = (ex.Message ?? ex.InnerException?.Message);
                // In ClearError mode the file already has a failed entry, so a new one is not
                // appended.
                if (Utility.Mode != Mode.ClearError)
                    ResourceManager.LogFailedFile(currentFile + "," + error);
                ResourceManager.LogException(error);
                linesWritten += Utility.LogError(ex);
            }
        }

        /// <summary>
        /// Loads the .sydx into memory as a zip archive and, for each entry whose name starts with
        /// "datasources/" ignoring case, deserializes its XML into a new DashboardContainer,
        /// applies the enabled overrides, and replaces the entry with the re-serialized data
        /// source. The rebuilt archive is saved under the same base name in the destination folder
        /// only if at least one entry held a data source with OriginalDataSource set; otherwise
        /// nothing is written for this dashboard.
        /// </summary>
        public void UpdateDashboard(string filePath)
        {
            bool hasDataSource = false;
            DashboardDeserializer dd = new DashboardDeserializer();
            string dashboardName = Path.GetFileNameWithoutExtension(filePath);
            DashboardContainer dashboardContainer = null;
            ZipArchive archive = null;
            // The whole file is read up front, so the archive works over a MemoryStream and the
            // source file is not held open while entries are replaced.
            byte[] dashboardBytes = File.ReadAllBytes(filePath);
           
            using (MemoryStream stream = new MemoryStream(dashboardBytes))
            {
                archive = new ZipArchive();
                archive.Open(stream, true);
                foreach (var item in archive.Items)
                {
                    string itemName = item.ItemName;
                    MemoryStream targetStream = new MemoryStream();
                    if (itemName.ToLower().StartsWith("datasources/"))
                    {
                        string sourceDataXML = (new StreamReader(item.DataStream)).ReadToEnd();
                        // A new container per entry keeps each entry's data sources and
                        // connections apart; dsId identifies the data source just read and is used
                        // below to pick it back out.
                        dashboardContainer = DashboardContainer.New();

                        string dsId = dd.DeserializeDataSource(sourceDataXML, dashboardContainer, false, null);
                        // Entries whose data sources all lack an OriginalDataSource are left in
                        // the archive unchanged.
                        if (dashboardContainer.DataSources.Any(i => i.OriginalDataSource != null))
                        {
                            hasDataSource = true;
                            // URL, credential and refresh interval overrides run before the
                            // intermediate database override; each method returns the same
                            // container it receives, so the reassignment keeps the same object.
                            if (ResourceManager.Instance.ModifyDSURLStatus || ResourceManager.Instance.ModifyDSCredentialsStatus || ResourceManager.Instance.ModifyRefreshIntervalStatus)
                            {
                                dashboardContainer = PortDataSourceConnectionParameters(dashboardContainer);
                            }
                            if (ResourceManager.Instance.ModifyIntermediateDBStatus)
                            {
                                dashboardContainer = PortIMDBConnection(dashboardContainer);
                            }
                            
                            // When no data source carries dsId, nothing is wrapped and the
                            // serializer's DataSources collection is written as it stands.
                            Syncfusion.Dashboard.Core.DataSources.DataSource ds = dashboardContainer.DataSources.FirstOrDefault(i => i.Id == dsId);
                            DashboardSerializer serializer = new DashboardSerializer(dashboardContainer);

                            if (ds != null)
                            {
                                serializer.WrapDataSource(ds);
                            }

                            // Only the first wrapped data source is written, so each entry is
                            // expected to describe a single data source.
                            xmlDataSourceSerializer.Serialize(targetStream, serializer.DataSources.FirstOrDefault());
                            targetStream.Position = 0;
                            // Only rewritten entries are replaced; the others keep their bytes.
                            archive.UpdateItem(itemName, targetStream.ToArray());
                        }

                    }

                }
                if (hasDataSource)
                {
                    using (var modifiedDBRD = new MemoryStream())
                    {
                        archive.Save(modifiedDBRD, false);
                        stream.Position = 0;
                        var sydxstream = modifiedDBRD;
                        // The output name is the input base name with a lowercase .sydx extension;
                        // an existing file of that name in the destination is overwritten.
                        WriteStreamTofile(sydxstream, Path.Combine(ResourceManager.Instance.DestinationFolderPath, dashboardName + ".sydx"));
                    }
                }
            }
        }

        /// <summary>
        /// Does for a standalone .syds file what UpdateDashboard does for one archive entry. The
        /// bytes are decoded as UTF-8 XML, the enabled overrides are applied, and the result is
        /// written as a .syds with the same base name. Nothing is written when no data source in
        /// the file has OriginalDataSource set.
        /// </summary>
        public void UpdateDataSource(string filePath)
        {
            DashboardDeserializer dd = new DashboardDeserializer();
            byte[] fileBytes = File.ReadAllBytes(filePath);
            string dashboardName = Path.GetFileNameWithoutExtension(filePath);
            string sourceDataXML = System.Text.Encoding.UTF8.GetString(fileBytes);
            DashboardContainer dashboardContainer = DashboardContainer.New();
            string dsId = dd.DeserializeDataSource(sourceDataXML, dashboardContainer, false, null);
            if (dashboardContainer.DataSources.Any(i => i.OriginalDataSource != null))
            {
                if (ResourceManager.Instance.ModifyDSURLStatus || ResourceManager.Instance.ModifyDSCredentialsStatus || ResourceManager.Instance.ModifyRefreshIntervalStatus)
                {
                    dashboardContainer = PortDataSourceConnectionParameters(dashboardContainer);
                }
                if (ResourceManager.Instance.ModifyIntermediateDBStatus)
                {
                    dashboardContainer = PortIMDBConnection(dashboardContainer);
                }
                Syncfusion.Dashboard.Core.DataSources.DataSource ds = dashboardContainer.DataSources.FirstOrDefault(i => i.Id == dsId);

                var targetStream = new MemoryStream();


                DashboardSerializer serializer = new DashboardSerializer(dashboardContainer);

                if (ds != null)
                {
                    serializer.WrapDataSource(ds);
                }
                xmlDataSourceSerializer.Serialize(targetStream, serializer.DataSources.FirstOrDefault());
                targetStream.Position = 0;
                WriteStreamTofile(targetStream, Path.Combine(ResourceManager.Instance.DestinationFolderPath, dashboardName + ".syds"));

            }
        }

        /// <summary>
        /// For each data source with an OriginalDataSource, looks up the connection with the same
        /// id. When that connection's DataSource parameter equals the configured SourceServer
        /// ignoring case, the server, user name, password and initial catalog are replaced with the
        /// intermediate settings and the parameter map is passed to PortConnection. Connections
        /// without a DataSource parameter, or pointing at another server, are left as they are. A
        /// null container is returned unchanged.
        /// </summary>
        public DashboardContainer PortIMDBConnection(DashboardContainer dashboardObject)
        {
            if (dashboardObject != null)
            {
                var postedDataSources = dashboardObject.DataSources.Where(i => i.OriginalDataSource != null);
                foreach (var dataSource in postedDataSources)
                {
                    var postedConnection = dashboardObject.Connections.Get(dataSource.Id);
                    var source = dashboardObject.DataSources.Get(postedConnection?.Id);
                    if (postedConnection != null)
                    {
                        var connectionParameter = postedConnection.GetIdentityParameters();
                        string currentSource = string.Empty;
                        if (connectionParameter.TryGetValue("DataSource", out currentSource))
                        {
                            // Example: with SourceServer "sql01", a connection whose DataSource is
                            // "SQL01" matches and gets all four replacement values, while one on
                            // "sql02" is skipped.
                            if (currentSource.ToUpperInvariant().Equals(ResourceManager.Instance.IntermediateConModel.SourceServer.ToUpperInvariant()))
                            {
                                connectionParameter["DataSource"] = ResourceManager.Instance.IntermediateConModel.Server;
                                connectionParameter["UserName"] = ResourceManager.Instance.IntermediateConModel.UserName;
                                connectionParameter["Password"] = ResourceManager.Instance.IntermediateConModel.Password;
                                connectionParameter["InitialCatalog"] = ResourceManager.Instance.IntermediateConModel.DataBase;
                                postedConnection = postedConnection.PortConnection(connectionParameter);
                            }
                        }
                    }

                }
            }
            return dashboardObject;
        }

        /// <summary>
        /// Applies the enabled URL, credential and refresh interval overrides to each data source
        /// whose provider is WEB, editing its WebConnectParameters in place so the container needs
        /// no further update.
        /// </summary>
        public DashboardContainer PortDataSourceConnectionParameters(DashboardContainer dashboardObj)
        {
            if (dashboardObj != null)
            {
                var postedDataSources = dashboardObj.DataSources.Where(i => i.OriginalDataSource != null);

                foreach (var dataSource in postedDataSources)
                {
                    WebConnectParameters webConnectParmeters = (dataSource.OriginalDataSource as SourceConnection).WebConnectParameters;
                    // ProviderType is compared by its upper-cased name, so only the WEB provider
                    // qualifies whatever the enum member's casing.
                    if (webConnectParmeters != null && (dataSource.OriginalDataSource as SourceConnection).ProviderType.ToString().ToUpperInvariant() == "WEB")
                    {
                        if (ResourceManager.Instance.ModifyDSURLStatus)
                        {
                            if (webConnectParmeters.Url.Contains("/jalritia.api/"))
                            {
                                string[] delimiterString = { "/jalritia.api" };
                                string[] urlArray = webConnectParmeters.Url.Split(delimiterString, StringSplitOptions.None);
                                webConnectParmeters.Url = ResourceManager.Instance.DataSourceURL.URL.TrimEnd(new Char[] { '/' }) + delimiterString.First() + urlArray[1];
                            }
                            else
                                webConnectParmeters.Url = ResourceManager.Instance.DataSourceURL.URL;
                        }
                        // Both values are overwritten together; the configuration requires only
                        // one of them to be non-empty, so the other may be set to an empty value.
                        if (ResourceManager.Instance.ModifyDSCredentialsStatus)
                        {
                            webConnectParmeters.UserName = ResourceManager.Instance.DataSourceCrendentials.Username;
                            webConnectParmeters.Password = ResourceManager.Instance.DataSourceCrendentials.Password;
                        }
                        if (ResourceManager.Instance.ModifyRefreshIntervalStatus)
                        {
                            webConnectParmeters.RefreshInterval = ResourceManager.Instance.DataSourceRefreshInterval.RefreshInterval;
                        }
                    }
                }
            }
            return dashboardObj;
        }

        /// <summary>
        /// Builds a new zip in memory holding every stream from streamCollection. It then copies
        /// over those image entries from the archive at filePath whose names are not already
        /// present. The returned stream is positioned at 0 and belongs to the caller.
        /// </summary>
        public MemoryStream GetSYDXFileStream(StreamCollection streamCollection, string filePath)
        {
            var targetStream = new MemoryStream();

            using (ZipArchive archive = new ZipArchive())
            {
                while (streamCollection.MoveNext())
                {
                    // Rewound so each stream is added from its start rather than from wherever it
                    // was last read or written.
                    streamCollection.GetCurrentStream().Position = 0;
                    archive.AddItem(streamCollection.GetCurrentStreamName(), streamCollection.GetCurrentStream());
                }

                using (var zipArchive = new ZipArchive())
                {
                    zipArchive.Open(filePath);

                    foreach (var item in zipArchive.Items)
                    {
                        // if widget contains Image then replace with the original db rd image.
                        if ((item.ItemName.Contains(@"Resources/Image") || item.ItemName.Contains("Image")) && item.DataStream != null)
                        {
                            //Avoid image duplication.
                            if (!archive.Items.Any(i => i.ItemName.Equals(item.ItemName)))
                            {
                                archive.AddItem(item);
                            }
                        }
                    }
                }


                // Saved before the using block disposes the archive; targetStream itself stays
                // open for the caller.
                archive.Save(targetStream, false);
            }
            targetStream.Position = 0;
            return targetStream;
        }

        #endregion

        #region File write
        /// <summary>
        /// Shared by UpdateDashboard and UpdateDataSource to write the wrapped
        /// Base.Serialization.DataSource back as XML; it is static so the XmlSerializer is built
        /// only once per process.
        /// </summary>
        internal static readonly XmlSerializer xmlDataSourceSerializer = new XmlSerializer(typeof(Syncfusion.Dashboard.Base.Serialization.DataSource));

        /// <summary>
        /// Creates the destination folder when it is missing and replaces any existing file;
        /// MemoryStream.WriteTo copies the stream's entire contents no matter where its position
        /// is.
        /// </summary>
        public void WriteStreamTofile(MemoryStream stream, string filePath)
        {
            stream.Position = 0;
            string destinationDirectory = Path.GetDirectoryName(filePath);
            if (!Directory.Exists(destinationDirectory))
            {
                Directory.CreateDirectory(destinationDirectory);
            }
            // The static lock serializes file writes across all Migrator instances; creating the
            // directory happens outside it.
            lock (streamLock)
            {
                using (FileStream fileStream = new FileStream(filePath, FileMode.Create))
                {
                    stream.WriteTo(fileStream);
                }
            }
        }

        private static readonly object streamLock = new object();
        #endregion

    }
}

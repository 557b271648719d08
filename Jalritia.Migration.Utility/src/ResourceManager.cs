/*
 * Holds the run's configuration and its three log files. The static constructor creates a logs
 * folder under the executable's directory and opens append writers for the error, failed and
 * processed logs. These writers stay open for the life of the process and are shared by every
 * static log method. The instance constructor reads app settings and throws on the first invalid
 * plugin path, folder path or incomplete enabled override; Program stores the result in Instance,
 * which throws if read before assignment. The read and clear methods close a writer, work on the
 * file, and reopen it for appending.
 */
using System;
using System.IO;
using System.Configuration;
using Syncfusion.Dashboard.Base.Serialization;

namespace Jalritia.Migration.Utility
{
    public class ResourceManager
    {
        private static readonly string processedFilePath;
        private static readonly string exceptionFilePath;
        private static readonly string failedFilePath;
        /// <summary>
        /// Backing field for Instance; it is assigned from outside rather than created lazily.
        /// </summary>
        private static ResourceManager instance;
        private string sourceFolderPath;
        private string destinationFolderPath;
        private Action action;
        private static StreamWriter processedWriter;
        private static StreamWriter exceptionWriter;
        private static StreamWriter failedWriter;

        public readonly string ConnectionPluginPath;

        /// <summary>
        /// Stays false when key:fromappsettings is missing or not a valid boolean, and then the
        /// folder paths come from the console.
        /// </summary>
        public readonly bool UseKeyFromAppSettings;

        public Action Action { get => action; }

        public IntermediateConModel IntermediateConModel { get; }

        public DataSourceURL DataSourceURL { get;  }

        public DataSourceCrendentials DataSourceCrendentials { get; }

        public DataSourceRefreshInterval DataSourceRefreshInterval { get; }


        static ResourceManager()
        {
            processedFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs/processed.log");
            exceptionFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs/error.log");
            failedFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs/failed.log");
            if (!Directory.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs")))
            {
                Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs"));
            }
            // The exception writer is opened directly, while the failed and processed writers go
            // through helpers so the read and clear methods can reopen them after closing them.
            exceptionWriter = File.AppendText(exceptionFilePath);
            OpenFailedFileConnection();
            OpenProcessedFileConnection();
        }

        /// <summary>
        /// Although readonly, the override flags are assigned through out arguments in the
        /// constructor; each is false unless its setting parses as true.
        /// </summary>
        public readonly bool ModifyDSURLStatus = false;

        public readonly bool ModifyDSCredentialsStatus = false;

        public readonly bool ModifyIntermediateDBStatus = false;

        public readonly bool ModifyRefreshIntervalStatus = false;
        


        public ResourceManager()
        {
            // Checked before any other setting, so a missing plugin folder fails construction
            // first; a missing plugin:path setting also fails, because Directory.Exists returns
            // false for null.
            if (System.IO.Directory.Exists(ConfigurationManager.AppSettings.Get("plugin:path")))
            {
                this.ConnectionPluginPath = ConfigurationManager.AppSettings.Get("plugin:path");
            }
            else
            {
                throw new Exception("Plugins folder path is not valid");
            }

            var useKeyFromAppSettings = ConfigurationManager.AppSettings.Get("key:fromappsettings");
            // bool.TryParse accepts "true" or "false" in any casing; any other value leaves the
            // field false.
            bool.TryParse(useKeyFromAppSettings, out this.UseKeyFromAppSettings);
            var actionValue = ConfigurationManager.AppSettings.Get("action");
            if (!string.IsNullOrEmpty(actionValue))
            {
                // The match ignores case; an unknown name sets action to the enum's default value
                // instead of throwing.
                Enum.TryParse(actionValue, true, out this.action);
            }
            if (this.UseKeyFromAppSettings)
            {
                this.sourceFolderPath = ConfigurationManager.AppSettings.Get("key:sourcepath");
                this.destinationFolderPath = ConfigurationManager.AppSettings.Get("key:destinationpath");

                // In this mode both folders must already exist; the destination is not created
                // here.
                if (string.IsNullOrEmpty(this.sourceFolderPath) || string.IsNullOrEmpty(this.destinationFolderPath) || !Directory.Exists(this.sourceFolderPath) || !Directory.Exists(this.destinationFolderPath))
                {
                    throw new Exception("Source or Destination folder path is invalid");
                }
            }

            if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings.Get("modifydatasourceurl")))
            {
                var modifyDSURL = ConfigurationManager.AppSettings.Get("modifydatasourceurl");
                // An empty or non-boolean setting leaves the override off without error; only a
                // value of true makes datasource:url required.
                bool.TryParse(modifyDSURL, out this.ModifyDSURLStatus);
                if (ModifyDSURLStatus)
                {
                    if (string.IsNullOrEmpty(ConfigurationManager.AppSettings.Get("datasource:url")))
                        throw new Exception("URL is not set");
                    this.DataSourceURL = new DataSourceURL
                    {
                        URL = ConfigurationManager.AppSettings.Get("datasource:url")
                    };
                }
            }

            if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings.Get("modifydatasourcecredentials")))
            {
                var modifyDSCredentials = ConfigurationManager.AppSettings.Get("modifydatasourcecredentials");
                bool.TryParse(modifyDSCredentials, out this.ModifyDSCredentialsStatus);
                if (ModifyDSCredentialsStatus)
                {
                    // This throws only when both values are empty, so one of them may be empty and
                    // will then be written as-is into each web data source.
                    if (string.IsNullOrEmpty(ConfigurationManager.AppSettings.Get("datasource:username")) && string.IsNullOrEmpty(ConfigurationManager.AppSettings.Get("datasource:password")))
                        throw new Exception("User Name or Password is not set");
                    this.DataSourceCrendentials = new DataSourceCrendentials
                    {
                        Username = ConfigurationManager.AppSettings.Get("datasource:username"),
                        Password = ConfigurationManager.AppSettings.Get("datasource:password")
                    };
                }
            }

            if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings.Get("modifydatasourcerefreshinterval")))
            {
                var modifyRefreshInterval = ConfigurationManager.AppSettings.Get("modifydatasourcerefreshinterval");
                bool.TryParse(modifyRefreshInterval, out this.ModifyRefreshIntervalStatus);
                if (ModifyRefreshIntervalStatus)
                {
                    if (string.IsNullOrEmpty(ConfigurationManager.AppSettings.Get("datasource:refreshinterval")))
                        throw new Exception("Refresh Interval is not set");
                    // An unrecognized name does not throw here; GetRefreshTime falls back to the
                    // enum's default value.
                    this.DataSourceRefreshInterval = new DataSourceRefreshInterval
                    {
                        RefreshInterval = GetRefreshTime(ConfigurationManager.AppSettings.Get("datasource:refreshinterval"))
                    };
                }
            }

            if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings.Get("modifyintermediatedb")))
            {
                var modifyIntermediateDBStatus = ConfigurationManager.AppSettings.Get("modifyintermediatedb");
                bool.TryParse(modifyIntermediateDBStatus, out this.ModifyIntermediateDBStatus);
                if (ModifyIntermediateDBStatus)
                {
                    // Once the override is on, all five values are required, including
                    // SourceServer, which selects the connections to change.
                    if (string.IsNullOrEmpty(ConfigurationManager.AppSettings.Get("intermediate:server"))
                        || string.IsNullOrEmpty(ConfigurationManager.AppSettings.Get("intermediate:sourceserver"))
                        || string.IsNullOrEmpty(ConfigurationManager.AppSettings.Get("intermediate:username"))
                        || string.IsNullOrEmpty(ConfigurationManager.AppSettings.Get("intermediate:password"))
                        || string.IsNullOrEmpty(ConfigurationManager.AppSettings.Get("intermediate:database")))
                        throw new Exception("Intermediate Connection Configuration is not set");

                    this.IntermediateConModel = new IntermediateConModel
                    {

                        Server = ConfigurationManager.AppSettings.Get("intermediate:server"),
                        UserName = ConfigurationManager.AppSettings.Get("intermediate:username"),
                        Password = ConfigurationManager.AppSettings.Get("intermediate:password"),
                        DataBase = ConfigurationManager.AppSettings.Get("intermediate:database"),
                        SourceServer = ConfigurationManager.AppSettings.Get("intermediate:sourceserver"),

                    };
                }

            }
        }

        /// <summary>
        /// Maps an exact, case-sensitive name to an enum member. Anything else, null included,
        /// matches no case and returns new RefreshInterval(), the enum's zero value. Example:
        /// "SixHours" gives RefreshInterval.SixHours, while "sixhours" gives the default.
        /// </summary>
        public RefreshInterval GetRefreshTime(string refreshTime)
        {
            RefreshInterval refreshInterval = new RefreshInterval();

            switch (refreshTime)
            {
                case "OneHours":
                    refreshInterval = RefreshInterval.OneHours;
                    break;
                case "SixHours":
                    refreshInterval = RefreshInterval.SixHours;
                    break;
                case "TwelveHours":
                    refreshInterval = RefreshInterval.TwelveHours;
                    break;
                case "TwentyFourHours":
                    refreshInterval = RefreshInterval.TwentyFourHours;
                    break;
                case "OneWeek":
                    refreshInterval = RefreshInterval.OneWeek;
                    break;
                case "OneMonth":
                    refreshInterval = RefreshInterval.OneMonth;
                    break;
            }

            return refreshInterval;

        }
        public static ResourceManager Instance
        {
            get
            {
                if (instance == null)
                {
                    throw new InvalidOperationException("Resource manager instance should be initialized before acccessing it");
                }
                return instance;
            }
            set
            {
                instance = value;
            }
        }

        /// <summary>
        /// Called from Program's exit and unload handlers; the exception writer is not flushed here
        /// because each log method already flushes after every write.
        /// </summary>
        internal static void Flush()
        {
            processedWriter.Flush();
            failedWriter.Flush();
        }

        /// <summary>
        /// The setter works only when the paths come from the console; in app-settings mode the
        /// constructor has already validated them and they cannot be replaced.
        /// </summary>
        public string SourceFolderPath
        {
            get
            {
                return this.sourceFolderPath;
            }
            set
            {
                if (!this.UseKeyFromAppSettings)
                {
                    this.sourceFolderPath = value;
                }
                else
                {
                    throw new InvalidOperationException("Attempting to set source folder path instead of getting from app settings");
                }
            }
        }
        public string DestinationFolderPath
        {
            get
            {
                return this.destinationFolderPath;
            }
            set
            {
                if (!this.UseKeyFromAppSettings)
                {
                    this.destinationFolderPath = value;
                }
                else
                {
                    throw new InvalidOperationException("Attempting to set destination folder path key instead of getting from app settings");
                }
            }
        }

        #region Helpers

        #region Logger
        /// <summary>
        /// Write errors are swallowed so that a logging failure never interrupts the migration; the
        /// other log methods below follow the same rule.
        /// </summary>
        public static void LogProcessedFile(string path)
        {
            try
            {
                processedWriter.WriteLine(path);
                processedWriter.Flush();
            }
            catch { }
        }

        public static void LogFailedFile(string path)
        {
            try
            {
                failedWriter.WriteLine(path);
                failedWriter.Flush();
            }
            catch { }
        }

        public static void LogException(Exception error)
        {
            try
            {
                exceptionWriter.WriteLine(error.ToString());
                exceptionWriter.Flush();
            }
            catch { }
        }

        public static void LogException(string error)
        {
            try
            {
                exceptionWriter.WriteLine(error);
                exceptionWriter.Flush();
            }
            catch { }
        }

        /// <summary>
        /// The open writer holds the file, so it is closed before the read and reopened for
        /// appending afterwards; on any failure the exception is logged and null is returned.
        /// </summary>
        public string GetProcessedFiles()
        {
            try
            {
                CloseProcessedFileConnection();
                string readText = File.ReadAllText(processedFilePath);
                OpenProcessedFileConnection();
                return readText;
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return null;
        }

        public string GetFailedFiles()
        {
            try
            {
                CloseFailedFileConnection();
                string readText = File.ReadAllText(failedFilePath);
                OpenFailedFileConnection();
                return readText;

            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            return null;
        }



        public bool IsProcessedFileExist()
        {
            // True when the log file holds content; a null base stream also counts as existing.
            return processedWriter.BaseStream == null || processedWriter.BaseStream.Length > 0;
        }

        public bool IsFailedFileExist()
        {
            return failedWriter.BaseStream == null || failedWriter.BaseStream.Length > 0;
        }

        #endregion

        #region File Connection Handlers

        private static void CloseProcessedFileConnection()
        {
            try
            {
                if (processedWriter != null)
                {
                    processedWriter.Close();
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        /// <summary>
        /// Failures here are reported through Utility.LogError rather than the error log.
        /// </summary>
        private static void OpenProcessedFileConnection()
        {
            try
            {
                processedWriter = File.AppendText(processedFilePath);
            }
            catch (Exception ex)
            {
                Utility.LogError(ex);
            }
        }

        private static void CloseFailedFileConnection()
        {
            try
            {
                if (failedWriter != null)
                {
                    failedWriter.Close();
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        private static void OpenFailedFileConnection()
        {
            try
            {
                failedWriter = File.AppendText(failedFilePath);
            }
            catch (Exception ex)
            {
                Utility.LogError(ex);
            }
        }
        #endregion

        #region Delete Log files

        /// <summary>
        /// Deletes the processed log and opens a new empty one in its place; File.Delete does not
        /// throw when the file is absent.
        /// </summary>
        public void ClearProcessedFilesLog()
        {
            try
            {
                CloseProcessedFileConnection();
                File.Delete(processedFilePath);
                OpenProcessedFileConnection();
            }
            catch (Exception ex)
            {
                Utility.LogError(ex);
            }
        }

        public void ClearFailedFilesLog()
        {
            try
            {
                CloseFailedFileConnection();
                File.Delete(failedFilePath);
                OpenFailedFileConnection();
            }
            catch (Exception ex)
            {
                Utility.LogError(ex);
            }
        }

        #endregion


        #endregion


    }

    /// <summary>
    /// Settings for PortIMDBConnection: SourceServer selects which connections to change, and the
    /// other values replace their server, user name, password and catalog.
    /// </summary>
    public class IntermediateConModel
    {
        internal string Server { get; set; }
        internal  string UserName { get; set;}
        internal string Password { get; set; }
        internal string DataBase { get; set; }
        internal string SourceServer { get; set; }
    }

    /// <summary>
    /// Replacement web credentials; the constructor requires at least one of the two to be
    /// non-empty.
    /// </summary>
    public class DataSourceCrendentials
    {
        internal  string Username { get; set; }
        internal string Password { get; set; }

    }

    /// <summary>
    /// Base URL for web data sources; trailing slashes are trimmed before the "/jalritia.api" path
    /// is appended.
    /// </summary>
    public class DataSourceURL
    {
        internal string URL { get; set; }

    }


}

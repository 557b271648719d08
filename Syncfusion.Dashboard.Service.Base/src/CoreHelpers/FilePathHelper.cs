/*
 * Stores and retrieves per-user, per-client design-time files, either on local disk under
 * DesignTimeCache in the application base directory or, when an AzureBlobResponse is supplied, in
 * Azure Blob storage under names starting with "DashboardDesigner/". Every public method branches
 * on whether those settings are null. Local paths are built as {userId, or "-1" when
 * null}/{clientId}/..., and the blob name repeats the same segments. The file paths that are read,
 * written or deleted pass through GetPathWithinCache, which throws when a path resolves outside
 * the cache folder. Writes are serialized by two static locks, one for text and one for streams;
 * reads take no lock, and the two text readers retry instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model;
using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers;
using System.Globalization;
using System.Threading;
using System.Linq;

namespace Syncfusion.Dashboard.Service.Base.CoreHelpers
{
    /// <summary>
    /// Static helpers only; the same relative layout is used for the local cache and for blob
    /// names, so a file written through one overload can be read back through the matching overload
    /// for the same backend.
    /// </summary>
    public class FilePathHelper
    {
        /// <summary>
        /// Shared by both WriteTextFile overloads, so text writes from any request in the process
        /// run one at a time; it does not coordinate with streamLock or with readers.
        /// </summary>
        private static readonly object fileLock = new object();

        /// <summary>
        /// Shared by the three WriteStreamToFile overloads; a stream write and a text write to the
        /// same path are not excluded from each other.
        /// </summary>
        private static readonly object streamLock = new object();


        public static string GetCachedFilePath(string clientId, string userId)
        {
            // This string is not passed through GetPathWithinCache and ends with a directory
            // separator; a null clientId or userId gives an empty path segment.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DesignTimeCache", userId ?? string.Empty, clientId ?? string.Empty) + Path.DirectorySeparatorChar;
        }

        public static string GetFilePath(string folderName)
        {
            // Resolves folderName against the application base directory rather than the cache
            // folder; the trailing separator lets callers append a file name directly.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folderName) + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// The local layout is chosen by flags: isTemp wins over isScriptErrors, which adds an
        /// "Error" segment before the user folder. The blob branch only distinguishes isTemp, so
        /// script-error text goes to the normal client blob name. dt, when given, must match the
        /// round-trip-style pattern used below.
        /// </summary>
        public static void WriteTextFile(string data, AzureBlobResponse azureBlobSettings, string clientId, string fileName, string userId, string dt = null, bool isTemp = false, bool isScriptErrors = false)

        {
            if (azureBlobSettings == null)
            {
                string fileWritePath = string.Empty;
                string existPath = string.Empty;
                if (isTemp)
                {
                    // Path.Combine throws ArgumentNullException for a null clientId or fileName;
                    // only userId has a fallback.
                    fileWritePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DesignTimeCache", userId ?? "-1", clientId, "temp", fileName);
                    existPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DesignTimeCache", userId ?? "-1", clientId, "temp");
                }
                else if (isScriptErrors)
                {
                    fileWritePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DesignTimeCache", "Error", userId ?? "-1", clientId, fileName);
                    existPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DesignTimeCache", "Error", userId ?? "-1", clientId);
                }
                else
                {
                    fileWritePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DesignTimeCache", userId ?? "-1", clientId, fileName);
                    existPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DesignTimeCache", userId ?? "-1", clientId);
                }

                // Both paths are validated before any directory is created, so a clientId or
                // fileName containing ".." that escapes DesignTimeCache throws before anything
                // touches disk.
                fileWritePath = GetPathWithinCache(fileWritePath);
                existPath = GetPathWithinCache(existPath);

                if (!Directory.Exists(existPath))
                {
                    Directory.CreateDirectory(existPath);
                }
                lock (FilePathHelper.fileLock)
                {
                    // Passing false to StreamWriter truncates any existing file, and WriteLine
                    // appends a newline, so reading the file back returns data plus a trailing
                    // line break.
                    using (StreamWriter writer = new StreamWriter(fileWritePath, false))
                    {
                        writer.WriteLine(data);
                    }
                    // The timestamps are set inside the lock, after the writer is disposed, so a
                    // later text write cannot land between the content write and the timestamp
                    // update.
                    if (dt != null)
                    {
                        // In the pattern, FFF accepts zero to three fractional digits and K
                        // accepts "Z", an offset or nothing; a string that does not match throws
                        // FormatException after the file has already been written.
                        File.SetCreationTimeUtc(fileWritePath, DateTime.ParseExact(dt, "yyyy-MM-dd'T'HH:mm:ss.FFFK", CultureInfo.InvariantCulture).ToUniversalTime());
                        File.SetLastWriteTimeUtc(fileWritePath, DateTime.ParseExact(dt, "yyyy-MM-dd'T'HH:mm:ss.FFFK", CultureInfo.InvariantCulture).ToUniversalTime());
                        File.SetLastAccessTimeUtc(fileWritePath, DateTime.ParseExact(dt, "yyyy-MM-dd'T'HH:mm:ss.FFFK", CultureInfo.InvariantCulture).ToUniversalTime());
                    }
                }
            }
            else
            {
                // The blob branch does no directory creation or locking; dt is passed through to
                // UploadText unparsed.
                new AzureBlobHelper(azureBlobSettings.ConnectionString, azureBlobSettings.AzureBlobStorageContainerName, azureBlobSettings.AzureBlobStorageUri).UploadText(data, isTemp ? $"DashboardDesigner/{ userId ?? "-1" }/{ clientId }/{ "temp" }/{ fileName }" : $"DashboardDesigner/{ userId ?? "-1" }/{ clientId }/{ fileName }", dt);
            }
        }

        public static void WriteTextFile(string data, AzureBlobResponse azureBlobSettings, string fileName)
        {
            if (azureBlobSettings == null)
            {
                // Only the file path is validated here; the directory created below is the cache
                // root itself, which GetPathWithinCache would reject because its root carries a
                // trailing separator.
                string fileWritePath = GetPathWithinCache(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DesignTimeCache", fileName));
                string existPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DesignTimeCache");
                if (!Directory.Exists(existPath))
                {
                    Directory.CreateDirectory(existPath);
                }
                lock (FilePathHelper.fileLock)
                {
                    using (StreamWriter writer = new StreamWriter(fileWritePath, false))
                    {
                        writer.WriteLine(data);
                    }
                }
            }
            else
            {
                // The blob name matches the name ReadTextFile(fileName,
                // settings) downloads, "DashboardDesigner/{fileName}".
                new AzureBlobHelper(azureBlobSettings.ConnectionString, azureBlobSettings.AzureBlobStorageContainerName, azureBlobSettings.AzureBlobStorageUri).UploadText(data, $"DashboardDesigner/{ fileName }", null);
            }
        }

        public static string ReadTextFile(string fileName, string clientId, string userId, AzureBlobResponse azureBlobSettings, bool isTemp = false)
        {
            if (azureBlobSettings == null)
            {
                // The isTemp branch reaches the same folder as the other branch through
                // GetClientPath, then adds "temp", matching where WriteTextFile writes temp files.
                string path = isTemp ? Path.Combine(GetClientPath(userId, clientId), "temp", fileName) : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DesignTimeCache", userId ?? "-1", clientId, fileName);
                path = GetPathWithinCache(path);
                if (File.Exists(path))
                {
                    // Reads take no lock, so a read can collide with a concurrent write; each
                    // failure is logged and retried after 50 ms, up to ten attempts in total
                    // (about half a second), and then the method falls through to return null.
                    for (int i = 0; i < 10; i++)
                    {
                        try
                        {
                            return File.ReadAllText(path);
                        }
                        catch (Exception ex)
                        {
                            BaseLogHandler.LogError(ex.Message, true, ex, System.Reflection.MethodInfo.GetCurrentMethod());
                            Thread.Sleep(50);
                            continue;
                        }
                    }
                }
                // Null covers both a missing file and ten failed attempts, so callers cannot tell
                // the two apart.
                return null;
            }
            else
            {
                return new AzureBlobHelper(azureBlobSettings.ConnectionString, azureBlobSettings.AzureBlobStorageContainerName, azureBlobSettings.AzureBlobStorageUri).DownloadToText(isTemp ? $"DashboardDesigner/{ userId ?? "-1" }/{ clientId }/{"temp"}/{ fileName }" : $"DashboardDesigner/{ userId ?? "-1" }/{ clientId }/{ fileName }");
            }
        }

        public static List<string> ReadAllFiles(string userId, AzureBlobResponse azureBlobSettings, string directoryName, string clientId)
        {
            if (azureBlobSettings == null)
            {
                // directoryName is a subfolder of the client folder, for example "Preview"; a
                // missing folder returns null rather than an empty list.
                string path = GetPathWithinCache(Path.Combine(GetClientPath(userId, clientId), directoryName));
                if (Directory.Exists(path))
                {
                    // GetFiles returns full paths of the top-level files only, not names and not
                    // nested folders.
                    return Directory.GetFiles(path).ToList();
                }
                return null;
            }
            else
            {

                // The Azure branch returns whatever GetAllblobFiles produces for the prefix, which
                // is not necessarily the same string shape as the local full paths.
                return new AzureBlobHelper(azureBlobSettings.ConnectionString, azureBlobSettings.AzureBlobStorageContainerName, azureBlobSettings.AzureBlobStorageUri).GetAllblobFiles(azureBlobSettings.ConnectionString, azureBlobSettings.AzureBlobStorageContainerName, $"DashboardDesigner/{ userId ?? "-1" }/{ clientId }/{ directoryName }");
            }
        }


        public static string ReadTextFile(string fileName, AzureBlobResponse azureBlobSettings)
        {
            if (azureBlobSettings == null)
            {
                // fileName is relative to the cache root, not a client folder, and pairs with the
                // three-argument WriteTextFile.
                string path = GetPathWithinCache(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DesignTimeCache", fileName));
                if (File.Exists(path))
                {
                    // Same retry scheme as the client-scoped ReadTextFile: ten attempts, 50 ms
                    // apart, then null.
                    for (int i = 0; i < 10; i++)
                    {
                        try
                        {
                            return File.ReadAllText(path);
                        }
                        catch (Exception ex)
                        {
                            BaseLogHandler.LogError(ex.Message, true, ex, System.Reflection.MethodInfo.GetCurrentMethod());
                            Thread.Sleep(50);
                            continue;
                        }
                    }
                }
                return null;
            }
            else
            {
                return new AzureBlobHelper(azureBlobSettings.ConnectionString, azureBlobSettings.AzureBlobStorageContainerName, azureBlobSettings.AzureBlobStorageUri).DownloadToText($"DashboardDesigner/{ fileName }");
            }
        }

        public static Stream ReadFileAsStream(AzureBlobResponse azureBlobSettings, string clientId, string userId, string fileName, string directoryName)
        {
            if (azureBlobSettings == null)
            {
                // The file is copied into memory so the FileStream can be closed before returning;
                // the caller receives a stream it owns without holding a lock on the file.
                var stream = new MemoryStream();
                string imagePath = Path.Combine(GetClientPath(userId, clientId), directoryName, fileName);
                try
                {
                    using (FileStream fsSource = new FileStream(GetPathWithinCache(imagePath), FileMode.Open, FileAccess.Read))
                    {
                        fsSource.CopyTo(stream);
                    }
                    return stream;
                }
                catch (Exception ex)
                {
                    // Any failure, including a missing file or a path outside the cache, is logged
                    // and ends at the shared return null below.
                    BaseLogHandler.LogError(ex.Message, true, ex, System.Reflection.MethodInfo.GetCurrentMethod());
                }
            }
            else
            {
                return new AzureBlobHelper(azureBlobSettings.ConnectionString, azureBlobSettings.AzureBlobStorageContainerName, azureBlobSettings.AzureBlobStorageUri).DownloadToStream($"DashboardDesigner/{ userId ?? "-1" }/{ clientId }/{ directoryName }/{ fileName }");
            }
            return null;
        }

        /// <summary>
        /// With a MemoryStream argument this overload is chosen over the five-argument Stream
        /// overload; it returns the local full path or, for blobs, the value GetFileUrl gives for
        /// the uploaded name.
        /// </summary>
        public static string WriteStreamToFile(MemoryStream stream, AzureBlobResponse azureBlobSettings, string clientId, string userId, string fileName)
        {
            // MemoryStream.WriteTo writes the whole buffer regardless of Position, so the reset
            // matters for the blob upload, which reads from the current position.
            stream.Position = 0;
            if (azureBlobSettings == null)
            {
                // Unlike the directoryName overload, fileName sits directly in the client folder,
                // and may itself contain subfolders, which is why the parent directory is derived
                // from the final path.
                string fileWritePath = GetPathWithinCache(Path.Combine(GetClientPath(userId, clientId), fileName));
                var folderPath = Path.GetDirectoryName(fileWritePath);
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }
                lock (streamLock)
                {
                    // FileMode.Create replaces an existing file of the same name.
                    using (FileStream fsSource = new FileStream(fileWritePath, FileMode.Create))
                    {
                        stream.WriteTo(fsSource);
                    }
                }
                return fileWritePath;
            }
            else
            {
                var azureBlob = new AzureBlobHelper(azureBlobSettings.ConnectionString, azureBlobSettings.AzureBlobStorageContainerName, azureBlobSettings.AzureBlobStorageUri);
                azureBlob.UploadFromStream(stream, $"DashboardDesigner/{ userId ?? "-1" }/{ clientId }/{ fileName }");
                return azureBlob.GetFileUrl($"DashboardDesigner/{ userId ?? "-1" }/{ clientId }/{ fileName }");
            }
        }

        public static string WriteStreamToFile(Stream stream, AzureBlobResponse azureBlobSettings, string clientId, string userId, string fileName, string directoryName)
        {
            // Resetting Position requires a seekable stream; a non-seekable one throws
            // NotSupportedException before anything is written.
            stream.Position = 0;
            if (azureBlobSettings == null)
            {
                string fileWritePath = GetPathWithinCache(Path.Combine(GetClientPath(userId, clientId), directoryName, fileName));
                var folderPath = Path.GetDirectoryName(fileWritePath);
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }
                lock (streamLock)
                {
                    using (FileStream fsSource = new FileStream(fileWritePath, FileMode.Create, FileAccess.Write))
                    {
                        // CopyTo copies from the reset position to the end, so the whole stream is
                        // written.
                        stream.CopyTo(fsSource);
                    }
                }
                return fileWritePath;
            }
            else
            {
                var azureBlob = new AzureBlobHelper(azureBlobSettings.ConnectionString, azureBlobSettings.AzureBlobStorageContainerName, azureBlobSettings.AzureBlobStorageUri);
                azureBlob.UploadFromStream(stream, $"DashboardDesigner/{ userId ?? "-1" }/{ clientId }/{ directoryName }/{ fileName }");
                return azureBlob.GetFileUrl($"DashboardDesigner/{ userId ?? "-1" }/{ clientId }/{ directoryName }/{ fileName }");
            }

        }

        /// <summary>
        /// Always reads from the client's "Preview" subfolder. The returned FileStream is left
        /// open, so the caller must dispose it to release the file.
        /// </summary>
        public static Stream ReadFileAsStream(AzureBlobResponse azureBlobSettings, string clientId, string userId, string fileName)
        {
            if (azureBlobSettings == null)
            {
                string path = GetPathWithinCache(Path.Combine(GetClientPath(userId, clientId), "Preview", fileName));
                if (File.Exists(path))
                {
                    try
                    {
                        return new FileStream(path, FileMode.Open, FileAccess.Read);
                    }
                    catch (Exception ex)
                    {
                        BaseLogHandler.LogError(ex.Message, true, ex, System.Reflection.MethodInfo.GetCurrentMethod());
                        // There is no retry loop here: after logging and a 50 ms pause, control
                        // falls out to return null.
                        Thread.Sleep(50);
                    }
                }

            }
            else
            {
                return new AzureBlobHelper(azureBlobSettings.ConnectionString, azureBlobSettings.AzureBlobStorageContainerName, azureBlobSettings.AzureBlobStorageUri).DownloadToStream($"DashboardDesigner/{ userId ?? "-1" }/{ clientId }/{ "Preview" }/{ fileName }");
            }
            return null;
        }

        public static string WriteStreamToFile(Stream stream, AzureBlobResponse azureBlobSettings, string clientId, string userId, string fileName)
        {
            // Builds the same client folder as GetClientPath and differs from the MemoryStream
            // overload only in copying with CopyTo instead of WriteTo.
            stream.Position = 0;
            if (azureBlobSettings == null)
            {
                string fileWritePath = GetPathWithinCache(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DesignTimeCache", userId ?? "-1", clientId, fileName));
                var folderPath = Path.GetDirectoryName(fileWritePath);
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }
                lock (streamLock)
                {
                    using (FileStream fsSource = new FileStream(fileWritePath, FileMode.Create))
                    {
                        stream.CopyTo(fsSource);
                    }
                }
                return fileWritePath;
            }
            else
            {
                var azureBlob = new AzureBlobHelper(azureBlobSettings.ConnectionString, azureBlobSettings.AzureBlobStorageContainerName, azureBlobSettings.AzureBlobStorageUri);
                azureBlob.UploadFromStream(stream, $"DashboardDesigner/{ userId ?? "-1" }/{ clientId }/{ fileName }");
                return azureBlob.GetFileUrl($"DashboardDesigner/{ userId ?? "-1" }/{ clientId }/{ fileName }");
            }

        }

        /// <summary>
        /// Returns true only when a local file existed and was deleted. A missing file, or a delete
        /// that throws, returns false. The blob branch returns DeletefromBlob's result.
        /// </summary>
        public static bool DeleteImage(AzureBlobResponse azureBlobSettings, string clientId, string userId, string fileName, string directoryName)

        {
            if (azureBlobSettings == null)
            {
                string path = GetPathWithinCache(Path.Combine(GetClientPath(userId, clientId), directoryName, fileName));
                if (File.Exists(path))
                {
                    try
                    {
                        File.Delete(path);
                        return true;
                    }
                    catch (Exception ex)
                    {
                        BaseLogHandler.LogError(ex.Message, true, ex, System.Reflection.MethodInfo.GetCurrentMethod());
                    }
                }
                return false;
            }
            else
            {
                return new AzureBlobHelper(azureBlobSettings.ConnectionString, azureBlobSettings.AzureBlobStorageContainerName, azureBlobSettings.AzureBlobStorageUri).DeletefromBlob($"DashboardDesigner/{ userId ?? "-1" }/{ clientId }/{ directoryName }/{ fileName }");
            }
        }

        public static DateTime GetLastModifedDateTimeforDraft(AzureBlobResponse azureBlobSettings, string userId, string clientId)
        {
            // GetClientPath runs before the backend check, so a null clientId throws even when
            // Azure settings are supplied.
            var path = GetClientPath(userId, clientId);
            if (azureBlobSettings != null)
            {
                return new AzureBlobHelper(azureBlobSettings.ConnectionString, azureBlobSettings.AzureBlobStorageContainerName, azureBlobSettings.AzureBlobStorageUri).GetLastModifiedTime($"DashboardDesigner/{userId ?? "-1" }/{ clientId }");
            }
            else if (Directory.Exists(GetPathWithinCache(path)))
            {
                var directory = new DirectoryInfo(path);

                // Only top-level files are considered, and the extension is lower-cased first, so
                // ".JSON" also counts; the newest by UTC last-write time wins.
                var jsonInfo = directory.GetFiles().Where(i => i.Extension.ToLowerInvariant() == ".json").OrderByDescending(f => f.LastWriteTimeUtc).FirstOrDefault();

                if (jsonInfo == null)
                {
                    // DateTime.MinValue signals "no draft" both here and when the folder is
                    // missing.
                    return DateTime.MinValue;
                }

                return jsonInfo.LastWriteTimeUtc;
            }

            return DateTime.MinValue;
        }

        public static string GetClientPath(string userId, string clientId)
        {
            // Unlike GetCachedFilePath, there is no trailing separator, and a null clientId makes
            // Path.Combine throw.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DesignTimeCache", userId ?? "-1", clientId);
        }

        /// <summary>
        /// Validates a path but returns the caller's original string, not the normalized one, so
        /// callers keep relative or unnormalized forms.
        /// </summary>
        private static string GetPathWithinCache(string path)
        {
            // The root always ends with exactly one separator, so a sibling folder such as
            // "DesignTimeCacheOld" does not match the prefix. The cache root itself, written
            // without a trailing separator, is rejected too.
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DesignTimeCache")).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // GetFullPath collapses ".." segments first. For example, userId "-1" with clientId
            // "../../x" resolves to a path beside DesignTimeCache and throws below.
            string fullPath = Path.GetFullPath(path);
            // The comparison ignores case, which matches case-insensitive Windows file systems.
            if (!fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                throw new UnauthorizedAccessException("The path is outside the design-time cache folder.");
            }
            return path;
        }
    }
}

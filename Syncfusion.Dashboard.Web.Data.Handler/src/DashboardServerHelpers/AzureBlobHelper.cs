// Stand-in: replaces the Azure Blob Storage client of the dashboard server (Azure cannot be reached here).
// The container is a local folder, {temp}/AzureBlob/{container}; blob names are paths inside it.
namespace Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Keeps design-time files as blobs of a container.
    /// </summary>
    public class AzureBlobHelper
    {
        private readonly string root;

        private readonly string uri;

        /// <summary>
        /// Initializes a new instance of the AzureBlobHelper class for a container.
        /// </summary>
        public AzureBlobHelper(string connectionString, string containerName, string uri)
        {
            this.root = ContainerFolder(containerName);
            this.uri = uri;
        }

        public void UploadText(string data, string path, string dt)
        {
            string file = this.BlobFile(path);
            File.WriteAllText(file, data);
            if (dt != null)
            {
                File.SetLastWriteTimeUtc(file, DateTime.Parse(dt, null, System.Globalization.DateTimeStyles.AdjustToUniversal));
            }
        }

        public string DownloadToText(string path)
        {
            return File.ReadAllText(this.BlobFile(path));
        }

        public MemoryStream DownloadToStream(string path)
        {
            return new MemoryStream(File.ReadAllBytes(this.BlobFile(path)));
        }

        public void UploadFromStream(Stream stream, string path)
        {
            stream.Position = 0;
            using (FileStream file = File.Create(this.BlobFile(path)))
            {
                stream.CopyTo(file);
            }
        }

        public string GetFileUrl(string path)
        {
            return (this.uri ?? string.Empty).TrimEnd('/') + "/" + path.TrimStart('/');
        }

        public bool DeletefromBlob(string path)
        {
            string file = this.BlobFile(path);
            bool exists = File.Exists(file);
            File.Delete(file);
            return exists;
        }

        /// <summary>
        /// Lists the names of the blobs under a prefix.
        /// </summary>
        public List<string> GetAllblobFiles(string connectionString, string containerName, string prefix)
        {
            string folder = Path.Combine(ContainerFolder(containerName), prefix.Trim('/'));
            return Directory.Exists(folder) ? Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Select(Path.GetFileName).ToList() : new List<string>();
        }

        /// <summary>
        /// Gets the newest change time of the blobs under a prefix.
        /// </summary>
        public DateTime GetLastModifiedTime(string prefix)
        {
            string folder = Path.Combine(this.root, prefix.Trim('/'));
            return Directory.Exists(folder) ? Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Select(File.GetLastWriteTime).DefaultIfEmpty(DateTime.MinValue).Max() : DateTime.MinValue;
        }

        private static string ContainerFolder(string containerName)
        {
            return Path.Combine(Path.GetTempPath(), "AzureBlob", containerName ?? string.Empty);
        }

        private string BlobFile(string path)
        {
            string file = Path.Combine(this.root, path.Trim('/'));
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            return file;
        }
    }
}

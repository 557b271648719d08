// Stand-in: replaces the outside zip library's ZipArchive and ZipArchiveItem (Syncfusion.Compression.Zip),
// handing on to the framework's System.IO.Compression. Items are held in memory; item names use '/'.
namespace Syncfusion.Compression.Zip
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Framework = System.IO.Compression;

    /// <summary>
    /// A zip archive read into memory, changed item by item, and saved to a stream.
    /// </summary>
    public class ZipArchive : IDisposable
    {
        private readonly List<ZipArchiveItem> items = new List<ZipArchiveItem>();

        private Stream openedStream;

        /// <summary>
        /// Gets the items of the archive.
        /// </summary>
        public ZipArchiveItem[] Items
        {
            get { return this.items.ToArray(); }
        }

        /// <summary>
        /// Reads the items of the zip in a stream.
        /// </summary>
        /// <param name="stream">The zip data</param>
        /// <param name="closeStream">Whether the stream is closed with the archive (it stays open until then)</param>
        public void Open(Stream stream, bool closeStream)
        {
            this.openedStream = closeStream ? stream : null;
            using (Framework.ZipArchive zip = new Framework.ZipArchive(stream, Framework.ZipArchiveMode.Read, true))
            {
                foreach (Framework.ZipArchiveEntry entry in zip.Entries.Where(i => !i.FullName.EndsWith("/")))
                {
                    using (Stream data = entry.Open())
                    {
                        this.AddItem(entry.FullName, data, false, FileAttributes.Normal);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the items of a zip file.
        /// </summary>
        /// <param name="path">The zip file</param>
        public void Open(string path)
        {
            using (Stream file = File.OpenRead(path))
            {
                this.Open(file, false);
            }
        }

        /// <summary>
        /// Adds an item with the data of a stream, read from its current position.
        /// </summary>
        public void AddItem(string itemName, Stream data)
        {
            this.AddItem(itemName, data, false, FileAttributes.Normal);
        }

        /// <summary>
        /// Adds an item with the data of a stream, read from its current position.
        /// </summary>
        /// <param name="itemName">The item's path in the archive</param>
        /// <param name="data">The data</param>
        /// <param name="closeStream">Whether the stream is closed once copied</param>
        /// <param name="attributes">The file attributes (kept as the entry's external attributes)</param>
        public void AddItem(string itemName, Stream data, bool closeStream, FileAttributes attributes)
        {
            MemoryStream copy = new MemoryStream();
            data.CopyTo(copy);
            copy.Position = 0;
            if (closeStream)
            {
                data.Dispose();
            }

            this.items.Add(new ZipArchiveItem(itemName.Replace('\\', '/'), copy, attributes));
        }

        /// <summary>
        /// Adds a copy of an item of another archive.
        /// </summary>
        public void AddItem(ZipArchiveItem item)
        {
            long position = item.DataStream.Position;
            item.DataStream.Position = 0;
            this.AddItem(item.ItemName, item.DataStream, false, item.Attributes);
            item.DataStream.Position = position;
        }

        /// <summary>
        /// Replaces the data of the item with the given name, or adds it.
        /// </summary>
        public void UpdateItem(string itemName, byte[] data)
        {
            ZipArchiveItem item = this.items.FirstOrDefault(i => i.ItemName == itemName.Replace('\\', '/'));
            if (item == null)
            {
                this.AddItem(itemName, new MemoryStream(data), true, FileAttributes.Normal);
            }
            else
            {
                item.DataStream = new MemoryStream(data);
            }
        }

        /// <summary>
        /// Writes the archive as zip to a stream.
        /// </summary>
        /// <param name="stream">The target</param>
        /// <param name="closeStream">Whether the stream is closed after writing</param>
        public void Save(Stream stream, bool closeStream)
        {
            using (Framework.ZipArchive zip = new Framework.ZipArchive(stream, Framework.ZipArchiveMode.Create, !closeStream))
            {
                foreach (ZipArchiveItem item in this.items)
                {
                    Framework.ZipArchiveEntry entry = zip.CreateEntry(item.ItemName);
                    entry.ExternalAttributes = (int)item.Attributes;
                    using (Stream target = entry.Open())
                    {
                        long position = item.DataStream.Position;
                        item.DataStream.Position = 0;
                        item.DataStream.CopyTo(target);
                        item.DataStream.Position = position;
                    }
                }
            }
        }

        /// <summary>
        /// Releases the items' data.
        /// </summary>
        public void Dispose()
        {
            this.items.ForEach(i => i.DataStream.Dispose());
            this.items.Clear();
            this.openedStream?.Dispose();
        }
    }

    /// <summary>
    /// An item (file) of a zip archive.
    /// </summary>
    public class ZipArchiveItem
    {
        internal ZipArchiveItem(string itemName, Stream dataStream, FileAttributes attributes)
        {
            this.ItemName = itemName;
            this.DataStream = dataStream;
            this.Attributes = attributes;
        }

        /// <summary>
        /// Gets the item's path in the archive.
        /// </summary>
        public string ItemName { get; private set; }

        /// <summary>
        /// Gets the item's data.
        /// </summary>
        public Stream DataStream { get; internal set; }

        internal FileAttributes Attributes { get; private set; }
    }
}

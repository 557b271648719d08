/*
 * Holds memory streams with a parallel list of names at matching indexes and walks them with a
 * cursor. The cursor starts at -1, so call MoveNext before reading the current stream or name;
 * ResetMoveCounter rewinds it. Dispose disposes each stream and drops the names.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

namespace Syncfusion.Dashboard.Web.Serialization.Utility
{
    public class StreamCollection : Collection<MemoryStream>, System.IDisposable
    {
        public List<string> Names { get; private set; }

        public StreamCollection()
        {
            counter = -1;
            this.Names = new List<string>();
        }

        /// <summary>
        /// A null or empty name skips the stream as well, keeping Names and the items the same
        /// length.
        /// </summary>
        public void Add(string name, MemoryStream stream)
        {
            if (!string.IsNullOrEmpty(name))
            {
                base.Add(stream);
                Names.Add(name);
            }
        }

        int counter;
        public bool MoveNext()
        {
            counter++;
            // Once the cursor passes the end, the current accessors return null.
            return counter < this.Count;
        }

        public void ResetMoveCounter()
        {
            counter = -1;
        }

        public string GetCurrentStreamName()
        {
            if (counter < Names.Count)
                return Names[counter];
            else
                return null;
        }

        public MemoryStream GetCurrentStream()
        {
            if (counter < this.Count)
                return this[counter];
            else
                return null;
        }

        public void Dispose()
        {
            this.Names = null;
            counter = -1;
            foreach (var item in this)
            {
                item.Dispose();
            }
        }
    }
}

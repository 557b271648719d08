using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Represents the properties for file connection.
    /// </summary>
    public class FileProperties : INotifyPropertyChanged, ICloneable<FileProperties>
    {
        private string filePath;

        /// <summary>
        /// Occurs when a property of this instance has been changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the first path of the file.
        /// </summary>
        public string FilePath
        {
            get
            {
                // Only the first entry of the semicolon-separated list is returned. After setting
                // "a.csv;b.csv" this reads "a.csv", while GetFilePaths yields both.
                return GetFilePaths().FirstOrDefault();
            }
            set
            {
                // PropertyChanged is raised only when the stored string actually changes.
                // Assigning the same value again raises nothing.
                if (filePath != value)
                {
                    filePath = value;
                    OnPropertyChanged("FilePath");
                }
            }
        }

        /// <summary>
        /// Gets or sets the filter for the file extension.
        /// </summary>
        public string ExtensionFilter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether multiple file selection is supported.
        /// </summary>
        public bool MultiSelect { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the existence of the file should be checked before connection creation.
        /// </summary>
        public bool CheckIfExists { get; set; }

        /// <summary>
        /// Creates a copy of the instance.
        /// </summary>
        public FileProperties Clone()
        {
            return new FileProperties
            {
                CheckIfExists = this.CheckIfExists,
                ExtensionFilter = this.ExtensionFilter,
                FilePath = this.filePath,
                MultiSelect = this.MultiSelect
            };
        }

        /// <summary>
        /// Gets all the file paths of this instance.
        /// </summary>
        public IEnumerable<string> GetFilePaths()
        {
            if (this.filePath!=null)
                {
                    // Split keeps empty entries, so "a;;b" or a trailing ";" yields empty strings.
                    // An empty path yields one empty string, not an empty sequence.
                    IEnumerable<string> filePaths= this.filePath.Split(";".ToCharArray());
                return filePaths;
                }
                // A null path gives an empty sequence, which makes FilePath return null.
                return Enumerable.Empty<string>();

           
        }

        void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged!=null)
            {
            this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

            }
        }
    }
}

/*
 * Describes a filter link from a source column to a target column in a target data source, with an
 * edit flag and a display name for the target source. Every property setter raises PropertyChanged
 * with its own name, so a bound editor stays in step. The lists of candidate columns and data
 * sources, and the three Temp values, are marked XmlIgnore. Only the chosen source column, target
 * column, target data source, its name and IsEdit go into XML output.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml.Serialization;
namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Represents the FilterShell class
    /// </summary>
    [Serializable]
    public class FilterShell : INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// None of these fields is initialized, so each one stays null or false until its setter
        /// runs.
        /// </summary>
        private bool isEdit;
        private ColumnAliasPair sourceColumn;
        private ObservableCollection<ColumnAliasPair> sourceColumns;
        private ColumnAliasPair targetColumn;
        private ObservableCollection<ColumnAliasPair> targetColumns;
        private string targetDataSource;
        private string targetDataSourceName;
        private ObservableCollection<string> targetDataSources;
        private ColumnAliasPair tempSourceColumn;
        private ColumnAliasPair tempTargetColumn;
        private string tempTargetDataSource;

        #endregion

        #region Implementation

        #region Public Properties

        public bool IsEdit
        {
            get
            {
                return isEdit;
            }

            set
            {
                isEdit = value;
                OnPropertyChanged("IsEdit");
            }
        }

        /// <summary>
        /// Serialized to XML, unlike the SourceColumns list it is normally picked from.
        /// </summary>
        public ColumnAliasPair SourceColumn
        {
            get
            {
                return sourceColumn;
            }
            set
            {
                sourceColumn = value;
                OnPropertyChanged("SourceColumn");
            }
        }

        /// <summary>
        /// XmlIgnore keeps this list out of XML output. On an instance read back from XML it stays
        /// null until code assigns it.
        /// </summary>
        [XmlIgnore]
        public ObservableCollection<ColumnAliasPair> SourceColumns
        {
            get
            {
                return sourceColumns;
            }
            set
            {
                sourceColumns = value;
                OnPropertyChanged("SourceColumns");
            }
        }

        public ColumnAliasPair TargetColumn
        {
            get
            {
                return targetColumn;
            }
            set
            {
                targetColumn = value;
                OnPropertyChanged("TargetColumn");
            }
        }

        /// <summary>
        /// Excluded from XML in the same way as SourceColumns. It is null after deserialization
        /// until it is set.
        /// </summary>
        [XmlIgnore]
        public ObservableCollection<ColumnAliasPair> TargetColumns
        {
            get
            {
                return targetColumns;
            }
            set
            {
                targetColumns = value;
                OnPropertyChanged("TargetColumns");
            }
        }

        public string TargetDataSource
        {
            get
            {
                return targetDataSource;
            }
            set
            {
                targetDataSource = value;
                OnPropertyChanged("TargetDataSource");
            }
        }

        public string TargetDataSourceName
        {
            get
            {
                return targetDataSourceName;
            }
            set
            {
                targetDataSourceName = value;
                OnPropertyChanged("TargetDataSourceName");
            }
        }

        /// <summary>
        /// These data source names are not serialized. Only the single TargetDataSource and its
        /// TargetDataSourceName are written.
        /// </summary>
        [XmlIgnore]
        public ObservableCollection<string> TargetDataSources
        {
            get
            {
                return targetDataSources;
            }
            set
            {
                targetDataSources = value;
                OnPropertyChanged("TargetDataSources");
            }
        }

        /// <summary>
        /// Held next to SourceColumn but never written to XML, so its value is lost on a save and
        /// reload.
        /// </summary>
        [XmlIgnore]
        public ColumnAliasPair TempSourceColumn
        {
            get
            {
                return tempSourceColumn;
            }
            set
            {
                tempSourceColumn = value;
                OnPropertyChanged("TempSourceColumn");
            }
        }

        /// <summary>
        /// Like TempSourceColumn, this value lives only in memory.
        /// </summary>
        [XmlIgnore]
        public ColumnAliasPair TempTargetColumn
        {
            get
            {
                return tempTargetColumn;
            }
            set
            {
                tempTargetColumn = value;
                OnPropertyChanged("TempTargetColumn");
            }
        }

        /// <summary>
        /// Not serialized. The persisted counterpart is TargetDataSource.
        /// </summary>
        [XmlIgnore]
        public string TempTargetDataSource
        {
            get
            {
                return tempTargetDataSource;
            }
            set
            {
                tempTargetDataSource = value;
                OnPropertyChanged("TempTargetDataSource");
            }
        }

        #endregion

        /// <summary>
        /// Occurs when a property value changes
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Raises only when a handler is attached. Every setter in this class calls it after
        /// storing the new value.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}

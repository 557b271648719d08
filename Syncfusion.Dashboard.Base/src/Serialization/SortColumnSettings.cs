/*
 * Holds sort settings for a column: direction, custom order, field info, a measure name with its
 * summary type, a reordered list of item names and the highest reordered index. Only
 * ReorderedListItems raises PropertyChanged. The auto-properties change silently, so a bound view
 * sees them only after a refresh. OnPropertyChanged is public, so callers can raise a notification
 * for any property name.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Data.Common;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Represents the SortColumnSettings class
    /// </summary>
    public class SortColumnSettings : INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Null until assigned.
        /// </summary>
        private ObservableCollection<String> reorderedListItems;

        #endregion

        #region Implementaion

        #region Public Properties

        /// <summary>
        /// Gets or sets the CustomSortOrder
        /// </summary>
        public CustomSortOrder CustomSortOrder { get; set; }

        /// <summary>
        /// Gets or sets the SortDirection
        /// </summary>
        public SortDirection SortDirection { get; set; }

        /// <summary>
        /// Gets or sets the ColumnInfo
        /// </summary>
        public FieldInfo ColumnInfo { get; set; }

        public string FieldMeasureName { get; set; }

        public SummaryType FieldSummaryType { get; set; }

        public ObservableCollection<String> ReorderedListItems
        {
            get
            {
                return reorderedListItems;
            }

            set
            {
                reorderedListItems = value;
                // Fires only when the collection is replaced. Adding or moving items inside it
                // raises the collection's own CollectionChanged instead.
                OnPropertyChanged("ReorderedListItems");
            }
        }

        /// <summary>
        /// Gets or sets the MaxReorderedIndex
        /// </summary>
        public int MaxReorderedIndex { get; set; }


        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}

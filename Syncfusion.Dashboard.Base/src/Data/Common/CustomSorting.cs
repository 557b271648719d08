/*
 * Holds one field's custom sort settings and copies them through Clone. Only ReorderedListItems
 * raises PropertyChanged when set; the other properties are auto-properties that change without
 * notice. Clone builds a new CustomSorting from the current values, assigning ColumnInfo as is,
 * and gives the clone its own collection of the reordered items.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Syncfusion.Dashboard.Base.Serialization;

namespace Syncfusion.Dashboard.Base.Data.Common
{
    public class CustomSorting : INotifyPropertyChanged
    {
        ObservableCollection<string> reorderedListItems;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Called only from the ReorderedListItems setter; it does nothing when no handler is
        /// attached.
        /// </summary>
        void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public CustomSortOrder CustomSortOrder { get; set; }

        public SortDirection CustomSortDirection { get; set; }

        public ObservableCollection<string> ReorderedListItems
        {
            get
            {
                return reorderedListItems;
            }
            set
            {
                reorderedListItems = value;
                // Raised on each assignment, even of the same collection; adds and removes inside
                // the collection surface only through its own CollectionChanged event.
                OnPropertyChanged("ReorderedListItems");
            }
        }
        public string FieldMeasureName { get; set; }

        public SummaryType FieldSummaryType { get; set; }

        public FieldInfo ColumnInfo { get; set; }

        public int MaxReorderedIndex { get; set; }

        /// <summary>
        /// Returns object, so callers cast the result back to CustomSorting.
        /// </summary>
        public object Clone()
        {
            CustomSorting cloneSortObject = new CustomSorting()
            {
                ColumnInfo = this.ColumnInfo != null ? this.ColumnInfo : null,
                CustomSortDirection = this.CustomSortDirection,
                CustomSortOrder = this.CustomSortOrder,
                FieldMeasureName = this.FieldMeasureName,
                FieldSummaryType = this.FieldSummaryType,
                MaxReorderedIndex = this.MaxReorderedIndex
            };
            // ReorderedListItems starts null, and a null list stays null in the clone. An empty list
            // leaves the clone's list null rather than empty.
            if (this.ReorderedListItems != null && this.ReorderedListItems.Count > 0)
            {
                // A new collection, so later adds or removes on either object's list leave the
                // other's list untouched.
                cloneSortObject.ReorderedListItems = new ObservableCollection<string>();
                foreach (string item in this.ReorderedListItems) 
                {
                    // String.Clone returns the same instance; since strings are immutable, sharing
                    // them lets no edit cross lists.
                    cloneSortObject.ReorderedListItems.Add(item.Clone() as string);
                }
            }
            return cloneSortObject;

        }
    }
}

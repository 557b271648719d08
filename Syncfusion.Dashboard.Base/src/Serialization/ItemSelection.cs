/*
 * Records a selection made on a dashboard item: the column, a filter type, the row, point and
 * series indices, the selected indexes, and the selected item strings and date display strings.
 * SelectedIndices is an input-only alias. Setting it to a non-null list makes that list
 * SelectedIndexes, and ShouldSerializeSelectedIndices returns false, so the alias is read but
 * never written back. Clone produces an independent copy whose lists are separate from this
 * instance's lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Syncfusion.Dashboard.Base.Serialization
{
    public class ItemSelection : ICloneable
    {
        private string columnName;
        /// <summary>
        /// New selections default to "Include" until FilterType is assigned.
        /// </summary>
        private string filterType = "Include";
        private int rowIndex;
        private List<int> selectedIndexes = new List<int>();
        private List<string> selectedItems = new List<string>();
        private List<string> selectedDisplayDateItems = new List<string>();
        /// <summary>
        /// Unlike the other lists, this one starts null and is filled only by the SelectedIndices
        /// setter.
        /// </summary>
        private List<int> selectedIndices;

        public string Name { get; set; }
        public int PointIndex { get; set; }
        public int SeriesIndex { get; set; }
        public bool IsStdDateTime { get; set; }

        public string FilterType
        {
            get
            {
                return filterType;
            }

            set
            {
                filterType = value;
            }
        }

        public string ColumnName
        {
            get
            {
                return columnName;
            }

            set
            {
                columnName = value;
            }
        }

        public int RowIndex
        {
            get
            {
                return rowIndex;
            }

            set
            {
                rowIndex = value;
            }
        }

        public List<int> SelectedIndexes
        {
            get
            {
                return selectedIndexes;
            }

            set
            {
                selectedIndexes = value;
            }
        }

        public List<int> SelectedIndices
        {
            get
            {
                return selectedIndices;
            }

            set
            {
                selectedIndices = value;
                // A null assignment leaves SelectedIndexes as it was. A non-null list becomes
                // SelectedIndexes itself, not a copy, so adding 3 through either property shows up
                // in both.
                if (selectedIndices != null)
                {
                    selectedIndexes = selectedIndices;
                }
            }
        }

        public List<string> SelectedItems
        {
            get
            {
                return selectedItems;
            }

            set
            {
                selectedItems = value;
            }
        }
        public List<string> SelectedDisplayDateItems
        {
            get
            {
                return selectedDisplayDateItems;
            }

            set
            {
                selectedDisplayDateItems = value;
            }
        }

        #region ICloneable Members

        /// <summary>
        /// Reads Count on SelectedItems, SelectedDisplayDateItems and SelectedIndexes, so all three
        /// must be non-null when it runs.
        /// </summary>
        public object Clone()
        {
            // The copy's lists start empty from the field initializers and are filled below. Its
            // SelectedIndices stays null.
            var s = new ItemSelection
                                {
                                    FilterType = FilterType,
                                    IsStdDateTime = IsStdDateTime,
                                    ColumnName = ColumnName,
                                    PointIndex = PointIndex,
                                    SeriesIndex = SeriesIndex,
                                    Name = Name,
                                    RowIndex = RowIndex
                                };

            if (SelectedItems.Count > 0)
            {
                // string.Clone returns the same instance, so the strings are shared, but the copy
                // gets its own list.
                s.SelectedItems.AddRange(SelectedItems.Select(i => i.Clone() as string));
            }

            if (SelectedDisplayDateItems.Count > 0)
            {
                s.SelectedDisplayDateItems.AddRange(SelectedDisplayDateItems.Select(i => i.Clone() as string));
            }

            if (SelectedIndexes.Count > 0)
            {
                // Ints are copied by value, so changes to either SelectedIndexes list do not
                // affect the other.
                s.SelectedIndexes.AddRange(SelectedIndexes);
            }

            return s;
        }

        #endregion

        /// <summary>
        /// The XmlSerializer ShouldSerialize pattern: returning false keeps SelectedIndices out of
        /// the output. EditorBrowsable hides this method from IntelliSense.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeSelectedIndices()
        {
            return false;
        }
    }
}

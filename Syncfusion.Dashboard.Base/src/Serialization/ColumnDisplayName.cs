using System;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// <c>ColumnDisplayName</c> class is used to display the column Name in grid in display name dialog/custom legend dialog.
    /// this is contain the DisplayName,Name,CaptionName  and Alias properties.
    /// </summary>
    public class ColumnDisplayName : ICloneable
    {
        #region Public Properties
        private string alias;
        /// <summary>
        /// Gets or sets the alias.
        /// [Deprecated Version : This property is Obsolete, In M_2_1 use "Caption" value].
        /// </summary>        
        public string Alias
        {
            get { return alias; }
            set
            {
                alias = value;
                // A non-null value is moved into Caption and the field is cleared. Alias therefore
                // always reads back as null, and the value lives only in Caption.
                if (value != null)
                {
                    this.Caption = value;
                    alias = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets the Caption.
        /// </summary>
        public string Caption { get; set; }

        private string columnKey;

        /// <summary>
        /// Gets or sets the column key. 
        /// [Deprecated Version : This property is Obsolete, In M_2_1 use "UniqueColumnName" value].
        /// </summary>        
        public string ColumnKey
        {
            get { return columnKey; }
            set
            {
                columnKey = value;
                // This works the same way as Alias. ColumnKey always reads null, and the value is
                // kept in UniqueColumnName.
                if (value != null)
                {
                    this.UniqueColumnName = value;
                    columnKey = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ColumnDisplayName" /> is edited.
        /// </summary>
        /// <value><c>true</c> if this instance is edited; otherwise, <c>false</c>.</value>
        public bool IsEdited { get; set; }

        /// <summary>
        /// Gets or sets the name of the unique column.
        /// </summary>
        public string UniqueColumnName { get; set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>        
        public object Clone()
        {
            // Alias and ColumnKey are not copied. Both always read null, so nothing is lost.
            return new ColumnDisplayName()
            {
                UniqueColumnName = UniqueColumnName,
                Caption = Caption,
                DisplayName = DisplayName,
                IsEdited = IsEdited
            };
        }
        #endregion
    }
}

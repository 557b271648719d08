using System;
using System.Collections.ObjectModel;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// ColumnAliasPair is used to map the column names.
    /// the column names in received data may or may not contain user friendly caption names,
    /// so  we can map the column names to user friendly names using this class.
    /// </summary>
    [Serializable]
    public class ColumnAliasPair : ICloneable
    {
        #region Internal Property

        /// <summary>
        /// Starts empty, so Children is never null on a new instance.
        /// </summary>
        ObservableCollection<ColumnAliasPair> children = new ObservableCollection<ColumnAliasPair>();
        #endregion

        #region Public Property
        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        /// <value>The caption of the column.</value>
        public string Caption { get; set; }

        /// <summary>
        /// Gets or sets the children.
        /// </summary>
        /// <value>The children.</value>
        public ObservableCollection<ColumnAliasPair> Children
        {
            get { return children; }
            set { children = value; }
        }

        /// <summary>
        /// Gets or sets the name of the unique column.
        /// </summary>
        public string UniqueColumn { get; set; }
        #endregion

        #region Public Methods

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>        
        public object Clone()
        {
            // Copies only Caption and UniqueColumn. The clone gets its own empty Children, so the
            // tree below this node is not copied.
            return new ColumnAliasPair() { Caption = Caption, UniqueColumn = UniqueColumn };
        }

        /// <summary>
        /// Returns the caption of column alias pair.
        /// </summary>
        /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
        public override string ToString()
        {
            // Returns null while Caption is unset.
            return Caption;
        }
        #endregion
    }
}

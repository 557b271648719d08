/*
 * Ties a row index to the values selected in that row.
 */
using System.Collections.Generic;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Selection information of a row
    /// </summary>
    public class SelectedRow
    {
        /// <summary>
        /// row index
        /// </summary>
        public int Row { get; set; }

        /// <summary>
        /// Starts as an empty list. Assigning replaces the list rather than copying its entries.
        /// </summary>
        private List<SelectedRowValue> rowValue = new List<SelectedRowValue>();
        public List<SelectedRowValue> RowValue
        {
            get
            {
                return rowValue;
            }

            set
            {
                rowValue = value;
            }
        }
    }
}

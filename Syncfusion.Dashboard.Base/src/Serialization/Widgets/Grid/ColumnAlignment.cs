using System;
using System.Xml.Serialization;

namespace Syncfusion.Dashboard.Base.Serialization.Widgets.Grid
{
    /// <summary>
    /// Class that defines the alignment of columns in Gridcontrol
    /// </summary>
    public class ColumnAlignment : ICloneable
    {
        private string caption;
        private string uniqueColumnName;

        /// <summary>
        /// Gets or sets value indicating the caption of column
        /// </summary>
        public string Caption
        {
            get
            {
                return this.caption;
            }

            set
            {
                this.caption = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicating the unique column name to identify the column
        /// </summary>
        public string UniqueColumnName
        {
            get
            {
                return this.uniqueColumnName;
            }

            set
            {
                this.uniqueColumnName = value;
            }
        }

        /// <summary>
        /// Gets or sets the text alignment
        /// </summary>
        public string TextAlign { get; set; }

        /// <summary>
        /// Gets or sets value indicating the header alignment
        /// </summary>
        public string HeaderAlign { get; set; }

        /// <summary>
        /// Method to calculate clone object
        /// </summary>
        /// <returns>Clone</returns>
        public object Clone()
        {
            // A shallow copy; all four members are strings, so the clone shares no changeable
            // state with the original.
            return new ColumnAlignment { Caption = this.Caption, TextAlign = this.TextAlign, HeaderAlign = this.HeaderAlign, UniqueColumnName = this.UniqueColumnName };
        }
    }
}

using System;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Holds the values alias and uniqueColumnName
    /// </summary>
    public class HeaderAliasPair : ICloneable
    {
        private string header;

        /// <summary>
        /// Gets/sets the Alias
        /// </summary>
       
        public string Alias { get; set; }

        /// <summary>
        /// Gets or sets the column type of the column
        /// </summary>
        public string ColumnType { get; set; }

        /// <summary>
        /// Gets/sets the Header
        /// </summary>
        public string Header
        {
            get { return header; }
            set 
            { 
                // The legacy Header is copied into UniqueColumnName and cleared, so the getter
                // always returns null and the old name is never written back.
                header = value;
                if(value !=null)
                {
                    this.UniqueColumnName = value;
                    this.header = null;
                }
            }
        }

        /// <summary>
        /// Gets/sets the UniqueColumnName
        /// </summary>
        public string UniqueColumnName { get; set; }

        public object Clone()
        {
            // Header always copies as null, so the UniqueColumnName assignment after it decides
            // the value.
            return new HeaderAliasPair
            {
                Header = this.Header,
                Alias = this.Alias,
                UniqueColumnName=this.UniqueColumnName,
                ColumnType=this.ColumnType
            };
        }

        public override string ToString()
        {
            // Returns null when no Alias is set.
            return this.Alias;
        }
    }
}

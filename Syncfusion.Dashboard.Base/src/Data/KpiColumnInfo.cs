using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Syncfusion.Dashboard.Base.Data
{   
    /// <summary>
    /// Describes one KPI column. Type is the legacy alias that is read in, and SummaryType is the
    /// one written out.
    /// </summary>
    public class KpiColumnInfo
    {        
        /// <summary>
        /// Gets or sets the KPI formatted expression for total.
        /// </summary>
        /// <value>
        /// The KPI formatted expression for total.
        /// </value>
        public KeyValuePair<string, string> KpiFormattedExpressionForTotal { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is expression.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is expression; otherwise, <c>false</c>.
        /// </value>
        public bool IsExpression { get; set; }

        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        /// <value>
        /// The key.
        /// </value>
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets the type of the summary.
        /// </summary>
        /// <value>
        /// The type of the summary.
        /// </value>
        public SummaryType SummaryType { get; set; }

        private SummaryType type;

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public SummaryType Type
        {
            get
            {
                return this.type;
            }
            set 
            {
                this.type = value;
                // None is not copied over, so an older default does not wipe out a SummaryType
                // that was already set.
                if (this.type != SummaryType.None)
                {
                    SummaryType = this.type;
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the name of the unique colum.
        /// </summary>
        /// <value>
        /// The name of the unique colum.
        /// </value>
        public string UniqueColumName { get; set; }        

        /// <summary>
        /// Keeps Type from being written out, so saved data carries only SummaryType.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeType()
        {
            return false;
        }       

        /// <summary>
        /// Clones this instance.
        /// </summary>
        public KpiColumnInfo Clone()
        {
            // This is a shallow copy, but its fields are only strings, enums and a value-type
            // pair, so the clone shares no mutable state.
            KpiColumnInfo clone = (KpiColumnInfo)this.MemberwiseClone();
            // KeyValuePair is a struct and MemberwiseClone already copies it, so this line
            // reassigns an equal value.
            clone.KpiFormattedExpressionForTotal = new KeyValuePair<string, string>(this.KpiFormattedExpressionForTotal.Key, this.KpiFormattedExpressionForTotal.Value);
            return clone;
        }
    }
}

using System;
using System.Collections.Generic;

namespace Syncfusion.Dashboard.Base.Filter
{
    /// <summary>
    /// Measure (number) filter of a column.
    /// </summary>
    public class MeasureFilters : ICloneable
    {
        #region Private Members
        /// <summary>
        /// The list starts empty. A setter may replace it with null, which Clone keeps.
        /// </summary>
        private List<double> values = new List<double>();
        #endregion

        #region Public Properties

        public string ColumnFullName { get; set; }

        public NumberFilterOption Conditions { get; set; }

        public bool IsNullPresent { get; set; }

        /// <summary>
        /// Values the condition compares with; two for the between conditions.
        /// </summary>
        public List<double> Values
        {
            get { return values; }
            set { values = value; }
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// The values go into a new list, so changing the clone's Values leaves this instance
        /// alone.
        /// </summary>
        public object Clone()
        {
            return new MeasureFilters
            {
                ColumnFullName = ColumnFullName,
                Conditions = Conditions,
                IsNullPresent = IsNullPresent,
                Values = Values != null ? new List<double>(Values) : null
            };
        }

        #endregion
    }
}

using System.Collections.Generic;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos
{

    /// <summary>
    /// Specifies Measure Condition
    /// </summary>
    public partial class MeasureCondition
    {
        /// <summary>
        /// Specifies ColumnName property
        /// </summary>
        public string ColumnName { get; set; }

        /// <summary>
        /// Specifies the condition based on which the filtering is happening
        /// </summary>
        public string Conditions { get; set; }

        /// <summary>
        /// Starts empty so filters with no values serialize as an empty list rather than null.
        /// </summary>
        private List<double> values = new List<double>();
        /// <summary>
        /// Specifies passed values in filteringcollection
        /// </summary>
        public List<double> Values
        {
            get
            {
                return values;
            }
            set
            {
                values = value;
            }
        }
    }
}

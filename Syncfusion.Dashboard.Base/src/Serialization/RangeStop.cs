using System.Collections.Generic;
using System.Linq;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Class that holds the selected range value from range slider
    /// </summary>
    public class RangeSettings
    {
        /// <summary>
        /// Starts empty so a loaded range with no values still gives an empty list, not null,
        /// unless a caller sets null.
        /// </summary>
        private List<double> value = new List<double>();

        /// <summary>
        /// Gets or sets the conditions
        /// </summary>
        public Syncfusion.Dashboard.Base.Filter.NumberFilterOption Conditions { get; set; }

        /// <summary>
        /// Gets or sets the header name of the column from which the ranges are selected
        /// </summary>
        public string HeaderName { get; set; }

        /// <summary>
        /// Gets or sets the index of range value selected when the slider is single ended
        /// </summary>
        public int SelectedIndex { get; set; }

        /// <summary>
        /// Gets or sets the values selected in range slider
        /// </summary>
        public List<double> Value
        {
            get
            {
                return this.value;
            }

            // Stores the given list by reference, null included.
            set
            {
                this.value = value;
            }
        }
    }

    /// <summary>
    /// Class that contains the properties of RangStops
    /// </summary>
    public class RangeStopsSettings
    {
        /// <summary>
        /// Gets or sets value indicating maximum value
        /// </summary>
        public double Maximum { get; set; }

        /// <summary>
        /// Gets or sets value indicating minimum value
        /// </summary>
        public double Minimum { get; set; }

        /// <summary>
        /// Gets or sets value indicating neutral end value
        /// </summary>
        public double NeutralEnd { get; set; }

        /// <summary>
        /// Gets or sets value indicating neutral start value
        /// </summary>
        public double NeutralStart { get; set; }
    }
}

using System;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.Gauge
{
    /// <summary>
    /// GaugeRangeSettings class.
    /// </summary>
    public class GaugeRangeSettings
    {
        /// <summary>
        /// get and set Start.
        /// </summary>
        public double Start { get; set; }

        /// <summary>
        /// get and set End.
        /// </summary>
        public double End { get; set; }

        /// <summary>
        /// get and set Color.
        /// </summary>
        public string Color { get; set; }

        /// <summary>
        /// get and set Name.
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// get and set Label.
        /// </summary>
        public string Label { get; set; }
    }
}

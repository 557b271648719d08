namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.HeatMap
{
    /// <summary>
    /// Settings of a heat map's X or Y axis.
    /// </summary>
    public class AxisSettings
    {
        /// <summary>
        /// get and set AxisTitle.
        /// </summary>
        public string AxisTitle { get; set; }

        /// <summary>
        /// get and set ShowAxisLabel.
        /// </summary>
        public bool ShowAxisLabel { get; set; }

        /// <summary>
        /// get and set ShowAxisTitle.
        /// </summary>
        public bool ShowAxisTitle { get; set; }

        /// <summary>
        /// get and set InversedAxis.
        /// </summary>
        public bool InversedAxis { get; set; }

        /// <summary>
        /// get and set OpposedAxis.
        /// </summary>
        public bool OpposedAxis { get; set; }

        /// <summary>
        /// get and set LabelRotation.
        /// </summary>
        public string LabelRotation { get; set; }

        /// <summary>
        /// get and set LabelIntersectAction.
        /// </summary>
        public string LabelIntersectAction { get; set; }
    }
}

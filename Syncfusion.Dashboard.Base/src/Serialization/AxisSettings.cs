namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Shared by the X and Y axes of a heat map. LabelRotation is kept as a string rather than a
    /// number and is not parsed here.
    /// </summary>
    public class AxisSettings
    {
        /// <summary>
        /// Gets or sets the axis title
        /// </summary>

        public string AxisTitle { get; set; }

        /// <summary>
        /// Gets or sets whether the axis labels should be shown or hidden
        /// </summary>
        public bool ShowAxisLabel { get; set; }

        /// <summary>
        /// Gets or sets whether the axis title should be shown or hidden
        /// </summary>
        public bool ShowAxisTitle { get; set; }

        /// <summary>
        /// Gets or sets whether the axis should be inversed or not
        /// </summary>
        public bool InversedAxis { get; set; }

        /// <summary>
        /// Gets or sets whether the axis should be placed opposed or not
        /// </summary>
        public bool OpposedAxis { get; set; }

        /// <summary>
        /// Gets or sets the axis labe rotation
        /// </summary>
        public string LabelRotation { get; set; }

        /// <summary>
        /// Gets or sets the label intersect action
        /// </summary>
        public string LabelIntersectAction { get; set; }
    }
}

/*
 * Axis label rotation choices, with Default as 0. Each Description attribute gives the display
 * text for its member, for example "-45 Degrees" for Minus45Degree.
 */
using System.ComponentModel;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Gets the RotationAngle For Axis Labels
    /// </summary>
    public enum AxisLabelRotation
    {
        [Description("Default")]
        Default,

        [Description("-90 Degrees")]
        Minus90Degree,

        [Description("-45 Degrees")]
        Minus45Degree,

        [Description("45 Degrees")]
        Plus45Degree,

        [Description("90 Degrees")]
        Plus90Degree
    }
}

using System.ComponentModel;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// This enum for primary x axis label intersect property.
    /// </summary>
    public enum PrimaryXAxisLabelIntersectAction
    {
        /// <summary>
        /// Hide is 0, and each description matches its member name.
        /// </summary>
        [Description("Hide")]
        Hide,

        [Description("Trim")]
        Trim
    }
}

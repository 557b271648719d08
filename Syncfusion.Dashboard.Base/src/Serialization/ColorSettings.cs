namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Colour range ends for heat map cells. Both are null until set.
    /// </summary>
    public class ColorSettings
    {
        /// <summary>
        /// Gets or sets the start color
        /// </summary>
        public string MinColor { get; set; }

        /// <summary>
        /// Gets or sets the end color
        /// </summary>
        public string MaxColor { get; set; }
    }
}

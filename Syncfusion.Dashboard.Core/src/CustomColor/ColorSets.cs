namespace Syncfusion.Dashboard.Core.CustomColor
{
    using System.Collections.Generic;

    /// <summary>
    /// ColorSets Class.
    /// </summary>
    public class ColorSets
    {
        /// <summary>
        /// Color Settings List.
        /// </summary>
        public List<CustomColorSettings> ColorSettingsList { get; set; }

        /// <summary>
        /// Is measure.
        /// </summary>
        public bool IsMeasure { get; set; }

        /// <summary>
        /// Selected data source.
        /// </summary>
        public string SelectedDatasource { get; set; }
    }
}

namespace Syncfusion.Dashboard.Core.CustomColor
{
    using System.Collections.Generic;
    /// <summary>
    /// Chart color settings for one column: which column, its ranges, and whether range bounds are
    /// percentages.
    /// </summary>
    public class AdvancedSettings
    {
        /// <summary>
        /// Based On.
        /// </summary>
        public ColumnType BasedOn { get; set; }

        /// <summary>
        /// Conditions List.
        /// </summary>
        public List<ColorRangeSettings> Ranges { get; set; }

        /// <summary>
        /// Is Percent.
        /// </summary>
        public bool IsPercent { get; set; }
    }
}

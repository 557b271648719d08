namespace Syncfusion.Dashboard.Core.CustomColor
{
    using System;
    using System.Collections.Generic;
    /// <summary>
    /// One color range: numeric bounds for measures, listed values for dimensions, and the colors
    /// to apply.
    /// </summary>
    public class ColorRangeSettings
    {
        public double StartRange { get; set; }

        /// <summary>
        /// End Range.
        /// </summary>
        public double EndRange { get; set; }

        /// <summary>
        /// Case Sensitive Condition.
        /// </summary>
        public bool IsCaseSensitive { get; set; }

        /// <summary>
        /// Range Label.
        /// </summary>
        public string RangeLabel { get; set; }

        /// <summary>
        /// Conditional dimension values.
        /// </summary>
        public List<string> DimensionConditinalValue { get; set; }

        /// <summary>
        /// Measure conditiontype .
        /// </summary>
        public CMeasureConditionType MeasureCondition { get; set; }

        /// <summary>
        /// List of Value and Colors .
        /// </summary>
        public List<PropertyColorPair> PropertyColorPair { get; set; }
    }
}

using Newtonsoft.Json;
using Syncfusion.Dashboard.Base.Data;
using System;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Represents custom measure format.
    /// </summary>
    public class CustomMeasureFormat
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomMeasureFormat"/> class.
        /// </summary>
        public CustomMeasureFormat()
        {
            // Prefix and suffix start empty rather than null, so an unset prefix or suffix is
            // serialized as "".
            this.Prefix = string.Empty;
            this.Suffix = string.Empty;
            // The chained assignment sets CurrentValue first and then copies the same text into
            // AliasValue, so both start equal. They are "." for decimals and "," for groups, the
            // pattern of 1,234.5.
            this.DecimalSeparator = new Separators();
            this.GroupSeparator = new Separators();
            this.DecimalSeparator.AliasValue = this.DecimalSeparator.CurrentValue = ".";
            this.GroupSeparator.AliasValue = this.GroupSeparator.CurrentValue = ",";
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        [JsonProperty(PropertyName = "type")]
        public DataValueFormat Type { get; set; }

        /// <summary>
        /// Gets or sets the culture.
        /// </summary>
        /// <value>
        /// The culture.
        /// </value>
        [JsonProperty(PropertyName = "culture")]
        public string Culture { get; set; }

        /// <summary>
        /// Gets or sets the decimal points.
        /// </summary>
        /// <value>
        /// The decimal points.
        /// </value>
        [JsonProperty(PropertyName = "decimalPoints")]
        public int DecimalPoints { get; set; }

        /// <summary>
        /// Gets or sets the format.
        /// </summary>
        /// <value>
        /// The format.
        /// </value>
        [JsonProperty(PropertyName = "format")]
        public DataValueFormat Format { get; set; }

        /// <summary>
        /// Gets or sets the format of the negative value.
        /// </summary>
        /// <value>
        /// The format of the negative value.
        /// </value>
        [JsonProperty(PropertyName = "negativeValueFormat")]
        public NegativeValueFormat NegativeValueFormat { get; set; }

        /// <summary>
        /// Gets or sets the decimal separator.
        /// </summary>
        /// <value>
        /// The decimal separator.
        /// </value>
        [JsonProperty(PropertyName = "decimalSeparator")]
        public Separators DecimalSeparator { get; set; }

        /// <summary>
        /// Gets or sets the group separator.
        /// </summary>
        /// <value>
        /// The group separator.
        /// </value>
        [JsonProperty(PropertyName = "groupSeparator")]
        public Separators GroupSeparator { get; set; }

        /// <summary>
        /// Gets or sets the prefix.
        /// </summary>
        /// <value>
        /// The prefix.
        /// </value>
        [JsonProperty(PropertyName = "prefix")]
        public string Prefix { get; set; }

        /// <summary>
        /// Gets or sets the suffix.
        /// </summary>
        /// <value>
        /// The suffix.
        /// </value>
        [JsonProperty(PropertyName = "suffix")]
        public string Suffix { get; set; }

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        /// <value>
        /// The unit.
        /// </value>
        [JsonProperty(PropertyName = "unit")]
        public NumberFormat Unit { get; set; }

        /// <summary>
        /// Gets the custom measure format.
        /// </summary>
        /// <param name="measureFormat">The measure format.</param>
        /// <returns>Returns the measure format</returns>
        public static string GetCustomMeasureFormat(MeasureFormat measureFormat)
        {
            // The object initializer runs after the constructor, so every default set there is
            // replaced by the source values, null included. FormatType on the source maps to
            // Format here, and the other names match. A null measureFormat throws
            // NullReferenceException. The output uses the camelCase keys from the JsonProperty
            // attributes, such as "decimalPoints" and "negativeValueFormat".
            return JsonConvert.SerializeObject(new CustomMeasureFormat()
            {
                Type = measureFormat.Type,
                Culture = measureFormat.Culture,
                DecimalPoints = measureFormat.DecimalPoints,
                Format = measureFormat.FormatType,
                NegativeValueFormat = measureFormat.NegativeValueFormat,
                DecimalSeparator = measureFormat.DecimalSeparator,
                GroupSeparator = measureFormat.GroupSeparator,
                Prefix = measureFormat.Prefix,
                Suffix = measureFormat.Suffix,
                Unit = measureFormat.Unit
            });
        }
    }
}

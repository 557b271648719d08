using Newtonsoft.Json;

namespace Syncfusion.Dashboard.Core.JsonRepository
{
    /// <summary>
    /// Represents a json representation of <see cref="FormatOptions"/>
    /// </summary>
    [JsonObject]
    public class JsonFormatOptions
    {
        #region "Public methods"

        /// <summary>
        /// Gets or sets the format of the measure.
        /// </summary>
        /// <value>The format of the measure.</value>
        [JsonProperty("measureFormat")]
        public string MeasureFormat
        {
            // Text options are kept as strings. A missing key reads back as null, not as an empty
            // string.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the abbreviation type.
        /// </summary>
        /// <value>The abbreviation type.</value>
        [JsonProperty("abbreviationType")]
        public string AbbreviationType { get; set; }
        /// <summary>
        /// Gets or sets the decimal points.
        /// </summary>
        /// <value>The decimal points.</value>
        [JsonProperty("decimalPoints")]
        public int DecimalPoints
        {
            // A missing key reads back as 0. No range is enforced here.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the culture.
        /// </summary>
        /// <value>The culture.</value>
        [JsonProperty("culture")]
        public string Culture { get; set; }

        /// <summary>
        /// Gets or sets the negative value format.
        /// </summary>
        /// <value>The negative value format.</value>
        [JsonProperty("negativeValueFormat")]
        public string NegativeValueFormat
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the decimal separator.
        /// </summary>
        /// <value>The decimal separator.</value>
        [JsonProperty("decimalSeparator")]
        public string DecimalSeparator
        {
            // Separators are strings rather than chars, so their length is not limited here.
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the group separator.
        /// </summary>
        /// <value>The group separator.</value>
        [JsonProperty("groupSeparator")]
        public string GroupSeparator
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the prefix.
        /// </summary>
        /// <value>The prefix.</value>
        [JsonProperty("prefix")]
        public string Prefix
        {
            // Prefix and suffix are stored verbatim, with no trimming.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the suffix.
        /// </summary>
        /// <value>The suffix.</value>
        [JsonProperty("suffix")]
        public string Suffix
        {
            get;
            set;
        }

        #endregion
    }
}

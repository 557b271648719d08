namespace Syncfusion.Dashboard.Core.DataSources
{
    /// <summary>
    /// Defaults: measure format "number", abbreviation "auto", culture "en-US", negative format
    /// "default", DecimalPoints 0. Separators, prefix and suffix are empty. No setter validates, so
    /// null or any other string is stored as given.
    /// </summary>
    public class FormatOptions
    {
        #region Fields

        /// <summary>
        /// The decimal points.
        /// </summary>
        private int decimalPoints;

        /// <summary>
        /// The measure format.
        /// </summary>
        private string measureFormat = "number";

        /// <summary>
        /// The abbreviation type.
        /// </summary>
        private string abbreviationType = "auto";

        /// <summary>
        /// The culture.
        /// </summary>
        private string culture = "en-US";

        /// <summary>
        /// The decimal separator.
        /// </summary>
        private string decimalSeparator = string.Empty;

        /// <summary>
        /// The group separator.
        /// </summary>
        private string groupSeparator = string.Empty;

        /// <summary>
        /// The negative value format.
        /// </summary>
        private string negativeValueFormat = "default";

        /// <summary>
        /// The prefix.
        /// </summary>
        private string prefix = string.Empty;

        /// <summary>
        /// The suffix.
        /// </summary>
        private string suffix = string.Empty;

        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="FormatOptions"/> class.
        /// </summary>
        public FormatOptions()
        {
        }

        #region Properties

        /// <summary>
        /// Gets or sets the measure format.
        /// </summary>
        /// <value>
        /// The measure format.
        /// </value>
        public string MeasureFormat
        {
            get
            {
                return this.measureFormat;
            }

            set
            {
               // Stored as a free string, with no check against known format names.
               this.measureFormat = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of the abbreviation.
        /// </summary>
        /// <value>
        /// The type of the abbreviation.
        /// </value>
        public string AbbreviationType
        {
            get
            {
               return this.abbreviationType;
            }

            set
            {
                // Stored as given. The default is "auto".
                this.abbreviationType = value;
            }
        }

        /// <summary>
        /// Gets or sets the decimal points.
        /// </summary>
        /// <value>
        /// The decimal points.
        /// </value>
        public int DecimalPoints
        {
            get
            {
                return this.decimalPoints;
            }

            set
            {
                // No range check: zero, negative or very large counts are stored unchanged.
                this.decimalPoints = value;
            }
        }

        /// <summary>
        /// Gets or sets the culture.
        /// </summary>
        /// <value>
        /// The culture.
        /// </value>
        public string Culture
        {
            get
            {
                return this.culture;
            }

            set
            {
                // Kept as a culture name string and not parsed here, so an unknown name is not
                // rejected at this point.
                this.culture = value;
            }
        }

        /// <summary>
        /// Gets or sets the decimal separator.
        /// </summary>
        /// <value>
        /// The decimal separator.
        /// </value>
        public string DecimalSeparator
        {
            get
            {
               return this.decimalSeparator;
            }

            set
            {
                // Empty by default. Any string, including more than one character, is accepted.
                this.decimalSeparator = value;
            }
        }

        /// <summary>
        /// Gets or sets the group separator.
        /// </summary>
        /// <value>
        /// The group separator.
        /// </value>
        public string GroupSeparator
        {
            get
            {
               return this.groupSeparator;
            }

            set
            {
                // Empty by default. Any string, including more than one character, is accepted.
                this.groupSeparator = value;
            }
        }

        /// <summary>
        /// Gets or sets the negative value format.
        /// </summary>
        /// <value>
        /// The negative value format.
        /// </value>
        public string NegativeValueFormat
        {
            get
            {
                return this.negativeValueFormat;
            }

            set
            {
               // Stored as a free string. The default is "default".
               this.negativeValueFormat = value;
            }
        }

        /// <summary>
        /// Gets or sets the prefix.
        /// </summary>
        /// <value>
        /// The prefix.
        /// </value>
        public string Prefix
        {
            get
            {
               return this.prefix;
            }

            set
            {
                // Stored as given with no trimming. The default is empty.
                this.prefix = value;
            }
        }

        /// <summary>
        /// Gets or sets the suffix.
        /// </summary>
        /// <value>
        /// The suffix.
        /// </value>
        public string Suffix
        {
            get
            {
                return this.suffix;
            }

            set
            {
                this.suffix = value;
            }
        }

        #endregion
    
        #region Methods

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns></returns>
        public FormatOptions Clone()
        {
            // Copies all nine settings. Every new option must be added here, or copies will fall
            // back to its default.
            return new FormatOptions()
            {
                MeasureFormat = this.MeasureFormat,
                AbbreviationType = this.AbbreviationType,
                DecimalPoints = this.DecimalPoints,
                DecimalSeparator = this.DecimalSeparator,
                GroupSeparator = this.GroupSeparator,
                NegativeValueFormat = this.NegativeValueFormat,
                Culture = this.Culture,
                Prefix = this.Prefix,
                Suffix = this.Suffix
            };
        }
        #endregion
    }
}

using System;
using System.Globalization;
using System.ComponentModel;

namespace Syncfusion.Dashboard.Base.Data
{   
    /// <summary>
    /// Number display settings. Separators are computed lazily from Culture and Type when they have
    /// not been set.
    /// </summary>
    public class MeasureFormat
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MeasureFormat"/> class.
        /// </summary>
        public MeasureFormat()
        {
            // These start empty rather than null so callers can concatenate them directly.
            Prefix = string.Empty;
            Suffix = string.Empty;
        }

        private string culture;

        public string Culture
        {
            get
            {
                // If no culture is stored, the current thread culture is used, so the result
                // varies by machine and thread until one is set explicitly.
                if (!string.IsNullOrEmpty(culture))
                {
                    return culture;
                }

                return CultureInfo.CurrentCulture.Name;
            }

            set { culture = value; }
        }

        /// <summary>
        /// Gets or sets the number of decimal points.
        /// </summary>
        /// <value>
        /// The number of decimal points.
        /// </value>
        public int DecimalPoints { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public DataValueFormat FormatType { get; set; }

        private DataValueFormat type;

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public DataValueFormat Type
        {
            get
            {
                return this.type;
            }
            set 
            {   
                this.type = value;
                // Default (unset) is not copied, so a legacy Type does not clear an existing FormatType.
                if (type != DataValueFormat.Default)
                {
                    this.FormatType = this.type;
                }                
            }
        }

        private Separators decimalSeparator;
        /// <summary>
        /// Gets or sets the decimal separator.
        /// </summary>
        /// <value>
        /// The decimal separator.
        /// </value>
        public Separators DecimalSeparator
        {
            // The value is computed once and cached. If Type or Culture changes later, the
            // separator is not recomputed unless it is set back to null.
            get { return this.decimalSeparator ?? (this.decimalSeparator = this.SetDefaultSeparatorValues("Decimal")); }
            set { this.decimalSeparator = value; }
        }

        private Separators groupSeparator;
        /// <summary>
        /// Gets or sets the group separator.
        /// </summary>
        /// <value>
        /// The group separator.
        /// </value>
        public Separators GroupSeparator
        {
            get { return this.groupSeparator ?? (this.groupSeparator = this.SetDefaultSeparatorValues("Group")); }
            set { this.groupSeparator = value; }
        }

        /// <summary>
        /// Gets or sets the negative value format.
        /// </summary>
        /// <value>
        /// The negative value format.
        /// </value>
        public NegativeValueFormat NegativeValueFormat { get; set; }

        /// <summary>
        /// Gets or sets the prefix.
        /// </summary>
        /// <value>
        /// The prefix.
        /// </value>
        public string Prefix { get; set; }

        /// <summary>
        /// Gets or sets the suffix.
        /// </summary>
        /// <value>
        /// The suffix.
        /// </value>
        public string Suffix { get; set; }

        /// <summary>
        /// Gets or sets the measure unit.
        /// </summary>
        /// <value>
        /// The measure unit.
        /// </value>
        public NumberFormat Unit { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeType()
        {
            return false;
        }

        private Separators SetDefaultSeparatorValues(string separatortype)
        {
            // CreateSpecificCulture throws CultureNotFoundException for an unknown culture name,
            // so the separator getters can throw.
            CultureInfo cultureInfo = CultureInfo.CreateSpecificCulture(this.Culture);
            // FormatType also carries a legacy Type, as the Type setter copies it there.
            switch (this.FormatType)
            {
                case DataValueFormat.Number:
                case DataValueFormat.Percent:
                    // The NumberFormat separators are used for Number and Percent, and the
                    // Currency separators for Currency. AliasValue starts equal to CurrentValue.
                    return new Separators { CurrentValue = separatortype.Equals("Group") ? cultureInfo.NumberFormat.NumberGroupSeparator : cultureInfo.NumberFormat.NumberDecimalSeparator, AliasValue = separatortype.Equals("Group") ? cultureInfo.NumberFormat.NumberGroupSeparator : cultureInfo.NumberFormat.NumberDecimalSeparator };
                case DataValueFormat.Currency:
                    return new Separators { CurrentValue = separatortype.Equals("Group") ? cultureInfo.NumberFormat.CurrencyGroupSeparator : cultureInfo.NumberFormat.CurrencyDecimalSeparator, AliasValue = separatortype.Equals("Group") ? cultureInfo.NumberFormat.CurrencyGroupSeparator : cultureInfo.NumberFormat.CurrencyDecimalSeparator };
                default:
                    return new Separators { CurrentValue = string.Empty, AliasValue = string.Empty };
            }
        }
    }
}

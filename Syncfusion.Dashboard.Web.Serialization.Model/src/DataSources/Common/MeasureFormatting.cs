using System.Globalization;
using Syncfusion.Dashboard.Base.Data;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common
{
    /// <summary>
    /// Number display settings of a measure as the designer edits them. Separators not set are
    /// computed once from Culture and FormatType.
    /// </summary>
    public class MeasureFormatting
    {
        /// <summary>
        /// Kind of number display.
        /// </summary>
        public enum DataValueFormat
        {
            None,
            Number,
            Currency,
            Percentage,
            DecimalSeparator
        }

        /// <summary>
        /// Unit the value is shown in: as is, picked from its size, or in thousands, millions or billions.
        /// </summary>
        public enum NumberFormat
        {
            None,
            Auto,
            K,
            M,
            B
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MeasureFormatting"/> class.
        /// </summary>
        public MeasureFormatting()
        {
            Prefix = string.Empty;
            Suffix = string.Empty;
        }

        private string culture;

        /// <summary>
        /// get and set Culture; the current culture's name while none is set.
        /// </summary>
        public string Culture
        {
            get { return string.IsNullOrEmpty(culture) ? CultureInfo.CurrentCulture.Name : culture; }
            set { culture = value; }
        }

        /// <summary>
        /// get and set DecimalPoints.
        /// </summary>
        public int DecimalPoints { get; set; }

        /// <summary>
        /// get and set FormatType.
        /// </summary>
        public DataValueFormat FormatType { get; set; }

        private Separators decimalSeparator;

        /// <summary>
        /// get and set DecimalSeparator.
        /// </summary>
        public Separators DecimalSeparator
        {
            get { return this.decimalSeparator ?? (this.decimalSeparator = this.GetDefaultSeparator(false)); }
            set { this.decimalSeparator = value; }
        }

        private Separators groupSeparator;

        /// <summary>
        /// get and set GroupSeparator.
        /// </summary>
        public Separators GroupSeparator
        {
            get { return this.groupSeparator ?? (this.groupSeparator = this.GetDefaultSeparator(true)); }
            set { this.groupSeparator = value; }
        }

        /// <summary>
        /// get and set Prefix.
        /// </summary>
        public string Prefix { get; set; }

        /// <summary>
        /// get and set Suffix.
        /// </summary>
        public string Suffix { get; set; }

        /// <summary>
        /// get and set Unit.
        /// </summary>
        public NumberFormat Unit { get; set; }

        private Separators GetDefaultSeparator(bool isGroup)
        {
            // Numbers and percentages take the culture's number separators, currencies its
            // currency separators; any other format has none.
            NumberFormatInfo format = CultureInfo.CreateSpecificCulture(this.Culture).NumberFormat;
            string value;
            switch (this.FormatType)
            {
                case DataValueFormat.Number:
                case DataValueFormat.Percentage:
                    value = isGroup ? format.NumberGroupSeparator : format.NumberDecimalSeparator;
                    break;
                case DataValueFormat.Currency:
                    value = isGroup ? format.CurrencyGroupSeparator : format.CurrencyDecimalSeparator;
                    break;
                default:
                    value = string.Empty;
                    break;
            }

            return new Separators { CurrentValue = value, AliasValue = value };
        }
    }
}

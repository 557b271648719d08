using System;
using System.Web.Script.Serialization;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.KpiInfo;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.Grid
{
    /// <summary>
    /// ConditionalFormatting class.
    /// </summary>
    public class ConditionalFormatting
    {
        /// <summary>
        /// get and set GradDarkColor.
        /// </summary>
        public string GradDarkColor { get; set; }

        /// <summary>
        /// get and set TargetMeasureColumn.
        /// </summary>
        public Column TargetMeasureColumn { get; set; }

        /// <summary>
        /// Gets or sets MeasureConditionTypeEnum.
        /// </summary>
        [ScriptIgnore]
        public MeasureConditionType MeasureConditionTypeEnum { get; set; }

        /// <summary>
        /// Gets or sets MeasureConditionType.
        /// </summary>
        public string MeasureConditionType
        {
            // Text form of MeasureConditionTypeEnum. ScriptIgnore hides the enum from
            // JavaScriptSerializer, so only this string is written and read back.
            get
            {
                // An unset value yields the name of the member equal to zero, or "0" if no member
                // has that value.
                return MeasureConditionTypeEnum.ToString();
            }
            set
            {
                // Matching ignores case. Null throws ArgumentNullException, and empty, whitespace
                // or unknown text throws ArgumentException. Digits are accepted even when no
                // member has that value.
                MeasureConditionTypeEnum = (MeasureConditionType)Enum.Parse(typeof(MeasureConditionType), value, true);
            }
        }

        /// <summary>
        /// Gets or sets DimensionConditionTypeEnum.
        /// </summary>
        [ScriptIgnore]
        public DimensionConditionType DimensionConditionTypeEnum { get; set; }

        /// <summary>
        /// Gets or sets DimensionConditionType.
        /// </summary>
        public string DimensionConditionType
        {
            get
            {
                return DimensionConditionTypeEnum.ToString();
            }
            set
            {
                // Same rules as MeasureConditionType: any casing works, and null, empty or unknown
                // text throws. A missing key never calls this setter, so the enum keeps its
                // default.
                DimensionConditionTypeEnum = (DimensionConditionType)Enum.Parse(typeof(DimensionConditionType), value, true);
            }
        }

        /// <summary>
        /// get and set Name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// get and set MappingColor.
        /// </summary>
        public string MappingColor { get; set; }

        /// <summary>
        /// get and set IsCaseSensitive.
        /// </summary>
        public bool IsCaseSensitive { get; set; }

        /// <summary>
        /// get and set GradLightColor.
        /// </summary>
        public string GradLightColor { get; set; }

		 /// <summary>
        /// get and set SelectedColorPalette.
        /// </summary>
        public string SelectedColorPalette { get; set; }

        /// <summary>
        /// get and set Value.
        /// </summary>
        public double Value { get; set; }

        /// <summary>
        /// Gets or sets FormatTypeEnum.
        /// </summary>
        [ScriptIgnore]
        public ConditionalFormatType FormatTypeEnum { get; set; }

        /// <summary>
        /// Gets or sets FormatType.
        /// </summary>
        public string FormatType
        {
            get
            {
                return FormatTypeEnum.ToString();
            }
            set
            {
                // Same parse rules as the other string wrappers in this class.
                FormatTypeEnum = (ConditionalFormatType)Enum.Parse(typeof(ConditionalFormatType), value, true);
            }
        }

        /// <summary>
        /// get and set EndValue.
        /// </summary>
        public double EndValue { get; set; }

        /// <summary>
        /// get and set DisplayExpression.
        /// </summary>
        public string DisplayExpression { get; set; }

        /// <summary>
        /// get and set ColumnName.
        /// </summary>
        public string ColumnName { get; set; }

        /// <summary>
        /// Gets or sets ColorStyleEnum.
        /// </summary>
        [ScriptIgnore]
		public ColorType ColorStyleEnum { get; set; }

        /// <summary>
        /// Gets or sets ColorStyle.
        /// </summary>
        public string ColorStyle
        {
            get
            {
                return ColorStyleEnum.ToString();
            }
            set
            {
                // Same parse rules. Only ColorStyleEnum is hidden from the serializer, so this
                // string is what JSON carries.
                ColorStyleEnum = (ColorType)Enum.Parse(typeof(ColorType), value, true);
            }
        }

        /// <summary>
        /// Gets or sets Styles.
        /// </summary>
        public Styles Styles { get; set; }

        /// <summary>
        /// get and set Text.
        /// </summary>
        public string Text { get; set; }
    }
}

using Syncfusion.Dashboard.Base.Serialization;
using System;
namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Represents a model class for grid bar column settings
    /// </summary>
    public class BarColumnSettings
    {
        /// <summary>
        /// Older layouts stored the bar column as a plain name. Assigning BarColumn converts it
        /// into BarColumnDetails and clears the field, so the getter always returns null and
        /// XmlSerializer never writes the old element back.
        /// </summary>
        private string barColumn;

        /// <summary>
        /// Gets or sets the histogram bar column
        /// </summary>

        public string BarColumn
        {
            get
            {
                return barColumn;
            }
            set
            {
                barColumn = value;
                if (value != null)
                {
                    // Each non-null assignment replaces BarColumnDetails with a new instance. If a
                    // stored layout holds both forms, whichever is read last wins.
                    BarColumnDetails = new ColumnDetails { UniqueColumnName = value };
                    barColumn = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets the details of the bar column
        /// </summary>
        public ColumnDetails BarColumnDetails { get; set; }

        /// <summary>
        /// Gets or sets the maximum value of the column
        /// </summary>
        public double MaximumValue { get; set; }

        /// <summary>
        /// Gets or sets the minimum value of the column
        /// </summary>
        public double MinimumValue { get; set; }
    }


    /// <summary>
    /// Represents a model class for color scale column settings
    /// </summary>
    public class ColorScaleColumnSettings
    {
        /// <summary>
        /// Older colour scale settings. ConditionalFormatSettings.ColorSaturationColumn turns an
        /// instance of this type into a gradient conditional format.
        /// </summary>
        private string mappingMeasure;
        /// <summary>
        /// Gets or sets the value of the column name
        /// </summary>
        public string ColumnName { get; set; }

        /// <summary>
        /// Gets or sets the value of dark color
        /// </summary>
        public string DarkColorValue { get; set; }

        /// <summary>
        /// Gets or sets the value of light color
        /// </summary>
        public string LightColorValue { get; set; }

        /// <summary>
        /// Converts into TargetMeasureColumnDetails and is reset, so the getter always returns
        /// null.
        /// </summary>
        public string MappingMeasure
        {
            get
            {
                return mappingMeasure;
            }
            set
            {
                mappingMeasure = value;
                if (value != null)
                {
                    TargetMeasureColumnDetails = new ColumnDetails { UniqueColumnName = value };
                    mappingMeasure = null;
                }
            }
        }

        public ColumnDetails TargetMeasureColumnDetails { get; set; }
    }


    /// <summary>
    /// One conditional format rule for a grid column. CellBackGround, CellForeGround and
    /// MappingMeasure are older names that forward into BackgroundColor, TextColor and
    /// TargetMeasureColumnDetails.
    /// </summary>
    public class ColumnConditionalFormat : ICloneable
    {
        private string cellBackGround;
        private string cellForeGround;
        private string mappingMeasure;

        /// <summary>
        /// Gets or Sets the Background color of the Conditional Format
        /// </summary>
        public string BackgroundColor { get; set; }

        /// <summary>
        /// Gets or Sets the Background color of the Conditional Format
        /// </summary>
        public string CellBackGround
        {
            get
            {
                return cellBackGround;
            }
            set
            {
                cellBackGround = value;
                // Unlike MappingMeasure, the old value stays in the field. Only a non-null value
                // is forwarded, so assigning null leaves BackgroundColor as it was.
                if (cellBackGround != null)
                {
                    this.BackgroundColor = cellBackGround;
                }
            }
        }

        /// <summary>
        /// Gets or Sets the Textcolor of the Conditional Format
        /// </summary>
        public string TextColor { get; set; }

        /// <summary>
        /// Gets or Sets the TextColor of the Conditional Format
        /// </summary>
        public string CellForeGround
        {
            get
            {
                return cellForeGround;
            }
            set
            {
                cellForeGround = value;
                // Follows the same forwarding rule as CellBackGround, into TextColor.
                if (cellForeGround != null)
                {
                    this.TextColor = cellForeGround;
                }
            }
        }

        /// <summary>
        /// Gets or Sets the Coloring Style of the Conditional Format
        /// </summary>
        public ColorType ColorStyle { get; set; }


        /// <summary>
        /// Gets or Sets the Column Name of Conditional Format
        /// </summary>
        public string ColumnName { get; set; }

        /// <summary>
        /// Gets or Sets the Currency Format of the measures
        /// </summary>
        public Base.Data.MeasureFormat CurrencyFormat { get; set; }

        /// <summary>
        /// Gets or Sets the Display Expression of the Measures
        /// </summary>
        public string DisplayExpression { get; set; }

        /// <summary>
        /// Gets or Sets the End Value of the Conditional Format
        /// </summary>
        public double EndValue { get; set; }

        /// <summary>
        /// Gets or Sets the Format Type of the Conditional Format
        /// </summary>
        public ConditionalFormatType FormatType { get; set; }

        /// <summary>
        /// Gets or Sets the Dark Color of the Conditional Format
        /// </summary>
        public string GradDarkColor { get; set; }

        /// <summary>
        /// Gets or Sets the Light Color of the Conditional Format
        /// </summary>
        public string GradLightColor { get; set; }

        /// <summary>
        /// Gets or Sets the Font weight of the Conditional Format
        /// </summary>
        public bool IsBold { get; set; }

        /// <summary>
        /// Gets or Sets whether the field is case sensitive or insensitive
        /// </summary>
        public bool IsCaseSensitive { get; set; }

        /// <summary>
        /// Gets or Sets the Font style of the Conditional Format
        /// </summary>
        public bool IsItalic { get; set; }

        /// <summary>
        /// Gets or Sets the Strikethrough Text decoration in the Conditional Format
        /// </summary>
        public bool IsStrikethrough { get; set; }


        /// <summary>
        /// Gets or Sets the underline Text decoration in the Conditional Format
        /// </summary>
        public bool IsUnderline { get; set; }

        /// <summary>
        /// Gets or Sets the Mapping color of Conditional Format
        /// </summary>
        public string MappingColor { get; set; }

        /// <summary>
        /// Gets or Sets the Mapping Measure of the Conditional Format
        /// </summary>
        public string MappingMeasure
        {
            get
            {
                return mappingMeasure;
            }
            set
            {
                mappingMeasure = value;
                // Converts into a new ColumnDetails and resets the field, so the getter always
                // returns null.
                if (value != null)
                {
                    TargetMeasureColumnDetails = new ColumnDetails { UniqueColumnName = value };
                    mappingMeasure = null;
                }
            }
        }

        /// <summary>
        /// Gets the maximum value
        /// </summary>
        public double MaximumValue { get; set; }

        /// <summary>
        /// Gets the minimum value
        /// </summary>
        public double MinimumValue { get; set; }

        /// <summary>
        /// Gets or Sets the Name of Conditional Format
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or Sets the Summary Type of the Conditional Format
        /// </summary>
        public ConditionalSummaryType SummaryType { get; set; }

        /// <summary>
        /// Gets or Sets the Target Measure column of the Mapping Measure of Comparison Format Type
        /// </summary>
        public ColumnDetails TargetMeasureColumnDetails { get; set; }

        /// <summary>
        /// Gets or Sets the Text of the indication of the Conditional Format
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets or Sets the Value of the Conditional Format
        /// </summary>
        public double Value { get; set; }

        /// <summary>
        /// The copy shares the same TargetMeasureColumnDetails instance, so edits to it show in
        /// both rules. MappingMeasure always reads back null, so copying it last leaves the copied
        /// TargetMeasureColumnDetails as it is. CellBackGround and CellForeGround are not copied,
        /// because their values already live in BackgroundColor and TextColor.
        /// </summary>
        public object Clone()
        {
            return new ColumnConditionalFormat
                {
                    Name = this.Name,
                    ColumnName = this.ColumnName,
                    DisplayExpression = this.DisplayExpression,
                    BackgroundColor = this.BackgroundColor,
                    TextColor = this.TextColor,
                    CurrencyFormat = this.CurrencyFormat,
                    FormatType = this.FormatType,
                    Text = this.Text,
                    Value = this.Value,
                    EndValue = this.EndValue,
                    ColorStyle = this.ColorStyle,
                    SummaryType = this.SummaryType,
                    GradLightColor = this.GradLightColor,
                    GradDarkColor = this.GradDarkColor,
                    MinimumValue = this.MinimumValue,
                    MaximumValue = this.MaximumValue,
                    TargetMeasureColumnDetails = this.TargetMeasureColumnDetails,
                    IsStrikethrough = this.IsStrikethrough,
                    IsBold = this.IsBold,
                    IsItalic = this.IsItalic,
                    IsCaseSensitive = this.IsCaseSensitive,
                    IsUnderline = this.IsUnderline,
                    MappingColor = this.MappingColor,
                    MappingMeasure = this.MappingMeasure
                };
        }

        /// <summary>
        /// XmlSerializer calls ShouldSerialize&lt;Name&gt; before it writes a property. Returning
        /// false here and below keeps CellBackGround and CellForeGround readable from older layouts
        /// but leaves them out of saved ones.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public bool ShouldSerializeCellBackGround()
        {
            return false;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public bool ShouldSerializeCellForeGround()
        {
            return false;
        }
    }

    /// <summary>
    /// Represents a model class for column display names
    /// </summary>
    public class ColumnDetails : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the value of the alias
        /// </summary>
        private string alias;

        /// <summary>
        /// Gets the value of the column type
        /// </summary>
        private string columnType;

        /// <summary>
        /// Gets the value of the unique column name
        /// </summary>
        private string uniqueColumnName;

        /// <summary>
        /// Occurs when the property is changed
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the value of the alias
        /// </summary>
        public string Alias
        {
            get
            {
                return this.alias;
            }

            set
            {
                this.alias = value;
                this.OnPropertyChanged("Alias");
            }
        }

        /// <summary>
        /// Gets the value of the column type
        /// </summary>
        public string ColumnType
        {
            get
            {
                return this.columnType;
            }

            set
            {
                this.columnType = value;
                this.OnPropertyChanged("ColumnType");
            }
        }

        /// <summary>
        /// Gets the value of the unique column name
        /// </summary>
        public string UniqueColumnName
        {
            get
            {
                return this.uniqueColumnName;
            }

            set
            {
                this.uniqueColumnName = value;
                this.OnPropertyChanged("UniqueColumnName");
            }
        }

        /// <summary>
        /// Raises when a property is changed
        /// </summary>
        /// <param name="prop">The property that was changed</param>
        private void OnPropertyChanged(string prop)
        {
            // Raised on every assignment, even when the value is unchanged. The legacy setters
            // create a fresh ColumnDetails on each assignment, so handlers attached to an earlier
            // instance stop seeing changes.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(prop));
            }
        }
    }

    /// <summary>
    /// Represents a model class for column template settings
    /// </summary>
    public class ColumnTemplateSettings
    {
        /// <summary>
        /// ActualValue and TargetValue are older names. They convert into ActualColumnDetails and
        /// TargetColumnDetails, and their getters always return null.
        /// </summary>
        private string actualValue;
        private string targetValue;
        private DeltaCalculationType deltaExpression;
        public ColumnTemplateSettings()
        {
            // Defaults to two decimal places. XmlSerializer runs this constructor first, so a
            // stored FormatProperties replaces this object, and only layouts without one keep the
            // default.
            this.FormatProperties = new Base.Data.MeasureFormat { DecimalPoints = 2 };
        }

        /// <summary>
        /// Gets or sets the value of the actual column
        /// </summary>
        public ColumnDetails ActualColumnDetails { get; set; }

        /// <summary>
        /// Gets or sets the value of the actual column
        /// </summary>
        public string ActualValue
        {
            get { return actualValue; }
            set
            {
                actualValue = value;
                if (value != null)
                {
                    this.ActualColumnDetails = new ColumnDetails { UniqueColumnName = value };
                    this.actualValue = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets the delta column type
        /// </summary>
        public DeltaColumnType ColumnType { get; set; }

        /// <summary>
        /// Gets or sets the value of the delta expression
        /// </summary>
        public DeltaCalculationType DeltaExpression
        {
            get { return this.deltaExpression; }
            set
            {
                this.deltaExpression = value;
                // Older misspelled enum members are normalised on assignment; for example, a
                // stored Percentagevariation reads back as PercentageVariation. The getter never
                // returns those three old members.
                switch (this.deltaExpression)
                {
                    case DeltaCalculationType.Percentagevariation:
                        this.deltaExpression = DeltaCalculationType.PercentageVariation;
                        return;
                    case DeltaCalculationType.Percentageoftarget:
                        this.deltaExpression = DeltaCalculationType.PercentageOfTarget;
                        return;
                    case DeltaCalculationType.ValueandPrecentage:
                        this.deltaExpression = DeltaCalculationType.ValueAndPercentage;
                        return;
                    default:
                        return;
                }
                
            }
        }
        
        /// <summary>
        /// Gets or sets the value of the display expression
        /// </summary>
        public string DisplayExpression { get; set; }

        /// <summary>
        /// Gets or sets the display name
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the format properties of the measure
        /// </summary>
        public Base.Data.MeasureFormat FormatProperties { get; set; }

        /// <summary>
        /// Gets or sets the range indication
        /// </summary>
        public RangeIndicator Indication { get; set; }

        /// <summary>
        /// Gets or Sets the Flag to check whether it applied to measure filter or not
        /// </summary>
        public bool IsMeasureFilter { get; set; }

        /// <summary>
        /// Gets or Sets the value of the MeasureFilter for each Kpi
        /// </summary>
        public Base.Filter.MeasureFilters MeasureFilterInfo { get; set; }

        /// <summary>
        /// Gets or sets the value to whether the background color should be set
        /// </summary>
        public bool SetBackground { get; set; }

        /// <summary>
        /// Gets or sets the value of the target column
        /// </summary>
        public ColumnDetails TargetColumnDetails { get; set; }

        /// <summary>
        /// Gets or sets the value of the target column
        /// </summary>
        public string TargetValue
        {
            get { return targetValue; }
            set
            {
                targetValue = value;
                if (value != null)
                {
                    this.TargetColumnDetails = new ColumnDetails { UniqueColumnName = value };
                    this.targetValue = null;
                }
            }
        }
    }

    /// <summary>
    /// Holds the list of conditional format rules for one column.
    /// </summary>
    public class ConditionalFormat : ICloneable
    {
        private System.Collections.ObjectModel.ObservableCollection<ColumnConditionalFormat> columnConditionalFormats = new System.Collections.ObjectModel.ObservableCollection<ColumnConditionalFormat>();
        public System.Collections.ObjectModel.ObservableCollection<ColumnConditionalFormat> ColumnConditionalFormats
        {
            get
            {
                return columnConditionalFormats;
            }
            set
            {
                columnConditionalFormats = value;
            }
        }

        /// <summary>
        /// The clone gets its own collection but the same ColumnConditionalFormat instances, so
        /// editing a rule through either copy changes both.
        /// </summary>
        public object Clone()
        {
           var clone= new ConditionalFormat();
           if (ColumnConditionalFormats.Count > 0)
           {
               foreach (var colObj in ColumnConditionalFormats)
               {
                   clone.ColumnConditionalFormats.Add(colObj);
               }
           }
            return clone;
        }
    }

    /// <summary>
    /// Represents a model class for conditional format settings of a column
    /// </summary>
    public class ConditionalFormatSettings:ICloneable
    {
        /// <summary>
        /// After conversion, colorSaturationColumn and conditionalFormat are reset to null. Both
        /// getters therefore always return null, and neither old element is written back.
        /// </summary>
        private ColorScaleColumnSettings colorSaturationColumn;
        private ColumnConditionalFormat conditionalFormat;
        private string mappingName;

        public ColorScaleColumnSettings ColorSaturationColumn
        {
            get
            {
                return colorSaturationColumn;
            }
            set
            {
                colorSaturationColumn = value;
                // Values are copied at the moment of assignment, so the ColorScaleColumnSettings
                // must already be filled in when it is assigned.
                if (value != null)
                {
                    //convert the color saturation column settings to conditional format
                    var colObj = new ColumnConditionalFormat
                    {
                        Name = "ConditionalFormat_1",
                        ColorStyle = ColorType.GradientColor,
                        FormatType = ConditionalFormatType.Indication,
                        ColumnName = colorSaturationColumn.ColumnName,
                        GradDarkColor = colorSaturationColumn.DarkColorValue,
                        GradLightColor = colorSaturationColumn.LightColorValue,
                        TargetMeasureColumnDetails = colorSaturationColumn.TargetMeasureColumnDetails
                    };
                    // Replaces any existing ConditionalFormats. A ConditionalFormats element read
                    // after this one would in turn replace the converted rule.
                    ConditionalFormats = new ConditionalFormat();
                    ConditionalFormats.ColumnConditionalFormats.Clear();
                    ConditionalFormats.ColumnConditionalFormats.Add(colObj);
                    colorSaturationColumn = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets the conditional format of the column
        /// </summary>
        public ColumnConditionalFormat ConditionalFormat
        {
            get
            {
                return conditionalFormat;
            }
            set
            {
                conditionalFormat = value;
                if (value != null)
                {
                    // Renames the object that was passed in, before it is cloned.
                    conditionalFormat.Name = "ConditionalFormat_1";
                    ConditionalFormats = new ConditionalFormat();
                    ConditionalFormats.ColumnConditionalFormats.Clear();
                    // A clone is stored, so later changes to the passed object do not reach the
                    // list; its TargetMeasureColumnDetails is still shared.
                    ConditionalFormats.ColumnConditionalFormats.Add(conditionalFormat.Clone() as ColumnConditionalFormat);
                    conditionalFormat = null;
                }
            }
        }

        /// <summary>
        /// The current storage for rules. It is null until assigned or until one of the legacy
        /// setters above produces it.
        /// </summary>
        public ConditionalFormat ConditionalFormats { get; set; }
        public BarColumnSettings GridBar { get; set; }

        public ColumnTemplateSettings GridTemplateColumn { get; set; }

        /// <summary>
        /// Gets or sets the mapping column details
        /// </summary>
        public ColumnDetails MappingColumnDetails { get; set; }

        /// <summary>
        /// Gets or sets the mapping name
        /// </summary>
        public string MappingName
        {
            get
            {
                return mappingName;
            }
            set
            {
                mappingName = value;
                // Converts into MappingColumnDetails in the same way, and the getter always
                // returns null.
                if (value != null)
                {
                    MappingColumnDetails = new ColumnDetails { UniqueColumnName = value };
                    mappingName = null;
                }
            }
        }

        /// <summary>
        /// Shallow copy: the new instance shares ConditionalFormats, GridTemplateColumn,
        /// MappingColumnDetails and GridBar with this one. The legacy properties are left out
        /// because their getters always return null.
        /// </summary>
        public object Clone()
        {
            return new ConditionalFormatSettings()
                {
                    ConditionalFormats = this.ConditionalFormats,
                    GridTemplateColumn = this.GridTemplateColumn,
                    MappingColumnDetails = this.MappingColumnDetails,
                    GridBar = this.GridBar
                };

        }
    }

    /// <summary>
    /// URL link settings for a grid column. PropertyChanged is raised only for HasErrors and
    /// UrlLink.
    /// </summary>
    public class GridColumnUrlDetails : System.ComponentModel.INotifyPropertyChanged, ICloneable
    {
        private bool hasErrors;
        private string urlLink;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the caption display name of the column
        /// </summary>
        public string CaptionName { get; set; }

        /// <summary>
        /// Gets or sets the HasErrors of the URL in the Column
        /// </summary>
        public bool HasErrors
        {
            get
            {
                return hasErrors;
            }
            set
            {
                hasErrors = value;
                OnPropertyChanged("HasErrors");
            }
        }

        /// <summary>
        /// Gets or sets the unique column name of the column
        /// </summary>
        public string UniqueColumnName { get; set; }
        /// <summary>
        /// Gets or sets the URL Link of the Column
        /// </summary>

        public string UrlLink
        {
            get
            {
                return urlLink;
            }
            set
            {
                urlLink = value;
                OnPropertyChanged("UrlLink");
            }
        }
        /// <summary>
        /// The clone starts with no PropertyChanged subscribers.
        /// </summary>
        public object Clone()
        {
            return new GridColumnUrlDetails { UniqueColumnName = this.UniqueColumnName, CaptionName = this.CaptionName, UrlLink = this.UrlLink, HasErrors = this.HasErrors };
        }

        /// <summary>
        /// Raised on every set, even when the value is the same.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

    }
}

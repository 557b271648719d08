using Syncfusion.Dashboard.Base.Serialization;
using System.ComponentModel;

namespace Syncfusion.Dashboard.Base.Data
{  
    /// <summary>
    /// Pairs the actual and target KPI columns with display and range settings.
    /// </summary>
    public class KpiInformation 
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="KpiInformation"/> class.
        /// </summary>
        public KpiInformation()
        {
            // The parameterless constructor always creates both columns, so code built this way
            // never sees a null column.
            this.ActualColumn = new KpiColumnInfo();
            this.TargetColumn = new KpiColumnInfo();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KpiInformation"/> class.
        /// </summary>
        /// <param name="actualColumn">The actual column.</param>
        /// <param name="targetColumn">The target column.</param>
        public KpiInformation(KpiColumnInfo actualColumn, KpiColumnInfo targetColumn)
        {
            // With a null argument the property stays null, unlike the parameterless constructor,
            // so callers of this overload must null-check both columns.
            if (actualColumn != null)
            {
                this.ActualColumn = actualColumn;
            }

            if (targetColumn != null)
            {
                this.TargetColumn = targetColumn;
            }
        }

        /// <summary>
        /// Gets or sets the actual column.
        /// </summary>
        /// <value>
        /// The actual column.
        /// </value>
        public KpiColumnInfo ActualColumn { get; set; }

        /// <summary>
        /// Gets or sets the type of the column.
        /// </summary>
        /// <value>
        /// The type of the column.
        /// </value>
        public DeltaColumnType ColumnType { get; set; }

        private string displayExpression;

        /// <summary>
        /// Gets or sets the display expression.
        /// </summary>
        /// <value>
        /// The display expression.
        /// </value>
        public string DisplayExpression
        {
            get { return displayExpression; }
            set { displayExpression = value; }
        }

        private string displayName;

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        /// <value>
        /// The display name.
        /// </value>
        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }

        /// <summary>
        /// Gets or sets the indication.
        /// </summary>
        /// <value>
        /// The indication.
        /// </value>
        public RangeIndicator Indication { get; set; }

        private DeltaCalculationType kpiCalculationType;

        /// <summary>
        /// Gets or sets the type of the KPI calculation.
        /// </summary>
        /// <value>
        /// The type of the KPI calculation.
        /// </value>
        public DeltaCalculationType KpiCalculationType
        {
            get
            {
                return this.kpiCalculationType;
            }

            set
            {
                this.kpiCalculationType = value;
                // Legacy enum spellings are normalized on assignment, so reading back gives the
                // current member.
                switch (this.kpiCalculationType)
                {
                    case DeltaCalculationType.Percentagevariation:
                        this.kpiCalculationType = DeltaCalculationType.PercentageVariation;
                        break;
                    case DeltaCalculationType.Percentageoftarget:
                        this.kpiCalculationType = DeltaCalculationType.PercentageOfTarget;
                        break;
                    case DeltaCalculationType.ValueandPrecentage:
                        this.kpiCalculationType = DeltaCalculationType.ValueAndPercentage;
                        break;   
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the mapping.
        /// </summary>
        /// <value>
        /// The name of the mapping.
        /// </value>
        public string MappingName { get; set; }

        /// <summary>
        /// Gets or sets the maximum value.
        /// </summary>
        /// <value>
        /// The maximum value.
        /// </value>
        public double MaximumValue { get; set; }

        /// <summary>
        /// Gets or sets the minimum value.
        /// </summary>
        /// <value>
        /// The minimum value.
        /// </value>     
        public double MinimumValue { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [set background].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [set background]; otherwise, <c>false</c>.
        /// </value>
        public bool SetBackground { get; set; }

        /// <summary>
        /// Gets or sets the target column.
        /// </summary>
        /// <value>
        /// The target column.
        /// </value>
        public KpiColumnInfo TargetColumn { get; set; }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        public KpiInformation Clone()
        {
            // Both columns are deep-copied so that edits to the clone's columns do not reach the
            // original. Other members are simple values.
            KpiInformation clone = (KpiInformation)this.MemberwiseClone();
            if (ActualColumn != null)
            {
                clone.ActualColumn = this.ActualColumn.Clone();
            }
            if (TargetColumn != null)
            {
                clone.TargetColumn = this.TargetColumn.Clone();
            }
            return clone;
        }
    }
}

namespace Syncfusion.Dashboard.Base.Serialization
{
    using System.Collections.Generic;
    using System.ComponentModel;

    using Syncfusion.Dashboard.Base.Filter;

    /// <summary>
    /// Defines the <see cref="FilterColumnSettings" />
    /// </summary>
    public class FilterColumnSettings
    {
        /// <summary>
        /// Defines exceptedValues
        /// </summary>
        private List<string> exceptedValues = new List<string>();

        /// <summary>
        /// Defines isMultiSequence
        /// </summary>
        private bool isMultiSequence;

        /// <summary>
        /// Defines multipleSequence
        /// </summary>
        private List<FilterSequence> multipleSequence = new List<FilterSequence>();

        /// <summary>
        /// Defines multiSequence
        /// </summary>
        private List<FilterSequence> multiSequence;

        /// <summary>
        /// Defines selectedIndexes
        /// </summary>
        private List<int> selectedIndexes = new List<int>();

        /// <summary>
        /// Defines selectedIndices
        /// </summary>
        private List<int> selectedIndices;

        /// <summary>
        /// Defines selectedOperator
        /// </summary>
        private OperatorType selectedOperator;

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterColumnSettings"/> class.
        /// </summary>
        public FilterColumnSettings()
        {
        }

        /// <summary>
        /// Gets or sets the ColumnInfo
        /// </summary>
        public FieldInfo ColumnInfo { get; set; }

        /// <summary>
        /// Gets or sets the DateFilterInfo
        /// </summary>
        public DateFilter DateFilterInfo { get; set; }

        /// <summary>
        /// Gets or sets the DimensionFilterInfo
        /// </summary>
        public DimensionFilter DimensionFilterInfo { get; set; }

        /// <summary>
        /// Gets or sets the EndSequence
        /// </summary>
        public string EndSequence { get; set; }

        /// <summary>
        /// Gets or sets the ExceptedValues
        /// </summary>
        public List<string> ExceptedValues
        {
            get
            {
                return this.exceptedValues;
            }

            // Null is accepted and replaces the initial empty list.
            set
            {
                this.exceptedValues = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether HasEmpty
        /// </summary>
        public bool HasEmpty { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether HasNull
        /// </summary>
        public bool HasNull { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsExcept
        /// </summary>
        public bool IsExcept { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsMultipleSequence
        /// </summary>
        public bool IsMultipleSequence { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsMultiSequence
        /// </summary>
        public bool IsMultiSequence
        {
            get
            {
                return this.isMultiSequence;
            }

            // True also sets IsMultipleSequence, while false leaves it as it was, so once it is
            // true through this path it stays true. This property is never written back, so the
            // flag persists as IsMultipleSequence.
            set
            {
                this.isMultiSequence = value;
                if (this.isMultiSequence)
                {
                    this.IsMultipleSequence = this.isMultiSequence;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsSequence
        /// </summary>
        public bool IsSequence { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsTop
        /// </summary>
        public bool IsTop { get; set; }

        /// <summary>
        /// Gets or sets the MeasureFilterInfo
        /// </summary>
        public MeasureFilters MeasureFilterInfo { get; set; }

        /// <summary>
        /// Gets or sets the MultipleSequence
        /// </summary>
        public List<FilterSequence> MultipleSequence
        {
            get
            {
                return this.multipleSequence;
            }

            set
            {
                this.multipleSequence = value;
            }
        }

        /// <summary>
        /// Gets or sets the MultiSequence
        /// </summary>
        public List<FilterSequence> MultiSequence
        {
            get
            {
                return this.multiSequence;
            }

            // A non-null list is not copied: MultipleSequence then refers to the same list
            // instance. Null is stored but leaves MultipleSequence alone. When input carries both
            // properties, whichever is set last decides MultipleSequence.
            set
            {
                this.multiSequence = value;
                if (this.multiSequence != null)
                {
                    this.multipleSequence = this.multiSequence;
                }
            }
        }

        /// <summary>
        /// Gets or sets the RelativeDateFilter
        /// </summary>
        public RelativeDateFilter RelativeDateFilter { get; set; }

        /// <summary>
        /// Gets or sets the SelectedIndex
        /// </summary>
        public int SelectedIndex { get; set; }

        /// <summary>
        /// Gets or sets the SelectedIndexes
        /// </summary>
        public List<int> SelectedIndexes
        {
            get
            {
                return this.selectedIndexes;
            }

            set
            {
                this.selectedIndexes = value;
            }
        }

        /// <summary>
        /// Gets or sets the SelectedIndices
        /// </summary>
        public List<int> SelectedIndices
        {
            get
            {
                return this.selectedIndices;
            }

            // Same sharing as MultiSequence: a non-null list becomes SelectedIndexes itself, and
            // null changes nothing there. SelectedIndices is never written back, so saved output
            // carries SelectedIndexes.
            set
            {
                this.selectedIndices = value;
                if (this.selectedIndices != null)
                {
                    this.selectedIndexes = this.selectedIndices;
                }
            }
        }

        /// <summary>
        /// Gets or sets the SelectedOperator
        /// </summary>
        public OperatorType SelectedOperator
        {
            get
            {
                return this.selectedOperator;
            }

            // After storing, maps AND to And, OR to Or, NAND to AndNot and NOR to OrNot, so the
            // getter never returns those upper-case members. Any other operator is kept as given.
            set
            {
                this.selectedOperator = value;
                switch (this.selectedOperator)
                {
                    case OperatorType.AND:
                        this.selectedOperator = OperatorType.And;
                        break;
                    case OperatorType.OR:
                        this.selectedOperator = OperatorType.Or;
                        break;
                    case OperatorType.NAND:
                        this.selectedOperator = OperatorType.AndNot;
                        break;
                    case OperatorType.NOR:
                        this.selectedOperator = OperatorType.OrNot;
                        break;
                    default:
                        break;
                }

            }
        }

        /// <summary>
        /// Gets or sets the StartSequence
        /// </summary>
        public string StartSequence { get; set; }

        /// <summary>
        /// Gets or sets the TopProperties
        /// </summary>
        public TopNFilterProperties TopProperties { get; set; }

        /// <summary>
        /// The ShouldSerializeIsMultiSequence
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeIsMultiSequence()
        {
            // Always false: the flag is read on input and persists through IsMultipleSequence.
            return false;
        }

        /// <summary>
        /// The ShouldSerializeMultiSequence
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeMultiSequence()
        {
            // Always false: the list is read on input and persists through MultipleSequence.
            return false;
        }

        /// <summary>
        /// The ShouldSerializeSelectedIndices
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeSelectedIndices()
        {
            // Always false: the list is read on input and persists through SelectedIndexes.
            return false;
        }
    }
}

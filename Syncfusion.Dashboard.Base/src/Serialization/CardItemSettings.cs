using System.Collections.Generic;
using System.ComponentModel;
using Syncfusion.Dashboard.Core.CustomColor;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Several settings come in pairs. ActualValueFontsize, HeaderFontsize, SubtitleFontsize,
    /// VariationValueFontsize and CardArrangeMentType forward non-null values to
    /// ActualValueTextFontSize, HeaderTextFontSize, SubtitleTextFontSize, VariationTextFontSize and
    /// ArrangementType. The forwarding names are never written to XML, so only the second name of
    /// each pair is saved.
    /// </summary>
    public class CardItemSettings
    {
        #region Private Fields
        /// <summary>
        /// These fields back only the forwarding properties. After loading XML that uses only the
        /// paired names, they stay null, so read the TextFontSize and ArrangementType properties
        /// instead.
        /// </summary>
        private string actualValueFontsize;
        private string cardArrangeMentType;
        private string headerFontsize;
        private string subtitleFontsize;
        private string variationValueFontsize;
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the actual ValueFontsize
        /// </summary>
        public string ActualValueFontsize
        {
            // Returns only what was set through this property, not ActualValueTextFontSize.
            get
            {
                return actualValueFontsize;
            }

            // A non-null value is copied to ActualValueTextFontSize, and null leaves it unchanged.
            // When XML holds both names, XmlSerializer applies them in document order, so the
            // later one wins. For example, ActualValueFontsize "14" followed by
            // ActualValueTextFontSize "16" leaves 16.
            set
            {
                actualValueFontsize = value;
                if (actualValueFontsize != null)
                {
                    ActualValueTextFontSize = actualValueFontsize;
                }
            }
        }

        /// <summary>
        /// Gets or sets the actualValue TextFontSize
        /// </summary>
        public string ActualValueTextFontSize { get; set; }

        /// <summary>
        /// Gets or sets the actualValue Foreground
        /// </summary>
        public string ActualValueForeground { get; set; }

        /// <summary>
        /// Gets or sets the actualValue Prefix
        /// </summary>
        public string ActualValuePrefix { get; set; }

        /// <summary>
        /// Gets or sets the actualValue Textalignment
        /// </summary>
        public string ActualValueTextAlignment { get; set; }

        /// <summary>
        /// Gets or sets the secondaryValue Alignment
        /// </summary>
        public string SecondaryValueAlignment { get; set; }

        /// <summary>
        /// Gets or sets the primaryValue Alignment
        /// </summary>
        public string PrimaryValueAlignment { get; set; }

        /// <summary>
        /// Gets or sets the additionalValue Alignment
        /// </summary>
        public string AdditionalValueAlignment { get; set; }

        /// <summary>
        /// Gets or sets the cardArrangementCount
        /// </summary>
        public int CardArrangementCount { get; set; }

        /// <summary>
        /// Gets or sets the arrangementType
        /// </summary>
        public string ArrangementType { get; set; }

        /// <summary>
        /// Gets or sets the cardArrangeMentType
        /// </summary>
        public string CardArrangeMentType
        {
            get
            {
                return cardArrangeMentType;
            }

            // Forwards non-null values to ArrangementType, and null leaves ArrangementType as it
            // was. CardArrangementCount is 0 until set.
            set
            {
                cardArrangeMentType = value;
                if (cardArrangeMentType != null)
                {
                    ArrangementType = cardArrangeMentType;
                }
            }
        }

        /// <summary>
        /// Gets or sets the CardBGProperties
        /// </summary>
        public CardItemsSettings CardBGProperties { get; set; }

        /// <summary>
        /// Gets or sets the card headerFontsize
        /// </summary>
        public string HeaderFontsize
        {
            get
            {
                return headerFontsize;
            }

            // Same forwarding as ActualValueFontsize, into HeaderTextFontSize.
            set
            {
                headerFontsize = value;
                if (headerFontsize != null)
                {
                    HeaderTextFontSize = headerFontsize;
                }
            }
        }

        /// <summary>
        /// Gets or sets the header TextFontSize
        /// </summary>
        public string HeaderTextFontSize { get; set; }

        /// <summary>
        /// Gets or sets the header Foreground
        /// </summary>
        public string HeaderForeground { get; set; }

        /// <summary>
        /// Gets or sets the headerText
        /// </summary>
        public string HeaderText { get; set; }

        /// <summary>
        /// Gets or sets the header Textalignment
        /// </summary>
        public string HeaderTextAlignment { get; set; }

        /// <summary>
        /// Gets or sets the whether highervalue is good or low value is not good
        /// </summary>
        public bool HigherValueGood { get; set; }

        /// <summary>
        /// Gets or sets for whether this property value is set by user
        /// </summary>
        public bool IsUserSet { get; set; }

        /// <summary>
        /// selected values of card  
        /// </summary>
        private List<SelectedRowValue> selectedValues = new List<SelectedRowValue>();

        /// <summary>
        /// Gets or sets the SelectedValues
        /// </summary>
        public List<SelectedRowValue> SelectedValues { get { return selectedValues; } set { selectedValues = value; } }

        /// <summary>
        /// Gets or sets for whether show custom header
        /// </summary>
        public bool ShowCustomHeader { get; set; }

        /// <summary>
        /// Gets or sets for whether show header
        /// </summary>
        public bool ShowHeader { get; set; }

        /// <summary>
        /// Gets or sets for whether show indicator only
        /// </summary>
        public bool ShowIndicatorOnly { get; set; }

        /// <summary>
        /// Gets or sets for whether show subtitle
        /// </summary>
        public bool ShowSubtitle { get; set; }

        /// <summary>
        /// Gets or sets for whether enable compact view
        /// </summary>
        public bool EnableCompactView { get; set; }

        /// <summary>
        /// Gets or sets for whether use uniform font size
        /// </summary>
        public bool UniformFontSize { get; set; }

        /// <summary>
        /// show actual value
        /// </summary>
        private bool showActualValue = true;

        /// <summary>
        /// Gets or sets the ShowActualValue
        /// </summary>
        public bool ShowActualValue
        {
            // showActualValue and the three Show flags below start true, so a new card shows
            // actual, secondary, primary and indicator values until they are turned off.
            // ShowHeader, ShowSubtitle and the other plain bool properties start false.
            get { return showActualValue; }
            set { showActualValue = value; }
        }

        /// <summary>
        /// show secondary value
        /// </summary>
        private bool showSecondaryValue = true;

        /// <summary>
        /// Gets or sets the ShowSecondaryValue
        /// </summary>
        public bool ShowSecondaryValue
        {
            get { return showSecondaryValue; }
            set { showSecondaryValue = value; }
        }

        /// <summary>
        /// show primary value
        /// </summary>
        private bool showPrimaryValue = true;

        /// <summary>
        /// Gets or sets the ShowPrimaryValue
        /// </summary>
        public bool ShowPrimaryValue
        {
            get { return showPrimaryValue; }
            set { showPrimaryValue = value; }
        }

        /// <summary>
        /// show indicator
        /// </summary>
        private bool showIndicator = true;

        /// <summary>
        /// Gets or sets the ShowIndicator
        /// </summary>
        public bool ShowIndicator
        {
            get { return showIndicator; }
            set { showIndicator = value; }
        }

        /// <summary>
        /// Gets or sets the card subtitleFontsize
        /// </summary>
        public string SubtitleFontsize
        {
            get
            {
                return subtitleFontsize;
            }

            // Forwards into SubtitleTextFontSize, and null does not clear it.
            set
            {
                subtitleFontsize = value;
                if (subtitleFontsize != null)
                {
                    SubtitleTextFontSize = subtitleFontsize;
                }
            }
        }

        /// <summary>
        /// Gets or sets the subtitle TextFontSize
        /// </summary>
        public string SubtitleTextFontSize { get; set; }

        /// <summary>
        /// Gets or sets the subtitle Foreground
        /// </summary>
        public string SubtitleForeground { get; set; }

        /// <summary>
        /// Gets or sets the subtitleText
        /// </summary>
        public string SubtitleText { get; set; }

        /// <summary>
        /// Gets or sets the target value prefix
        /// </summary>
        public string TargetValuePrefix { get; set; }

        /// <summary>
        /// Gets or sets the TargetValueType
        /// </summary>
        public TargetValueType TargetValueType { get; set; }

        /// <summary>
        /// Gets or sets the VariationType
        /// </summary>
        public string VariationType { get; set; }

        /// <summary>
        /// Gets or sets the SparklineSettings
        /// </summary>
        public SparkLineSettings SparklineSettings { get; set; }

        /// <summary>
        /// Gets or sets the card variationValueFontsize
        /// </summary>
        public string VariationValueFontsize
        {
            get
            {
                return variationValueFontsize;
            }

            // Forwards into VariationTextFontSize, and null does not clear it.
            set
            {
                variationValueFontsize = value;
                if (variationValueFontsize != null)
                {
                    VariationTextFontSize = variationValueFontsize;
                }
            }
        }

        /// <summary>
        /// Gets or sets the variation TextFontSize
        /// </summary>
        public string VariationTextFontSize { get; set; }

        /// <summary>
        /// Gets or sets the HasCustomTitle
        /// </summary>
        public bool HasCustomTitle { get; set; }

        /// <summary>
        /// Gets or sets the variation Foreground
        /// </summary>
        public string VariationValueForeground { get; set; }

        /// <summary>
        /// Gets or sets the ColorSets
        /// </summary>
        public ColorSets ColorSets { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// XmlSerializer calls these ShouldSerialize methods and skips the forwarding properties
        /// because each returns false. EditorBrowsable Never hides them from IntelliSense.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeActualValueFontsize()
        {
            return false;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeCardArrangeMentType()
        {
            return false;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeHeaderFontsize()
        {
            return false;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeSubtitleFontsize()
        {
            return false;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeVariationValueFontsize()
        {
            return false;
        }

        #endregion
    }
}

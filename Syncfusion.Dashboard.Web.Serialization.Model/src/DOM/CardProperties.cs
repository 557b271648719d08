using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Card;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common;
using Syncfusion.Dashboard.Core.CustomColor;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM
{
    /// <summary>
    /// CardProperties class.
    /// </summary>
    public class CardProperties : WidgetProperties
    {
        #region Properties

        /// <summary>
        /// get and set Direction.
        /// </summary>
        public bool Direction { get; set; }
       
        /// <summary>
        /// get and set ShowIndicatorOnly.
        /// </summary>
        public bool ShowIndicatorOnly { get; set; }
       
        /// <summary>
        /// get and set PrimaryValueType.
        /// </summary>
        public string PrimaryValueType { get; set; }
       
        /// <summary>
        /// get and set SecondaryValueType.
        /// </summary>
        public string SecondaryValueType { get; set; }
       
        /// <summary>
        /// get and set ValueAlignment.
        /// </summary>
        public TextAlignment ValueAlignment { get; set; }
       
        /// <summary>
        ///  get and set TitleSettings.
        /// </summary>
        public TitleSetting TitleSettings { get; set; }
       
        /// <summary>
        /// get and set SubTitleSettings.
        /// </summary>
        public SubTitleSetting SubTitleSettings { get; set; }
       
        /// <summary>
        /// get and set ActualValueForeground.
        /// </summary>
        public string ActualValueForeground { get; set; }
       
        /// <summary>
        /// get and set ActualValuePrefix.
        /// </summary>
        public string ActualValuePrefix { get; set; }
       
        /// <summary>
        /// get and set TargetValuePrefix.
        /// </summary>
        public string TargetValuePrefix { get; set; }
       
        /// <summary>
        /// get and set CustomRangeSettings.
        /// </summary>
        public CardCustomRangeSetting CustomRangeSettings { get; set; }
       
        /// <summary>
        /// get and set UrlLink.
        /// </summary>
        public UrlLink UrlLink { get; set; }
       
        /// <summary>
        /// get and set HasCustomTitle.
        /// </summary>
        public bool HasCustomTitle { get; set; }
       
        /// <summary>
        /// get and set ColorSets.
        /// </summary>
        public ColorSets ColorSets { get; set; }
       
        /// <summary>
        /// get and set SparklineSettings.
        /// </summary>
        public SparkLineSettings SparklineSettings { get; set; }
       
        /// <summary>
        /// get and set EnableCompactView.
        /// </summary>
        public bool EnableCompactView { get; set; }
       
        /// <summary>
        ///  get and set UniformSizing.
        /// </summary>
        public bool UniformSizing { get; set; }
       
        /// <summary>
        /// get and set AdditionalValueAlignment.
        /// </summary>
        public TextAlignment AdditionalValueAlignment { get; set; }
       
        /// <summary>
        /// get and set ActualValueTextAlignment.
        /// </summary>
        public TextAlignment ActualValueTextAlignment { get; set; }
       
        /// <summary>
        /// get and set SecondaryValueAlignment.
        /// </summary>
        public TextAlignment SecondaryValueAlignment { get; set; }
       
        /// <summary>
        /// get and set PrimaryValueAlignment.
        /// </summary>
        public TextAlignment PrimaryValueAlignment { get; set; }
       
        /// <summary>
        /// get and set ShowActualValue.
        /// </summary>
        public bool ShowActualValue { get; set; }
       
        /// <summary>
        /// get and set ShowSecondaryValue.
        /// </summary>
        public bool ShowSecondaryValue { get; set; }
       
        /// <summary>
        /// get and set ShowPrimaryValue.
        /// </summary>
        public bool ShowPrimaryValue { get; set; }
       
        /// <summary>
        /// get and set ShowIndicator.
        /// </summary>
        public bool ShowIndicator { get; set; }

        #endregion
    }
}

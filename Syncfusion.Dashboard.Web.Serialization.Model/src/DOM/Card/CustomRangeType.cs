namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.Card
{
    /// <summary>
    /// Kind of the custom ranges of a card; no member is used by the designer model yet.
    /// </summary>
    public enum CustomRangeType
    {
    }
}

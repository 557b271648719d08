namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.Card
{
    /// <summary>
    /// Shape of a card's spark line.
    /// </summary>
    public enum SparkLineType
    {
        Line,
        Column,
        Area,
        WinLoss
    }
}

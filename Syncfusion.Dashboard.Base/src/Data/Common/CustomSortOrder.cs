namespace Syncfusion.Dashboard.Base.Data.Common
{
    /// <summary>
    /// Sort-order choices; IsAlphabetic is 0, the value of an unset order.
    /// </summary>
    public enum CustomSortOrder
    {
        IsAlphabetic,
        DataSource,
        Field,
        Manual,
        None,
        Ascending,
        Descending
    }
}

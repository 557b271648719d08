namespace Syncfusion.Dashboard.Base.Filter
{
    /// <summary>
    /// Entry of the TopNFilterInfo filter lists.
    /// </summary>
    public class FilterColumn
    {
    }
}

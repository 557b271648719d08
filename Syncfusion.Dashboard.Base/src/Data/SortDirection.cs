/*
 * Sort directions; Ascending is 0, so an unset CustomSortDirection reads as Ascending.
 */
namespace Syncfusion.Dashboard.Base.Data
{
    public enum SortDirection
    {
        Ascending,
        Descending,
        None,
        BasedOnSortFieldCondition
    }
}

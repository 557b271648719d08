namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM
{
    /// <summary>
    /// Condition of an initial dimension filter; converted by name to and from the saved text filter option, so the names match it.
    /// </summary>
    public enum DimesnionFilterCondition
    {
        Contains,
        StartsWith,
        EndsWith,
        NotContains,
        Include,
        Exclude,
        IsNull,
        IsNotNull,
        IsEmpty,
        IsNotEmpty,
        Equals,
        DoesNotEquals,
        NotBeginsWith,
        NotEndsWith,
        None
    }
}

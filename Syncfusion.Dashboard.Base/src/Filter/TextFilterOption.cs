/*
 * Text match choices; Contains is 0, the value of an unset option, while None comes last at 14.
 */
namespace Syncfusion.Dashboard.Base.Filter
{
    public enum TextFilterOption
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

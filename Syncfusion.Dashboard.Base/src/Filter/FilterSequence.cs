namespace Syncfusion.Dashboard.Base.Filter
{
    /// <summary>
    /// Entry of FilterColumnSettings.MultipleSequence.
    /// </summary>
    public class FilterSequence
    {
    }
}

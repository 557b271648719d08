namespace Syncfusion.Dashboard.Web.Data.Handler.DataProviders
{
    /// <summary>
    /// The field separator of a delimited (CSV) source.
    /// </summary>
    public enum SeparatorType
    {
        Comma,
        SemiColon,
        Space,
        Tab
    }
}

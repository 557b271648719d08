namespace Syncfusion.Dashboard.Base.Filter
{
    public enum RelativeDateFilterType
    {
        /// <summary>
        /// RelativeDate is 0, so an unset Type reads RelativeDate.
        /// </summary>
        RelativeDate,
        Custom
    }
}

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Determines the type of refresh.
    /// </summary>
    public enum RefreshType
    {
        /// <summary>
        /// Dashboard reloads on refresh.
        /// </summary>
        Dashboard,

        /// <summary>
        /// Widgets reload on refresh.
        /// </summary>
        Widget
    }
}

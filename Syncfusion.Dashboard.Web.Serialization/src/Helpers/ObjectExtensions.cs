namespace Syncfusion.Dashboard.Web.Serialization.Helpers
{
    /// <summary>
    /// Null test in extension form, as DataFetchHelper calls it on looked-up fields.
    /// </summary>
    public static class ObjectExtensions
    {
        /// <summary>
        /// True when the value is null.
        /// </summary>
        public static bool IsNull(this object value)
        {
            return value == null;
        }
    }
}

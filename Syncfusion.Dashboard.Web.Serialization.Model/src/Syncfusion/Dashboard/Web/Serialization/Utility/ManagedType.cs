namespace Syncfusion.Dashboard.Web.Serialization.Utility
{
    /// <summary>
    /// ManagedType class.
    /// </summary>
    public class ManagedType
    {
        /// <summary>
        /// Null constant.
        /// </summary>
        public const string Null = "(Null)";

        /// <summary>
        /// Blank constant.
        /// </summary>
        public const string Blank = "(Blanks)";
    }
}

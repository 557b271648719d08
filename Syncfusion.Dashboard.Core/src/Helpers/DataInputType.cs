namespace Syncfusion.Dashboard.Core.Helpers
{
    /// <summary>
    /// Data inputs the dashboard can accept.
    /// </summary>
    public enum DataInputType
    {
        /// <summary>
        /// JSON input.
        /// </summary>
        Json,

        Csv,

        Xml
    }
}

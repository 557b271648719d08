namespace Syncfusion.Dashboard.Base.Data
{
    public enum ConnectOption
    {
        /// <summary>
        /// The only member, ConnectionString, is 0.
        /// </summary>
        ConnectionString,
        Default
    }
}

namespace Syncfusion.Dashboard.Base.Data
{
    public enum ConnectOption
    {
        /// <summary>
        /// ConnectionString is 0, the value of an unset option.
        /// </summary>
        ConnectionString,
        Default
    }
}

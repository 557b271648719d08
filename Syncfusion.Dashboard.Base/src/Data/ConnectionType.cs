namespace Syncfusion.Dashboard.Base.Data
{
    public enum ConnectionType
    {
        /// <summary>
        /// Relational is 0, the value of an unset type.
        /// </summary>
        Relational,
        Standard
    }
}

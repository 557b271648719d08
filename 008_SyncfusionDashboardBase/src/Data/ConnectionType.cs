namespace Syncfusion.Dashboard.Base.Data
{
    public enum ConnectionType
    {
        /// <summary>
        /// Relational is the only member, with value 0.
        /// </summary>
        Relational,
        Standard
    }
}

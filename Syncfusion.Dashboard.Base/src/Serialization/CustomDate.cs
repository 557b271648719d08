namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Defines the <see cref="CustomDate" /> of a FieldInfo
    /// </summary>
    public class CustomDate
    {
    }
}

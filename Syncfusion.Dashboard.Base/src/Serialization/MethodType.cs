namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Helds the Http method
    /// </summary>
    public enum MethodType
    {
        /// <summary>
        /// Values are fixed explicitly, so reordering keeps Get at 0 and Post at 1.
        /// </summary>
        Get = 0,
        Post = 1
    }
}

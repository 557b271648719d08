namespace Syncfusion.Dashboard.Base.Data
{
    /// <summary>
    /// Determines the type of Web Authentication Class like 
    /// 1.HttpBasic
    /// 2.NoAuthentication
    /// 3.Azure
    /// 4.OAuth
    /// </summary>
    public enum WebAuthenticationType
    {
        /// <summary>
        /// HttpBasic is 0, so an unset value means HttpBasic, not NoAuthentication.
        /// </summary>
        HttpBasic,
        NoAuthentication,
        Azure,
        OAuth
    }
}

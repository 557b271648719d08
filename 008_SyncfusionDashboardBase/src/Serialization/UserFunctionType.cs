namespace Syncfusion.Dashboard.Base.Serialization
{
    public enum UserFunctionType
    {
        /// <summary>
        /// There is no None member, so an unset value reads CurrentUser (0).
        /// </summary>
        CurrentUser,
        FullName,
        Email
    }
}

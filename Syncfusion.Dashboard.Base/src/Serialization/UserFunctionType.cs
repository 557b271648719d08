namespace Syncfusion.Dashboard.Base.Serialization
{
    public enum UserFunctionType
    {
        /// <summary>
        /// None is the last member, so an unset value still reads CurrentUser (0).
        /// </summary>
        CurrentUser,
        FullName,
        Email,
        None
    }
}

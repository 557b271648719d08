/*
 * Same names as CurrentUserType, but Email and FullName swap numbers (2, 3).
 */
namespace Syncfusion.Dashboard.Base.Serialization
{
    public enum UserFilterBasedOn
    {
        None,
        UserName,
        Email,
        FullName
    }
}

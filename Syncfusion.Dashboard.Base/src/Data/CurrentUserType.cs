/*
 * Current-user identifiers; QueryParameters.ParameterValue sets one from a matching token.
 */
namespace Syncfusion.Dashboard.Base.Data
{
    public enum CurrentUserType
    {
        None,
        UserName,
        FullName,
        Email
    }
}

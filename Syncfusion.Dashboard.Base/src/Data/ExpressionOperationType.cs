/*
 * Two operation kinds: Add (0, the unset value) and Delete.
 */
namespace Syncfusion.Dashboard.Base.Data
{
    public enum ExpressionOperationType
    {
        Add,
        Delete,
    }
}

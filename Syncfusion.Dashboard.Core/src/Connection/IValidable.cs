/*
 * Validates against a dashboard and query; QueryTable reports a failure through the result's
 * Exception.
 */
namespace Syncfusion.Dashboard.Core.Connection
{
    public interface IValidable
    {
        OperationResult<bool> Validate(DashboardContainer dashboard, QueryObject query);
    }
}

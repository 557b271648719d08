/*
 * Kind of expression: control-level or data source-level.
 */
namespace Syncfusion.Dashboard.Core.DataSources.Expression
{
    public enum ExpressionType
    {
        Control,

        DataSource
    }
}

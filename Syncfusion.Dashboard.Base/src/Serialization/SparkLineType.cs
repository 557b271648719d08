/*
 * Sparkline kinds; Line is 0, the value of an unset field.
 */
namespace Syncfusion.Dashboard.Base.Serialization
{
    public enum SparkLineType
    {
        Line,
        Area,
        Column,
        WinLoss
    }
}

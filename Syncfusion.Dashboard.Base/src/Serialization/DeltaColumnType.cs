/*
 * Delta column kinds; Value is 0, the value of an unset field.
 */
namespace Syncfusion.Dashboard.Base.Serialization
{
    public enum DeltaColumnType
    {
        Value,
        Bar
    }
}

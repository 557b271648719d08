/*
 * Two indicator directions; GreaterIsGood is 0, the value of an unset field.
 */
namespace Syncfusion.Dashboard.Base.Serialization
{
    public enum RangeIndicator
    {
        GreaterIsGood,
        LessIsGood
    }
}

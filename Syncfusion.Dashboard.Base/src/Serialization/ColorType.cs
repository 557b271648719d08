/*
 * Color kinds; SingleColor is 0, the value of an unset field.
 */
namespace Syncfusion.Dashboard.Base.Serialization
{
    public enum ColorType
    {
        SingleColor,
        GradientColor,
        Text,
        Background
    }
}

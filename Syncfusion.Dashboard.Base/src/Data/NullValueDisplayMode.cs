/*
 * Null display choices; Default is 0, the value of an unset field.
 */
namespace Syncfusion.Dashboard.Base.Data
{
    public enum NullValueDisplayMode
    {
        Default,
        ShowAsNull,
        Hide,
        CustomText
    }
}

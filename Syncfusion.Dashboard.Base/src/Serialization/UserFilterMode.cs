/*
 * Two filter modes; Manual is 0, the value of an unset mode.
 */
namespace Syncfusion.Dashboard.Base.Serialization
{
    public enum UserFilterMode
    {
        Manual,
        Auto
    }
}

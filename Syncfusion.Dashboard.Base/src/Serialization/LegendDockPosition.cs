/*
 * Legend positions; Left is 0, the value of an unset field.
 */
namespace Syncfusion.Dashboard.Base.Serialization
{
    public enum LegendDockPosition
    {
        Left,
        Right,
        Top,
        Bottom
    }
}

/*
 * Every value is explicit and listed out of numeric order; together they cover 0 to 8 with none
 * repeated.
 */
namespace Syncfusion.Dashboard.Base.Serialization
{
    public enum GaugeFrameType
    {
        FullCircle = 0,
        HalfCircularUp = 1,
        HalfCircularDown = 6,
        HalfCircularLeft = 7,
        HalfCircularRight = 8,
        RightQuarter = 2,
        DarkOuterFrames = 3,
        LeftQuarter = 4,
        InnerTopGradient = 5
    }
}

/*
 * Recurrence choices; EveryWeekday and EveryWeekDay are separate members with separate values.
 */
namespace Syncfusion.Dashboard.Base.Data
{
    public enum RecursType
    {
        Every,
        EveryWeekday, 
        Day,
        The,
        FirstTheType, 
        SecondTheType,
        EveryWeekDay
    }
}

/*
 * Separator kinds; Comma is 0, the value of an unset field.
 */
namespace Syncfusion.Dashboard.Base.Serialization
{
    public enum SeparatorType
    {
        Comma,
        SemiColon,
        Space,
        Tab
    }
}

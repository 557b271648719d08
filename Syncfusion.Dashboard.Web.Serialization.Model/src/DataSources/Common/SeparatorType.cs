/*
 * Separator kinds numbered 0 to 3; Comma is 0 and the default, Tab is 3.
 */
namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common
{
    public enum SeparatorType
    {
        Comma,
        SemiColon,
        Space,
        Tab
    }
}

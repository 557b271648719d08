/*
 * URL link kinds; Row is 0, the value of an unset field.
 */
namespace Syncfusion.Dashboard.Base.Serialization
{
    public enum UrlLinkType
    {
        Row,
        Column,
        Report,
        Url,
        Split,
        Combined
    }
}

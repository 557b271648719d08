/*
 * Eight web resource kinds; the first member is 0, the unset value.
 */
namespace Syncfusion.Dashboard.Base.Data
{
    public enum WebResourceTypes
    {
        Twitter,
        Facebook,
        LinkedIn,
        Google,
        Yahoo,
        Instagram,
        Dropbox,
        GitHub
    }
}

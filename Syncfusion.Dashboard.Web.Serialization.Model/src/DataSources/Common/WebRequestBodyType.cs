/*
 * Web request body kinds on one line; Parameters is 0 and the default, Raw is 1.
 */
namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common
{
    public enum WebRequestBodyType
    {
        Parameters, Raw
    }
}

/*
 * Request body kinds; Parameters is 0, the value of an unset field.
 */
namespace Syncfusion.Dashboard.Base.Serialization
{
    public enum WebRequestBodyType
    {
        Parameters,
        Raw
    }
}

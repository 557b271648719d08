namespace Syncfusion.Dashboard.Web.Data.Handler.Model
{
    /// <summary>
    /// How a web source's POST body is sent: as form parameters or as the raw text.
    /// </summary>
    public enum WebRequestBodyType
    {
        Parameters,
        Raw
    }
}

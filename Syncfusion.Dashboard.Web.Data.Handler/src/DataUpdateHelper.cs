namespace Syncfusion.Dashboard.Web.Data.Handler
{
    /// <summary>
    /// Updates the data of a designer client's data sources.
    /// </summary>
    public class DataUpdateHelper
    {
        public DataUpdateHelper(string clientId)
        {
            this.ClientId = clientId;
        }

        /// <summary>
        /// Gets the designer client whose data is updated.
        /// </summary>
        public string ClientId { get; private set; }
    }
}

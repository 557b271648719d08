namespace Syncfusion.Dashboard.Service.Base.Implementation.CommonService
{
    using System;
    using Syncfusion.Dashboard.Web.Data.Handler.Model;
    using Syncfusion.Dashboard.Web.Serialization.Model.DataSources;

    /// <summary>
    /// Helpers shared by the data services.
    /// </summary>
    public static class DBServiceHelper
    {
        /// <summary>
        /// Gets how the JSON reply of a web source is read: a Google Analytics connection keeps its listed columns as text.
        /// </summary>
        /// <param name="oAuthConnection">The OAuth connection of the web source, if any</param>
        /// <returns>The JSON handling of the source</returns>
        public static JsonHandlerConnectionType GetJsonHandlerConnectionType(OAuthConnectionData oAuthConnection)
        {
            return oAuthConnection != null && string.Equals(oAuthConnection.Provider, "Google", StringComparison.OrdinalIgnoreCase) && string.Equals(oAuthConnection.Service, "analytics", StringComparison.OrdinalIgnoreCase)
                ? JsonHandlerConnectionType.GoogleAnalytics
                : JsonHandlerConnectionType.Default;
        }
    }
}

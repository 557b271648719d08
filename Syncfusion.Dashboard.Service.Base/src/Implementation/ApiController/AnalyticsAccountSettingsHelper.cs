using Syncfusion.Dashboard.Web.OAuth.Model;
using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model;

namespace Syncfusion.Dashboard.Service.Base.Implementation.ApiController
{
    /// <summary>
    /// AnalyticsAccountSettingsHelper class to initialize the objects based on the provider
    /// </summary>
    public class AnalyticsAccountSettingsHelper
    {
        /// <summary>
        /// AnalyticsAccountSettingsHelper
        /// </summary>
        /// <param name="provider">OAuthProviderType</param>
        #region private objects
        private OAuthProviderType providerInfo;
        private IAnalyticsAccountSettings handler;
        #endregion
        #region Constructor
        /// <summary>
        /// The handler is chosen once here, so the provider cannot change for the life of this
        /// helper.
        /// </summary>
        public AnalyticsAccountSettingsHelper(OAuthProviderType provider)
        {
            providerInfo = provider;
            // Must run after providerInfo is set, because the handler choice switches on it.
            handler = GetIAnalyticsAccountSettingsHandler();
        }
        #endregion
        /// <summary>
        /// AccountURL
        /// </summary>
        /// <returns>string</returns>
        #region public Methods
        public string AccountURL()
        {
            return handler.GetAccountsURL();
        }
        /// <summary>
        /// PropertyURL
        /// </summary>
        /// <param name="request">AnalyticsAccountSettings</param>
        /// <returns>string</returns>
        public string PropertyURL(AnalyticsAccountSettings request)
        {
            return handler.GetPropertiesURL(request);
        }
        /// <summary>
        /// ViewsURL
        /// </summary>
        /// <param name="request">AnalyticsAccountSettings</param>
        /// <returns></returns>
        public string ViewsURL(AnalyticsAccountSettings request)
        {
            return handler.GetViewsURL(request);
        }
        #endregion
        #region private methods
        /// <summary>
        /// Only Google has a handler; any other provider yields null, and every public method then
        /// throws a NullReferenceException on first use.
        /// </summary>
        private IAnalyticsAccountSettings GetIAnalyticsAccountSettingsHandler()
        {
            switch (providerInfo) // Getting IAnalyticsAccountSettings object corresponding to specified provider
            {
                case OAuthProviderType.Google:
                    return new AnalyticsAccountUrl();
            }
            return null;
        }
        #endregion
    }
}

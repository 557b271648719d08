using Syncfusion.Dashboard.Web.OAuth.Model;
using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model;

namespace Syncfusion.Dashboard.Service.Base.Implementation.ApiController
{
    /// <summary>
    /// AnalyticsAccountUrl class to get the urls for the needed rest APIs
    /// </summary>
    public class AnalyticsAccountUrl : IAnalyticsAccountSettings
    {
        /// <summary>
        /// getAccountUrl to get list of accounts
        /// getPropertyUrl to get web properties based on the accountID
        /// getViewsUrl to views property based on the accoundId and propertyId
        /// </summary>
        #region private Strings
        private const string accounturl = @"https://www.googleapis.com/analytics/v3/management/accounts";
        /// <summary>
        /// The account id fills {0}; it is inserted unescaped, so it must already be safe for a URL
        /// path.
        /// </summary>
        private const string propertyUrl = @"https://www.googleapis.com/analytics/v3/management/accounts/{0}/webproperties";
        /// <summary>
        /// {0} is the account id and {1} the property id, in that order, matching the argument
        /// order in GetViewsURL.
        /// </summary>
        private const string viewsUrl = @"https://www.googleapis.com/analytics/v3/management/accounts/{0}/webproperties/{1}/profiles";
        #endregion
        /// <summary>
        /// GetAccountsURL
        /// </summary>
        /// <returns>string</returns>
        #region public methods
        public string GetAccountsURL()
        {
            return accounturl;
        }
        /// <summary>
        /// GetPropertiesURL
        /// </summary>
        /// <param name="request">AnalyticsAccountSettings</param>
        /// <returns>string</returns>
        public string GetPropertiesURL(AnalyticsAccountSettings request)
        {
            // Throws if request is null; a null accountId formats as an empty segment, giving
            // "accounts//webproperties".
            return string.Format(propertyUrl, request.accountId);
        }
        /// <summary>
        /// GetViewsURL
        /// </summary>
        /// <param name="request">AnalyticsAccountSettings</param>
        /// <returns></returns>
        public string GetViewsURL(AnalyticsAccountSettings request)
        {
            return string.Format(viewsUrl, request.accountId, request.propertyId);
        }
        #endregion
    }
}

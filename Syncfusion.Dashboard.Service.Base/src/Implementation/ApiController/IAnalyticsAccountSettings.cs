/*
 * Declares how to build request URLs that list analytics accounts, and then properties and views
 * for a given AnalyticsAccountSettings request.
 */
using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model;
using System.Web;
using Newtonsoft.Json.Linq;
using System.Web.Script.Serialization;

namespace Syncfusion.Dashboard.Service.Base.Implementation.ApiController
{
    interface IAnalyticsAccountSettings
    {
        string GetAccountsURL();
        string GetPropertiesURL(AnalyticsAccountSettings request);
        string GetViewsURL(AnalyticsAccountSettings request);
    }
}

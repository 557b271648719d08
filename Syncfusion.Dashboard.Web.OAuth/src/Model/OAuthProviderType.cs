/*
 * Lists the OAuth providers the library knows, with None as the default value 0.
 * OAuthConfigurationModel stores Provider through StringEnumConverter, so configuration JSON holds
 * these member names, and renaming one breaks saved files.
 */
namespace Syncfusion.Dashboard.Web.OAuth.Model
{
    public enum OAuthProviderType
    {
        None,
        Google,
        Facebook,
        Twitter,
        Salesforce,
        Smartsheet,
        Bitly,
        Hubspot,
        Asana,
        Slack,
        ZohoCRM,
        Buffer,
        Todoist,
        QuickBooks,
        BaseCrm,
        Basecamp3,
        Intercom,
        Optimizely,
        Pipedrive,
        Pinterest,
        LinkedIn,
        Microsoft,
        FreshBooks,
        SurveyMonkey,
        Basecamp2,
        Infusionsoft,
        Box,
        AzureDevOps,
        Jalritia,
        SharePoint,
        Generic,
        InternalDashboard
    }
}

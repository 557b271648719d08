/*
 * OAuth provider kinds; None is 0, so an unset provider reads None. Members have no explicit
 * numbers, so inserting one shifts every later value wherever those numbers are stored.
 */
using System;

namespace Syncfusion.Dashboard.Base.Serialization
{
    public enum OAuthProviderType
    {
        None,
        Google,
        Facebook,
        Twitter,
        Salesforce,
        Smartsheet,
        ZohoCRM,
        QuickBooks,
        Bitly,
        BaseCrm,
        Todoist,
        Basecamp3,
        Intercom,
        Optimizely,
        Pipedrive,
        Slack,
        Buffer,
        Hubspot,
        Asana,
        Pinterest,
        LinkedIn,
        SurveyMonkey,
        Microsoft,
        FreshBooks,
        Box,
        AzureDevOps,
        Basecamp2,
        Infusionsoft,
        Jalritia,
        InternalDashboard
    }
}

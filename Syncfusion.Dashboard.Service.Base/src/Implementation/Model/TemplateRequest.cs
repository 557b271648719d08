/*
 * Holds a template's file bytes with its descriptive text fields and visibility flags. It has no
 * attributes and no behaviour, so any binder or serializer matches it by its public property
 * names.
 */
using Syncfusion.Dashboard.Json.Base;
using System;
using System.Web;

namespace Syncfusion.Dashboard.Service.Base.Implementation.Model
{
    public class TemplateRequest
    {
        public byte[] FileContent { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string CategoryId { get; set; }
        public string Code { get; set; }
        public string DashboardId { get; set; }
        public string Version { get; set; }
        public bool IsSampleData { get; set; }
        public string Connection { get; set; }
        public bool IsPublic { get; set; }
        public bool IsUnlisted { get; set; }
    }
}

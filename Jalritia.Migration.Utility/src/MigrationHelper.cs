/*
 * Declares an empty public class in the migration namespace; it defines no fields or methods, so
 * it carries no state or behavior of its own.
 */
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Service.Base;
using Syncfusion.Dashboard.Web.Serialization;
using System.Web.Script.Serialization;
using System.Xml.Serialization;
using Syncfusion.Compression.Zip;
using Syncfusion.Dashboard.Web.Serialization.Utility;

namespace Jalritia.Migration.Utility
{
    public class MigrationHelper
    {
    }

    
}

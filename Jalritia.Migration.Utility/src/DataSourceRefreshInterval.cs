/*
 * Holds a RefreshInterval value in a property visible only inside this assembly.
 */
using Syncfusion.Dashboard.Base.Serialization;

namespace Jalritia.Migration.Utility
{
    public class DataSourceRefreshInterval
    {
        internal RefreshInterval RefreshInterval { get; set; }
    }
}

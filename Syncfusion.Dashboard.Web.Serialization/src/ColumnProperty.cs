/*
 * Internal enum listing three column properties: unique name, caption and key.
 */
using System.Web;
using System.Web.UI;
using System.Web.Configuration;
using System.Web.Hosting;

namespace Syncfusion.Dashboard.Web.Serialization
{
    internal enum ColumnProperty
    {
        UniqueName,
        Caption,
        Key,
    }
}

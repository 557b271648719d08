/*
 * Categories a schema tree node can belong to, plus NoCategory.
 */
using System.Web;

namespace Syncfusion.Dashboard.Core.Connection.Schema
{
    public enum LazySchemaCategory
    {
        Schemas,
        Tables,
        Views,
        StoredProcedures,
        Columns,
        NoCategory
    }
}

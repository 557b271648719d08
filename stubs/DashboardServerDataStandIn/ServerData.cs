// Stand-in: replaces the dashboard server's own data internals that the designer's SerializeData (the result-column preview
// of a cloned data item) calls: the item deserializer, the private data handler, the graph data helper and the server's
// data table with its calculated and aggregated column infos. The server's data engine cannot be had here, so GetData
// answers an empty table: the preview then holds the rows the designer sent.
namespace Syncfusion.Dashboard.Core.DashboardCoreHelpers
{
    using System.Collections.Generic;
    using Newtonsoft.Json.Linq;
    using Syncfusion.Dashboard.Core.SQLExtraction.QueryExtraction;

    /// <summary>
    /// A data item (widget data) of the server, known by its Guid.
    /// </summary>
    public class DataItem
    {
        public string Guid { get; set; }
    }

    /// <summary>
    /// The item the designer cloned and the item it was cloned from.
    /// </summary>
    public class CloneItemInfo
    {
        public string ClonedItem { get; set; }

        public string CloneParentItem { get; set; }
    }

    /// <summary>
    /// Reads server data items.
    /// </summary>
    public static class ItemSerializationUtility
    {
        /// <summary>
        /// Reads a data item from its JSON; its Guid is the item's "Guid" (or "guid") value.
        /// </summary>
        public static DataItem DeserializeDataItem(string itemJson, string clientId, string userId, object settings)
        {
            JObject item = JObject.Parse(itemJson);
            return new DataItem { Guid = (string)(item["Guid"] ?? item["guid"]) };
        }
    }

    /// <summary>
    /// The server's data access for one client and user.
    /// </summary>
    public class DashboardDataHandler
    {
        public DashboardDataHandler(string connectionString, string clientId, string userId)
        {
        }
    }

    /// <summary>
    /// The data of a data item as the server's graph (widget) engine gives it.
    /// </summary>
    public static class GraphDataHelper
    {
        /// <summary>
        /// Gets what the graph engine needs to query a data item: here the item and its handler.
        /// </summary>
        public static Dictionary<string, object> GetGraphMetaData(DashboardDataHandler handler, DataItem item)
        {
            return new Dictionary<string, object> { { "item", item }, { "handler", handler } };
        }

        /// <summary>
        /// Gets the data of a data item: "data" is a DataTable; without the server's data engine it has no columns.
        /// </summary>
        public static Dictionary<string, object> GetData(DashboardDataHandler handler, Dictionary<string, object> metaData, string itemGuid, string parentItem)
        {
            return new Dictionary<string, object> { { "data", new DataTable() }, { "guid", itemGuid } };
        }
    }
}

namespace Syncfusion.Dashboard.Core.SQLExtraction.QueryExtraction
{
    using System.Collections.Generic;
    using Syncfusion.Dashboard.Core.DataSources;

    /// <summary>
    /// The server's data table: its column infos.
    /// </summary>
    public class DataTable
    {
        public List<DataColumnInfo> Columns { get; } = new List<DataColumnInfo>();
    }

    /// <summary>
    /// A column of the server's data table.
    /// </summary>
    public class DataColumnInfo
    {
    }

    /// <summary>
    /// A column computed by an expression.
    /// </summary>
    public class CalculatedDataColumnInfo : DataColumnInfo
    {
        public IProviderCustomSqlExpression SQLExpression { get; set; }
    }

    /// <summary>
    /// The expression of a calculated column in a provider's SQL.
    /// </summary>
    public interface IProviderCustomSqlExpression
    {
    }

    /// <summary>
    /// A calculated column's SQL expression and the aggregated columns it uses.
    /// </summary>
    public class CalculatedDataColumnInfoSQLExpression : IProviderCustomSqlExpression
    {
        public List<DataColumnInfo> AggregatedColumns { get; } = new List<DataColumnInfo>();
    }

    /// <summary>
    /// An aggregated column over a data source field.
    /// </summary>
    public class AggregatedColumnInfo : DataColumnInfo
    {
        public DataSourceField DataSourceField { get; set; }
    }
}

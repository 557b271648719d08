/*
 * Holds a connection's schema as a tree in which categories own tables and tables own fields.
 * SchemaCategory's constructor adds itself to Categories, so the list fills as categories are
 * built. Table and field lookups go through every category and stop at the first match. The second
 * constructor instead stores a sequence of TreeViewInfo nodes, which LazyResults and
 * GetLazyResults return as-is, and it leaves ConnectionId null.
 */
using Syncfusion.Dashboard.Core.Connection.Schema;
using Syncfusion.Dashboard.Core.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Syncfusion.Dashboard.Core.Connection
{
    public class ConnectionSchema
    {
        #region ctor

        public ConnectionSchema(string connectionId)
        {
            this.ConnectionId = connectionId;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Lazy defers creating the category list until Categories is first read.
        /// </summary>
        private Lazy<List<SchemaCategory>> categories = new Lazy<List<SchemaCategory>>();
        private IEnumerable<TreeViewInfo> lazyResults;


        public IEnumerable<TreeViewInfo> LazyResults
        {
            get
            {
                return lazyResults;
            }

            set
            {
                lazyResults = value;
            }
        }

        #endregion

        #region ctor

        public ConnectionSchema(IEnumerable<TreeViewInfo> lazyResults)
        {
            this.lazyResults = lazyResults;
        }

        #endregion

        #region Methods

        public IEnumerable<TreeViewInfo> GetLazyResults()
        {
            return LazyResults;
        }
        public List<SchemaCategory> Categories => this.categories.Value;

        public string ConnectionId { get; private set; }

        public bool ExistsTable(string id)
        {
            return this.Categories.Any(c => c.ExistsTable(id));
        }

        public bool ExistsField(string tableId, string fieldId)
        {
            return this.Categories.Any(c => c.ExistsField(tableId, fieldId));
        }

        /// <summary>
        /// Returns null when no category holds the id; each category compares ids ignoring case.
        /// </summary>
        public SchemaTable GetTable(string tableId)
        {
            foreach (var category in this.Categories)
            {
                var table = category.GetTable(tableId);
                if (table != null)
                {
                    return table;
                }
            }

            return null;
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.Script.Serialization;
using System.Xml.Serialization;

namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Connection base for client mode. Subclasses supply the tree view schema, the sample data and
    /// the copy of dashboard metadata into the intermediate db. The constructor passes the
    /// dashboard, type UID, id and name unchanged to ConnectionBase.
    /// </summary>
    public abstract class ClientModeConnectionBase : ConnectionBase
    {
        /// <summary>
        /// Abstract method to update the schema for the table
        /// </summary>
        /// <param name="clientID">client id for the dashboard</param>
        /// <param name="inputData">input to fetch the treeview data</param>
        /// <param name="userCredential">User defined parameters</param>
        /// <returns>returns the dbservice response</returns>
        public abstract DBServiceResponse GetTreeViewSchema(string clientID, object inputData, object userCredential);
        /// <summary>
        /// Update the sample data with intermediate db
        /// </summary>
        /// <returns>returns the datatable for the sample data</returns>
        public abstract DataTable GetSampleData();

        /// <summary>
        /// Abstract method to move the metadata from dashboard client service to intermediate db
        /// </summary>
        /// <param name="ignoreSchemaFetch">flag will tell wether to fetch the metadata from dashboard server or not</param>
        /// <param name="clientId">clint id for the dashboard</param>
        /// <param name="jsonData">metadata of the dashboard</param>
        /// <param name="conString">Intermediate db connection string</param>
        /// <returns>returns the response confirming that the metadata is being copied or not</returns>
        public abstract DBServiceResponse MoveDataToIntermediateDB(bool ignoreSchemaFetch, string clientId,
            Dictionary<string, object> jsonData, string conString);

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientModeConnectionBase"/> class.
        /// </summary>
        protected ClientModeConnectionBase(DashboardContainer dashboard, Guid typeUID, string id, string name)
            : base(dashboard, typeUID, id, name)
        {
        }
        #endregion
    }
}

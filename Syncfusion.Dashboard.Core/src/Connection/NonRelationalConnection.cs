using Syncfusion.Dashboard.Core.DataSources;
using System;
using Syncfusion.Dashboard.Core.Exceptions;
using Syncfusion.Dashboard.Core.Properties;

namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Provides an abstract base class for non-relational connections.
    /// </summary>
    public abstract class NonRelationalConnection : ConnectionBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NonRelationalConnection"/> class.
        /// </summary>
        /// <param name="dashboard">A <see cref="DashboardContainer"/> instance.</param>
        /// <param name="typeUID">The type identifier of the actual connection.</param>
        /// <param name="id">The identifier of the connection.</param>
        /// <param name="name">The name of the connection.</param>
        protected NonRelationalConnection(DashboardContainer dashboard, Guid typeUID, string id, string name)
            : base(dashboard, typeUID, id, name)
        {
        }

        /// <summary>
        /// Gets or sets the buffer associated with the connection.
        /// </summary>
        public BufferConnectionBase Buffer { get; set; }

        /// <summary>
        /// Gets a <see langword="false"/> value indicating that the connection is not relational.
        /// </summary>
        public sealed override bool IsRelational
        {
            // Sealed so that no derived connection can report itself as relational.
            get { return false; }
        }

        /// <summary>
        /// Gets the result name of a query field using buffer.
        /// </summary>
        /// <param name="field">A query field not built using custom SQL statement.</param>
        public sealed override string GetQueryFieldResultName(QueryField field)
        {
            // The connection's own Buffer takes precedence. The shared default buffer from
            // BufferUpdateManager is used only when no buffer has been assigned.
            var buffer = this.Buffer ?? BufferUpdateManager.Instance.DefaultBuffer;
            // With no buffer at all there is nothing to resolve the name against, so the caller
            // gets null instead of an exception.
            if (buffer == null)
            {
                return null;
            }
            return buffer.GetQueryFieldResultName(field);
        }
    }
}

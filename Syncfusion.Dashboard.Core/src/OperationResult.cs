using Syncfusion.Dashboard.Core.Exceptions;

namespace Syncfusion.Dashboard.Core
{
    /// <summary>
    /// Class indicating Result of an operation including Result, Exception if occured and if the operation was cancelled
    /// </summary>
    /// <typeparam name="T">Result type</typeparam>
    public class OperationResult<T>
    {
        /// <summary>
        /// Gets or sets the result of the invoked operation
        /// </summary>
        public T Result { get; set; }

        /// <summary>
        /// Gets or sets the exception if any that occurred while performing the invoked operation
        /// </summary>
        public DashboardException Exception { get; set; }

        /// <summary>
        /// Gets a value indicating whether there was an error while performing the require operation
        /// </summary>
        public bool HasError
        {
            // HasError depends only on Exception; a cancelled result without an exception reports
            // no error, and Result may still be set when it does.
            get { return this.Exception != null; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the operation got cancelled.
        /// </summary>
        public bool WasCancelled { get; set; }
    }
}

using Syncfusion.Dashboard.Core.Exceptions;

namespace Syncfusion.Dashboard.Core
{
    public static class ImplicitConversionExtensions
    {
        /// <summary>
        /// Unwraps an OperationResult for defining implicit conversion of OperationResult of type T to T
        /// </summary>
        /// <typeparam name="T">Result type</typeparam>
        /// <param name="operationResult">Operation Result to unwrap</param>
        /// <returns>Result of the Operation Result</returns>
        public static T ToType<T>(OperationResult<T> operationResult)
        {
            // A null wrapper throws instead of yielding default(T).
            if (operationResult == null)
            {
                throw new DashboardParameterNullException(nameof(operationResult));
            }

            // Exception and WasCancelled are not consulted, so an errored or cancelled result
            // still unwraps to whatever Result holds.
            return operationResult.Result;
        }

        /// <summary>
        /// Wraps a Type T in OperationResult for defining implicit conversion of T to OperationResult of type T
        /// </summary>
        /// <typeparam name="T">Result type</typeparam>
        /// <param name="result">result to wrap</param>
        /// <returns>Operation Result to unwrap</returns>
        public static OperationResult<T> ToOperation<T>(T result)
        {
            // Only Result is set, so Exception stays null, HasError is false and WasCancelled is
            // false.
            return new OperationResult<T>
            {
                Result = result
            };
        }
    }
}

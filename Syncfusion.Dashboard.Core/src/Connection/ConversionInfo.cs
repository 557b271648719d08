using System;

namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Represents the conversion information.
    /// </summary>
    public class ConversionInfo : IValidable, ISimilarCheckable<ConversionInfo>
    {
        /// <summary>
        /// Gets or sets the output column type.
        /// </summary>
        public SimplifiedDataType OutputType { get; set; }

        /// <summary>
        /// Validates the instance according to the current dashboard information.
        /// </summary>
        /// <param name="dashboard">An instance of the <see cref="DashboardContainer"/> class representing the dashboard the instance should be validated with.</param>
        /// <param name="query">A <see cref="QueryObject"/> of the dashboard contains the instance.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="dashboard"/> represents a null reference (<see langword="Nothing"/> in Visual Basic).</exception>
        public OperationResult<bool> Validate(DashboardContainer dashboard, QueryObject query)
        {
            // Always succeeds. Neither argument is read, so null values are accepted without
            // error.
            return new OperationResult<bool> { Result = true };
        }

        /// <summary>
        /// Creates a copy of the instance.
        /// </summary>
        public ConversionInfo Clone()
        {
            // OutputType is the only state, so this copy is complete.
            return new ConversionInfo
            {
                OutputType = this.OutputType
            };
        }

        /// <summary>
        /// Gets a <see cref="Boolean"/> value indicating whether the specified <see cref="ConversionInfo"/> is the same as the current instance.
        /// </summary>
        /// <param name="conversion">A <see cref="ConversionInfo"/> to be tested.</param>
        public bool IsSame(ConversionInfo conversion)
        {
            // Identical instances are equal without further checks.
            if (ReferenceEquals(this, conversion))
            {
                return true;
            }

            if (conversion == null)
            {
                return false;
            }

            // OutputType is the only state, so equal types mean the same conversion.
            return this.OutputType == conversion.OutputType;
        }
    }
}

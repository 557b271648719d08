using System.Collections.Generic;
using System.Linq;

namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Represents custom expression query field that is to fetch in a complete query sent to a connection.
    /// </summary>
    public class CustomExpressionField
    {
        /// <summary>
        /// Gets or sets string representation of the custom expression field.
        /// </summary>
        public string Expression { get; set; }

        /// <summary>
        /// Gets string representation of the custom expression field for display purpose.
        /// </summary>
        public string DisplayText { get; set; }

        /// <summary>
        /// Gets or sets whether the custom expression field contains string field others than a constant value
        /// </summary>
        public bool HasFieldName { get; set; }

        /// <summary>
        /// Gets or sets whether the field should be an aggregate field
        /// </summary>
        public bool IsAggregation { get; set; }

        /// <summary>
        /// Gets or sets formatted formula of custom expression field being validated.
        /// </summary>
        public string FormattedExpression { get; set; }

        /// <summary>
        /// Gets or sets the fieldNames available in custom expression field
        /// </summary>
        public List<string> FieldName { get; set; }

        /// <summary>
        /// Gets a copy of this instance.
        /// </summary>
        public CustomExpressionField Clone()
        {
            return new CustomExpressionField()
            {
                DisplayText = this.DisplayText,
                Expression = this.Expression,
                HasFieldName = this.HasFieldName,
                FormattedExpression = this.FormattedExpression,
                IsAggregation = this.IsAggregation,
                FieldName = this.FieldName
              
            };
        }

        /// <summary>
        /// Check whether the custom expression field is an aggregate function or not.
        /// </summary>
        public bool IsAggregateExpression()
        {
            // A null or empty formatted expression is never treated as an aggregate.
            if (!string.IsNullOrEmpty(this.FormattedExpression))
            {
                foreach (string aggregateFunction in FunctionExtensions.GetAggregationFunctions())
                {
                    // The match is plain text on the upper-cased expression, and ToUpper uses the
                    // current culture. A function name directly followed by "(" counts anywhere,
                    // even inside a literal or a longer name. A space before "(" does not match.
                    if (this.FormattedExpression.ToUpper().Contains(aggregateFunction + "("))
                        return true;
                }
            }
            return false;
        }
    }
}

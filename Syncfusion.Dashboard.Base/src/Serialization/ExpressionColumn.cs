namespace Syncfusion.Dashboard.Base.Serialization
{
    using System.Collections.Generic;

    /// <summary>
    /// Defines the <see cref="ExpressionColumn" />: the expression of a calculated field
    /// </summary>
    public class ExpressionColumn
    {
        /// <summary>
        /// Gets or sets the names of the columns the expression uses
        /// </summary>
        public List<string> ColumnNames { get; set; }

        /// <summary>
        /// Gets or sets the DisplayText
        /// </summary>
        public string DisplayText { get; set; }

        /// <summary>
        /// Gets or sets the Expression
        /// </summary>
        public string Expression { get; set; }

        /// <summary>
        /// Gets or sets the FormattedExpression
        /// </summary>
        public string FormattedExpression { get; set; }

        /// <summary>
        /// Gets or sets the UserFunctionType
        /// </summary>
        public UserFunctionType UserFunctionType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the expression holds field names
        /// </summary>
        public bool HasFieldName { get; set; }
    }
}

using System.Collections.Generic;

namespace Syncfusion.Dashboard.Core.Variable
{
    /// <summary>
    /// Class BindingValues
    /// </summary>
    public sealed class BindingValues
    {
        /// <summary>
        /// Gets or sets the column.
        /// </summary>
        /// <value>The column.</value>
        public string Column { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public List<string> Value { get; set; }
    }
}

using System;

namespace Syncfusion.Dashboard.Core.Variable
{
    /// <summary>
    /// Represents the value of the Variable in its runtime.
    /// it will wrap the values coming for the datasource into string and return.
    /// </summary>
    public class VariableValue
    {
        /// <summary>
        /// Gets the string value.
        /// </summary>
        /// <param name="o">The object to be parsed into String.</param>
        /// <returns>string.</returns>
        private static string GetStringValue(object o)
        {
            if (o == null)
            {
                // Null source values are turned into the DBNull text, so Value is never null.
                return DBNull.Value.ToString();
            }

            return o.ToString();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VariableValue"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="connectionFieldType">The type.</param>
        public VariableValue(object value, string connectionFieldType)
        {
            this.Value = VariableValue.GetStringValue(value);
            this.Type = connectionFieldType;
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value { get; private set; }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public string Type { get; private set; }
    }
}

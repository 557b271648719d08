using System;
using System.Text.RegularExpressions;
using Syncfusion.Dashboard.Core.Exceptions;
using Syncfusion.Dashboard.Core.Properties;

namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Represents a table in the dashboard's query that may be built using custom SQL statement.
    /// </summary>
    public class CustomQueryTable : QueryTable
    {
        /// <summary>
        /// Gets the key name of the variable group in <see cref="VariableFindRegex"/>.
        /// </summary>
        public const string VarKey = "var";

        /// <summary>
        /// Gets the regular expression to find variables like ${myVarName} in the SQL statement.
        /// </summary>
        public static Regex VariableFindRegex
        {
            // A new Regex is built on every access. The "var" group captures everything between
            // "${" and the next "}": "${a} ${b}" yields "a" and "b", and "${}" yields an empty
            // name.
            get { return new Regex(@"\$\{(?<var>[^\}]*)\}"); }
        }

        /// <summary>
        /// Gets the regular expression to find a variable (${myVarName}).
        /// </summary>
        /// <param name="variableName">The name of the variable.</param>
        public static Regex GetVariableReplaceRegex(string variableName)
        {
            // The name is inserted without escaping and matched ignoring case, so ${MyVar} matches
            // the name "myvar". Regex metacharacters in the name are read as pattern syntax.
            return new Regex(@"\$\{" + variableName + @"\}", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomQueryTable"/> class.
        /// </summary>
        /// <param name="dashboard">A <see cref="DashboardContainer"/> instance.</param>
        public CustomQueryTable(DashboardContainer dashboard)
            : base(dashboard)
        {
        }

        /// <summary>
        /// Gets or sets a string representing the custom SQL statement.
        /// </summary>
        public string CustomQuery { get; set; }

        /// <summary>
        /// Validates the instance according to the current dashboard information.
        /// </summary>
        /// <param name="dashboard">An instance of the <see cref="DashboardContainer"/> class representing the dashboard the instance should be validated with.</param>
        /// <param name="query">A <see cref="QueryObject"/> of the dashboard contains the instance.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="dashboard"/> represents a null reference (<see langword="Nothing"/> in Visual Basic).</exception>
        public override OperationResult<bool> Validate(DashboardContainer dashboard, QueryObject query)
        {
            var baseResult = base.Validate(dashboard, query);
            // The SQL check runs only after base validation passed, so a base failure is reported
            // first with its own exception.
            if (baseResult.Result)
            {
                // Null or empty SQL fails with "CustomQuery" as the missing parameter.
                if (string.IsNullOrEmpty(this.CustomQuery))
                {
                    baseResult.Result = false;
                    baseResult.Exception = new DashboardParameterNullException("CustomQuery");
                    return baseResult;
                }
            }

            return baseResult;
        }

        /// <summary>
        /// Creates a copy of the instance.
        /// </summary>
        public override QueryTable Clone()
        {
            // Only Id, ConnectionId and CustomQuery are copied onto the new table, which uses the
            // same Dashboard.
            return new CustomQueryTable(this.Dashboard) { Id = this.Id, ConnectionId = this.ConnectionId, CustomQuery = this.CustomQuery };
        }

    }
}

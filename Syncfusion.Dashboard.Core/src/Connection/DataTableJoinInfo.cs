using System;
using System.Linq;
using Syncfusion.Dashboard.Core.Exceptions;

namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Information for a JOIN predicate between two tables or query results.
    /// </summary>
    public class DataTableJoinInfo : ICloneable<DataTableJoinInfo>, IValidable, ISimilarCheckable<DataTableJoinInfo>
    {
        /// <summary>
        /// Initializes a new instance of <see cref="DataTableJoinInfo"/>
        /// </summary>
        public DataTableJoinInfo()
        {
            // A new join starts with an empty condition tree, not null.
            this.JoinOn = new JoinOn();
        }

        /// <summary>
        /// Get or set the identifier of the left table
        /// </summary>
        public string LeftTableIdentifier { get; set; }

        /// <summary>
        /// Get or set the identifier of the right table
        /// </summary>
        public string RightTableIdentifier { get; set; }

        /// <summary>
        /// Get or set the type of the current JOIN
        /// </summary>
        public JoinType Type { get; set; }

        /// <summary>
        /// Get or set the current JOIN ON predicate.
        /// </summary>
        public AndOrRoot<JoinOn> JoinOn { get; set; }

        /// <summary>
        /// Create a clone of the current DataTable join
        /// </summary>
        /// <returns></returns>
        public DataTableJoinInfo Clone()
        {
            return new DataTableJoinInfo
                       {
                           LeftTableIdentifier = this.LeftTableIdentifier,
                           RightTableIdentifier = this.RightTableIdentifier,
                           Type = this.Type,
                           JoinOn = this.JoinOn?.Clone()
                       };
        }

        /// <inheritdoc />
        public bool IsSame(DataTableJoinInfo join)
        {
            if (this == join)
            {
                return true;
            }

            if (join == null)
            {
                return false;
            }

            // A null JoinOn is treated like an empty tree, so a null tree and an empty tree count
            // as the same.
            var left = this.JoinOn?.GetAllAndOrElements().ToArray() ?? new AndOrElement<JoinOn>[] { };
            var right = join.JoinOn?.GetAllAndOrElements().ToArray() ?? new AndOrElement<JoinOn>[] { };

            // Table identifiers are not compared, so the same conditions joining different tables
            // count as the same.
            if (this.Type != join.Type || left.Length != right.Length)
            {
                return false;
            }

            for (var i = 0; i < left.Length; i++)
            {
                if (!left[i].IsSame(right[i]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <inheritdoc />
        public OperationResult<bool> Validate(DashboardContainer dashboard, QueryObject query)
        {
            var result = new OperationResult<bool>();

            if (this.JoinOn == null)
            {
                result.Exception = new DashboardParameterNullException("JoinOn");
                return result;
            }

            // An empty condition tree validates as true.
            return this.JoinOn.Validate(dashboard, query);
        }
    }
}

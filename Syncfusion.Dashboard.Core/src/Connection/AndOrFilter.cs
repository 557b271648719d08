using System;
using System.Linq;

namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Filter info with AND or OR operator
    /// </summary>
    public class AndOrFilter : AndOrRoot<FilterInfo>, ICloneable<AndOrFilter>, ISimilarCheckable<AndOrFilter>
    {
        /// <summary>
        /// Get or set the Index order
        /// </summary>
        public int IndexOrder { get; set; }

        /// <summary>
        ///  Clone the AndOrFilter
        /// </summary>
        /// <returns></returns>
        public new AndOrFilter Clone()
        {
            // Elements are deep-cloned through AndOrElement.Clone. Only IndexOrder is carried over
            // from the filter's own fields.
            var filter = new AndOrFilter { IndexOrder = this.IndexOrder }
                .Also(f => f.Elements.AddRange(this.Elements.Select(se => se.Clone())));
            return filter;
        }

        /// <summary>
        /// Returns true if the filter references a variable with <paramref name="variableId"/> as its identifier
        /// </summary>
        /// <param name="variableId"></param>
        /// <returns></returns>
        public bool DoesReferenceVariable(string variableId)
        {
            // The identifier match ignores case. Filters whose Value is null, or is not a
            // variable, never match.
            return this.GetAllElements().Any(
                e => (e.Value?.IsVariable ?? false) && string.Equals(e.Value.Value, variableId, StringComparison.OrdinalIgnoreCase));
        }

        /// <inheritdoc />
        public bool IsSame(AndOrFilter filter)
        {
            if (this == filter)
            {
                return true;
            }

            if (filter == null)
            {
                return false;
            }

            // Both trees are flattened in pre-order and compared by position, so the same
            // conditions in a different order or nesting count as different.
            var left = this.GetAllAndOrElements().ToArray();
            var right = filter.GetAllAndOrElements().ToArray();

            // IndexOrder takes part in sameness, so two filters with equal conditions but
            // different order indexes are not the same.
            if (this.IndexOrder != filter.IndexOrder || left.Length != right.Length)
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
    }
}

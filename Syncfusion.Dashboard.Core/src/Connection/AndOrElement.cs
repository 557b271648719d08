using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text;
using Syncfusion.Dashboard.Core.Exceptions;
using Syncfusion.Dashboard.Core.Properties;

namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// It is a basic tree node type class with AND/OR operators
    /// </summary>
    /// <typeparam name="T">Any valid Dashboard datatype element</typeparam>
    public class AndOrElement<T> : ISimilarCheckable<AndOrElement<T>>
        where T : class, ICloneable<T>, ISimilarCheckable<T>
    {
        /// <summary>
        /// Get all the subelements of the AndOrElement
        /// </summary>
        public List<AndOrElement<T>> SubElements => subElements.Value;

        /// <summary>
        /// Get or set the Element object of the AndOrElement
        /// </summary>
        public T Element { get; set; }

        /// <summary>
        /// Get or set the AndOrOperator of the AndOrElement
        /// </summary>
        public AndOrOperator Operator { get; set; }

        /// <summary>
        /// Add an Element to the AndOrElements with specified AndOrOperator
        /// </summary>
        /// <param name="element">The element that needs to be added</param>
        /// <param name="op">Specify the operator to be used before the element</param>
        public void Add(T element, AndOrOperator op = AndOrOperator.And)
        {
            this.SubElements.Add(new AndOrElement<T> { Element = element, Operator = op });
        }

        /// <summary>
        /// Remove an element from the AndOrElements
        /// </summary>
        /// <param name="element">The element that needs to be removed</param>
        public void Remove(T element)
        {
            // SubElements is a lazily created list and never null, so this check always passes;
            // the removal itself runs on every call.
            if (this.SubElements != null)
            {
                // Matching is by reference, not IsSame, so an equal but distinct element stays in
                // the tree.
                this.SubElements.RemoveAll(e => e.Element == element);
                // Removal recurses into every child, so the element is taken out at any depth, not
                // only from direct children.
                this.SubElements.ForEach(se => se.Remove(element));
            }
        }

        /// <summary>
        /// Get all the Elements in the AndOrElement
        /// </summary>
        /// <returns></returns>
        public IEnumerable<T> GetAllElements()
        {
            return this.GetAllAndOrElements().Select(e => e.Element);
        }

        /// <summary>
        /// Get all the subelements of the AndOrElements with OR and AND
        /// </summary>
        /// <returns></returns>
        public IEnumerable<AndOrElement<T>> GetAllAndOrElements()
        {
            // The node itself comes first, then each subtree in order, giving a pre-order walk. A
            // node without an Element still appears, so callers see null entries from
            // GetAllElements.
            var list = new List<AndOrElement<T>> { this };
            if (this.SubElements != null && this.SubElements.Any())
            {
                foreach (var se in this.SubElements)
                {
                    list.AddRange(se.GetAllAndOrElements());
                }
            }

            return list;
        }

        /// <summary>
        /// ToString() implementation for an AndOrElement group
        /// </summary>
        /// <param name="elementToString"></param>
        /// <param name="operatorToString"></param>
        /// <returns></returns>
        public string ToString(Func<T, string> elementToString = null, Func<AndOrOperator, string> operatorToString = null)
        {
            var text = new StringBuilder();
            if (Element != null)
            {
                text.Append(elementToString != null
                    ? elementToString.Invoke(Element)
                    : DefaultElementToString(Element));
            }

            if (this.SubElements != null && this.SubElements.Any())
            {
                foreach (var element in this.SubElements)
                {
                    // Each child is preceded by its own operator, which means the operator stored
                    // on a node joins it to whatever came before it.
                    text.AppendFormat(
                        CultureInfo.CurrentCulture,
                        " {0} {1}",
                        operatorToString != null
                            ? operatorToString.Invoke(element.Operator)
                            : DefaultOperatorToString(element.Operator),
                        element.ToString(elementToString, operatorToString));
                }

                // Parentheses are added only when the node has children, so a leaf prints bare and
                // a group prints as "( a AND b )".
                return string.Format(CultureInfo.CurrentCulture, "( {0} )", text.ToString());
            }

            return text.ToString();
        }

        /// <summary>
        /// Returns the cloned AndOrElement instance
        /// </summary>
        /// <returns></returns>
        public AndOrElement<T> Clone()
        {
            // The operator is copied and each child is cloned recursively, so the copy shares no
            // tree nodes with the source. Elements are copied through their own Clone.
            return new AndOrElement<T> { Element = this.Element?.Clone() }.Also(e => e.Operator = this.Operator).Also(
                e => e.SubElements.AddRange(this.SubElements?.Select(se => se.Clone())));
        }

        /// <inheritdoc />
        public bool IsSame(AndOrElement<T> element)
        {
            if (this == element)
            {
                return true;
            }

            if (element == null)
            {
                return false;
            }

            // Only this node's operator and element are compared, not its children. Whole-tree
            // comparison is left to callers that flatten both trees and compare node by node.
            if (this.Operator != element.Operator)
            {
                return false;
            }

            if (this.Element == null && element.Element != null)
            {
                return false;
            }

            // When both elements are null the nodes count as the same; when only the other side
            // has one, the earlier check already returned false.
            return this.Element?.IsSame(element.Element) ?? true;
        }

        /// <summary>
        /// The Not operators add "not" after the And or Or text; any other value falls back to
        /// the And text.
        /// </summary>
        internal static string DefaultOperatorToString(AndOrOperator op)
        {
            switch (op)
            {
                case AndOrOperator.And:
                    return Resources.AndOrElement_DefaultAnd;
                case AndOrOperator.Or:
                    return Resources.AndOrElement_DefaultOr;
                case AndOrOperator.AndNot:
                    return Resources.AndOrElement_DefaultAnd + " not";
                case AndOrOperator.OrNot:
                    return Resources.AndOrElement_DefaultOr + " not";
                default:
                    return Resources.AndOrElement_DefaultAnd;
            }
        }

        private static string DefaultElementToString(T element) => element?.ToString() ?? string.Empty;

        /// <summary>
        /// The list is built on first access, so leaf nodes that never touch SubElements skip the
        /// allocation.
        /// </summary>
        private readonly Lazy<List<AndOrElement<T>>> subElements = new Lazy<List<AndOrElement<T>>>();
    }
}

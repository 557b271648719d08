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
    /// Encapsulation for an AND/OR Graph
    /// </summary>
    /// <typeparam name="T">Adds Validation, Cloning and Similar Checking for the elements with AND/OR</typeparam>
    public class AndOrRoot<T> : IValidable where T : class, ICloneable<T>, IValidable, ISimilarCheckable<T>
    {
        /// <summary>
        /// Get all the elements
        /// </summary>
        public List<AndOrElement<T>> Elements => this.elements.Value;

        /// <summary>
        /// Return the Node initialized with the element into the Node type object
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static implicit operator AndOrRoot<T>(T element)
        {
            // A null element gives an empty root rather than a root holding a null entry.
            var root = new AndOrRoot<T>();
            if (element != null)
            {
                root.Add(element, AndOrOperator.And);
            }

            return root;
        }

        /// <summary>
        /// Return the first element as the element instance
        /// </summary>
        /// <param name="group"></param>
        /// <returns></returns>
        public static implicit operator T(AndOrRoot<T> group)
        {
            if (group != null)
            {
                // Only the first top-level element is returned, and any further elements or
                // subtrees are dropped. An empty root gives null.
                var first = group.Elements.FirstOrDefault();
                return first != null ? first.Element : default(T);
            }

            return default(T);
        }

        /// <summary>
        /// Add an element to the AndOrElement with operator
        /// </summary>
        /// <param name="element">The element that needs to be added</param>
        /// <param name="op">The AndOrOperator value.</param>
        public void Add(T element, AndOrOperator op = AndOrOperator.And)
        {
            this.Elements.Add(new AndOrElement<T> { Element = element, Operator = op });
        }

        /// <summary>
        /// Removes an element from the AndOrElements list
        /// </summary>
        /// <param name="element">The element that needs to be removed</param>
        public void Remove(T element)
        {
            // Removal matches by reference and reaches every depth through AndOrElement.Remove.
            this.Elements.RemoveAll(e => e.Element == element);
            this.Elements.ForEach(e => e.Remove(element));
        }

        /// <summary>
        /// Get all the elements, including the child elements.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<T> GetAllElements()
        {
            return this.GetAllAndOrElements().Select(e => e.Element);
        }

        /// <summary>
        /// Returns all the elements with child elements as flat set
        /// </summary>
        /// <returns></returns>
        public IEnumerable<AndOrElement<T>> GetAllAndOrElements()
        {
            // Unlike AndOrElement, the root adds no node for itself, so the flat list holds only
            // real tree nodes.
            var list = new List<AndOrElement<T>>();
            if (this.Elements.Any())
            {
                foreach (var element in this.Elements)
                {
                    list.AddRange(element.GetAllAndOrElements());
                }
            }

            return list;
        }

        /// <summary>
        /// ToString() implementation for the AndOrRoot filters
        /// </summary>
        /// <returns></returns>
        public string ToString(Func<T, string> elementToString = null, Func<AndOrOperator, string> operatorToString = null)
        {
            var text = new StringBuilder();
            if (this.Elements.Any())
            {
                // The first element's operator is not printed, so its operator has no effect on
                // the text. Every later top-level element is prefixed with its own operator.
                var first = this.Elements.First();
                text.Append(first.ToString(elementToString, operatorToString));
                if (this.Elements.Count > 1)
                {
                    foreach (var element in this.Elements.Skip(1))
                    {
                        text.AppendFormat(
                            CultureInfo.CurrentCulture,
                            " {0} {1}",
                            operatorToString != null
                                ? operatorToString.Invoke(element.Operator)
                                : AndOrElement<T>.DefaultOperatorToString(element.Operator),
                            element.ToString(elementToString, operatorToString));
                    }
                }
            }

            return text.ToString();
        }

        /// <inheritdoc />
        public override string ToString() => this.ToString(null, null);

        /// <summary>
        /// Validate the structure across the element with AND/OR graphs
        /// </summary>
        /// <param name="dashboard">The dashboard container object</param>
        /// <param name="query">The query object to validate the structure, if required.</param>
        /// <returns></returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "All the exeptions are grouped and sent back with a single exception message")]
        public OperationResult<bool> Validate(DashboardContainer dashboard, QueryObject query)
        {
            var result = new OperationResult<bool>();
            // Every element is checked in pre-order, and the first failure stops the walk. A null
            // element from a node that has children but no Element would throw here.
            foreach (var element in this.GetAllElements())
            {
                result = element.Validate(dashboard, query);
                if (!result.Result)
                {
                    // A failure that carries no exception gets a generic validation error, so
                    // callers always see an exception on failure.
                    if (!result.HasError)
                    {
                        result.Exception = new DashboardException(
                            DashboardErrorCode.IQ_ValidationError,
                            Resources.Err_FailedToValidateAnElement,
                            true);
                    }

                    return result;
                }
            }

            // An empty tree validates as true.
            result.Result = true;
            return result;
        }

        /// <summary>
        /// Creates a clone out of the current instance.
        /// </summary>
        /// <returns></returns>
        public AndOrRoot<T> Clone()
        {
            var root = new AndOrRoot<T> { };
            root.Elements.AddRange(this.Elements.Select(se => se.Clone()));
            return root;
        }

        private readonly Lazy<List<AndOrElement<T>>> elements = new Lazy<List<AndOrElement<T>>>();
    }
}

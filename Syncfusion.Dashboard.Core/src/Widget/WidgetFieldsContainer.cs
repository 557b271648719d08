using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Core.Exceptions;
using Syncfusion.Dashboard.Core.Plugin;
using Syncfusion.Dashboard.Core.Variable;

namespace Syncfusion.Dashboard.Core.Widget
{
    /// <summary>
    /// Container of DataSourceField
    /// </summary>
    public class WidgetFieldsContainer
    {
        #region Members

        private readonly List<DataSourceField> fields;
        private Guid id;

        #endregion Members

        /// <summary>
        /// Builds a container that holds its own list of fields. Null fields gives an empty list,
        /// and null allowedDateFormats allows every date format function. The canAddField argument
        /// is stored in CanAddField.
        /// </summary>
        public WidgetFieldsContainer(Guid id, bool isFilter, IEnumerable<DataSourceField> fields = null, bool? doesrequiresAggregateFunction = null, Func<object, DataSourceField, bool> canAddField = null, IEnumerable<FunctionType> allowedDateFormats = null, FunctionType defaultListnerFilterOperator = FunctionType.IN)
        {
            this.id = id;
            this.IsFilter = isFilter;
            // Only IN, BETWEEN and ISEQUAL are accepted as the listener operator. Any other value,
            // such as ISEQUAL's neighbours in the enum, falls back to IN rather than throwing.
            this.DefaultListenerFilterOperator = (new[] { FunctionType.IN, FunctionType.BETWEEN, FunctionType.ISEQUAL }).Any(f => f == defaultListnerFilterOperator) ? defaultListnerFilterOperator : FunctionType.IN;
            this.DoesRequireAggregateFunction = doesrequiresAggregateFunction;
            this.CanAddField = canAddField;
            // The fields are copied into a new list, so later changes to the caller's sequence do
            // not reach this container.
            this.fields = (fields ?? Enumerable.Empty<DataSourceField>()).ToList();
            // The allowed formats keep the order of the date format functions and drop any
            // requested value that is not one of them. A filter that matches none leaves the set
            // empty, so YEAR grouping is then never applied.
            this.AllowedFormats = allowedDateFormats == null ? FunctionExtensions.GetFormatFunctions(SimplifiedDataType.Date)
                              : FunctionExtensions.GetFormatFunctions(SimplifiedDataType.Date).Where(f => allowedDateFormats.Any(ft => ft == f));
        }

        /// <summary>
        /// Gets the id of this field container.
        /// </summary>
        public Guid Id
        {
            get { return id; }
        }

        /// <summary>
        /// Gets or sets the name of this field container
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets the default filter operator used when listening to other widgets.
        /// </summary>
        public FunctionType DefaultListenerFilterOperator { get; }

        /// <summary>
        /// Gets the flag that indicates if container is associated with a filter widget type (widgets that can listen to other widgets)
        /// </summary>
        public bool IsFilter { get; }

        /// <summary>
        /// Gets or sets a flag that indicates if fields in this container
        /// must be aggregated when fields are added (if not an expression field)
        /// </summary>
        public bool? DoesRequireAggregateFunction { get; set; }

        /// <summary>
        /// Gets a predicate that indicates if the given field can be added to the fields collection
        /// </summary>
        public Func<object, DataSourceField, bool> CanAddField { get; protected set; }

        /// <summary>
        /// Gets the list of allowed date expressions associated with date format functions (if any).
        /// </summary>
        public IEnumerable<FunctionType> AllowedFormats { get;  }

        /// <summary>
        /// Sets the given collection of fields in the fields collection.
        /// </summary>
        /// <param name="containerFields">Source collection of fields</param>
        public void SetFields(IEnumerable<DataSourceField> containerFields)
        {
            // Clearing first means a null argument empties the container rather than being
            // ignored.
            fields.Clear();
            if (containerFields != null)
            {
                fields.AddRange(containerFields);
            }
        }

        /// <summary>
        /// Gets the fields of this container
        /// </summary>
        public IEnumerable<DataSourceField> Fields { get { return fields; } }

        /// <summary>
        /// Adds a new source field to the fields collection of this container.
        /// </summary>
        /// <param name="field">Field to add</param>
        /// <param name="index">The index at which to insert the new field in the Fields collection, if not provided the field is added at the end.</param>
        /// <param name="initDefault">A value indicating if the default settings will be initialized to the field.</param>
        /// <returns>The added cloned source field.</returns>
        /// <exception cref="DashboardParameterNullException">Raised if the given field is null.</exception>
        public virtual DataSourceField AddSourceField(DataSourceField field, int index = -1, bool initDefault = true)
        {
            if (field == null)
            {
                throw new DashboardParameterNullException("field");
            }
            // The caller's field is never stored or changed. Only the clone is set up and added,
            // and the clone is what the method returns.
            var clone = field.Clone();
            if (initDefault)
            {
                clone.Id = Guid.NewGuid().ToString("N");

                clone.SourceQueryField.Order = QueryOrder.Asc;
                clone.IsVisible = true;
                clone.SourceQueryField.Filter = null;
                // The original field is checked, not the clone. Measures get SUM and everything
                // else gets DistinctCount, unless the field is already aggregated.
                if ((DoesRequireAggregateFunction == true) && (!field.SourceQueryField.IsAggregate()))
                {
                    var aggregateFunc = field.DesiredType.IsMeasure() ? FunctionType.SUM : FunctionType.COUNTD;
                    // An expression field keeps its expression and records the aggregate
                    // separately. Other fields have their query expression wrapped in the
                    // aggregate function.
                    if (clone is DataSourceExpressionField expressionField)
                    {
                        expressionField.Aggregate = aggregateFunc;
                    }
                    else
                    {
                        clone.SourceQueryField.Expression = clone.BuildAggregateFunction(aggregateFunc);
                    }
                }

                // This runs when aggregation is not forced (false or null). Fields that are
                // already aggregated or constant are left as they are.
                if ((DoesRequireAggregateFunction != true) && (!clone.SourceQueryField.IsAggregate()) && (!clone.SourceQueryField.IsConstant))
                {
                    // Date dimensions are grouped by year when YEAR is allowed. This takes
                    // priority over the SUM default for measures.
                    if (field.DesiredType.IsDimension() && clone.DesiredType == SimplifiedDataType.Date && AllowedFormats.Contains(FunctionType.YEAR))
                    {
                        clone.SourceQueryField.Expression = clone.BuildDateFormatFunction(FunctionType.YEAR);
                    }
                    else if ((DoesRequireAggregateFunction != false) && (field.DesiredType.IsMeasure()))
                    {
                        clone.SourceQueryField.Expression = clone.BuildAggregateFunction(FunctionType.SUM);
                    }
                }

                clone.SourceQueryField.Distinct = true;
            }

            // An index that is negative or past the end appends the field. For example, with 3
            // fields, index 3 or -1 appends and index 1 inserts at position 1.
            if (index < 0 || index >= fields.Count)
            {
                fields.Add(clone);
            }
            else
            {
                fields.Insert(index, clone);
            }

            return clone;
        }

        /// <summary>
        /// Removes a field in the fields collection of this container.
        /// </summary>
        /// <param name="fieldId">Identifier of the field to remove</param>
        /// <returns>A value indicating if the source field has been removed</returns>
        public bool RemoveSourceField(string fieldId)
        {
            // The ids are compared without regard to case. A null fieldId matches nothing because
            // Id.ToUpperInvariant() is never null, so nothing is removed and the method returns
            // false.
            return fields.RemoveAll(f => f.Id.ToUpperInvariant() == fieldId?.ToUpperInvariant()) > 0;
        }

        /// <summary>
        /// Removes all fields that fulfill a specific condition in the fields collection of this container.
        /// </summary>
        public void RemoveAllFields(Predicate<DataSourceField> condition = null)
        {
            // A null condition removes every field.
            if (condition == null)
            {
                fields.Clear();
                return;
            }
            fields.RemoveAll(condition);
        }

        /// <summary>
        /// Clones this container.
        /// </summary>
        public virtual WidgetFieldsContainer Clone()
        {
            // Each field is cloned. Passing null as canAddField means the copy's CanAddField is
            // null.
            return new WidgetFieldsContainer(this.Id, this.IsFilter, this.Fields?.Select(f=>f.Clone()), this.DoesRequireAggregateFunction, null, AllowedFormats, DefaultListenerFilterOperator) { Name  = this.Name };
        }
    }
}

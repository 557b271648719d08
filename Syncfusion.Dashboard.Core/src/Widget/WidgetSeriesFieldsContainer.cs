/*
 * Holds at most one field for a series. The constructor keeps only the first given field, and
 * AddSourceField replaces whatever is held, so the list never grows past one. The base container
 * is set up as non-filter, with no required aggregate and a CanAddField predicate that refuses
 * expression fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Core.Exceptions;

namespace Syncfusion.Dashboard.Core.Widget
{
    /// <summary>
    /// Container of time serie fields.
    /// </summary>
    public class WidgetSeriesFieldsContainer : WidgetFieldsContainer
    {
        /// <summary>
        /// A null or empty field list is passed through unchanged, and the base turns null into an
        /// empty list.
        /// </summary>
        public WidgetSeriesFieldsContainer(Guid id, IEnumerable<DataSourceField> fields = null)
            : base(id, false, fields == null ||!fields.Any() ? fields : fields.Take(1), false, (w, f) => !(f is DataSourceExpressionField))
        {
        }

        public override DataSourceField AddSourceField(DataSourceField field, int index = -1, bool initDefault = true)
        {
            if (field == null)
            {
                throw new DashboardParameterNullException("field");
            }

            if (field is DataSourceExpressionField)
            {
                return null;
            }
            // Base Fields exposes its own List, so clearing it here empties the container; index
            // is ignored.
            var congtainerFields = this.Fields as List<DataSourceField>;
            congtainerFields.Clear();

            var clone = field.Clone();
            if (initDefault)
            {
                clone.Id = Guid.NewGuid().ToString("N");

                // Unlike the base, this does not check AllowedFormats and never adds an aggregate.
                if (field.DesiredType.IsDimension() && clone.DesiredType == SimplifiedDataType.Date)
                {
                    clone.SourceQueryField.Expression = clone.BuildDateFormatFunction(FunctionType.YEAR);
                }
                clone.SourceQueryField.Order = QueryOrder.Asc;
                clone.IsVisible = true;
                clone.SourceQueryField.Filter = null;
                clone.SourceQueryField.Distinct = true;
            }

            congtainerFields.Add(clone);

            return clone;
        }

        public override WidgetFieldsContainer Clone()
        {
            // Each field is cloned so the copy shares no field objects.
            return new WidgetSeriesFieldsContainer(this.Id, this.Fields?.Select(f => f.Clone()));
        }
    }
}

/*
 * A widget field container that accepts at most one field. Its constructor sets a CanAddField rule
 * that allows adding only while Fields is empty. Clone rebuilds the container from its current
 * settings.
 */
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.DataSources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Syncfusion.Dashboard.Core.Widget
{
    public class SingleFieldContainer : WidgetFieldsContainer
    {
        public SingleFieldContainer(Guid id, IEnumerable<DataSourceField> fields = default(IEnumerable<DataSourceField>), bool? doesrequiresAggregateFunction = default(bool?), IEnumerable<FunctionType> allowedDateFormats = default(IEnumerable<FunctionType>), FunctionType defaultListnerFilterOperator = FunctionType.IN)
            : base(id, true, fields, doesrequiresAggregateFunction,null, allowedDateFormats, defaultListnerFilterOperator)
        {

            this.CanAddField = (w, f) => !this.Fields.Any();
        }

        public override WidgetFieldsContainer Clone()
        {
            // Clone passes each field through its own Clone and copies AllowedFormats to a new
            // array. Name is set after construction.
            return new SingleFieldContainer(Id, Fields?.Select(f => f.Clone()), DoesRequireAggregateFunction, AllowedFormats?.ToArray(), DefaultListenerFilterOperator) { Name = this.Name } ;
        }
    }
}

using Syncfusion.Dashboard.Core.Connection;
using System;
using System.Linq;

namespace Syncfusion.Dashboard.Core.DataSources
{
    /// <summary>
    /// Class DataSourceFieldExtensions
    /// </summary>
    public static class DataSourceFieldExtensions
    {
        /// <summary>
        /// Builds the aggregate function.
        /// </summary>
        /// <param name="field">The field.</param>
        /// <param name="aggregateFunction">The aggregate function.</param>
        /// <returns>ExpressionField.</returns>
        public static ExpressionField BuildAggregateFunction(this DataSourceField field, FunctionType aggregateFunction)
        {
            // Aggregate functions and NONE are wrapped around the field; any other function type
            // gives null.
            if (aggregateFunction.IsAggregate() || aggregateFunction == FunctionType.NONE)
                return field.BuildOneArgFunction(aggregateFunction);

            return null;
        }

        /// <summary>
        /// Builds the date format function.
        /// </summary>
        /// <param name="field">The field.</param>
        /// <param name="dateFormatFunction">The date format function.</param>
        /// <returns>ExpressionField.</returns>
        public static ExpressionField BuildDateFormatFunction(this DataSourceField field, FunctionType dateFormatFunction)
        {
            // Only date-format function types are built; anything else gives null.
            if (dateFormatFunction.IsDateFormat())
                return field.BuildOneArgFunction(dateFormatFunction);

            return null;
        }

        /// <summary>
        /// Builds the one argument function.
        /// </summary>
        /// <param name="field">The field.</param>
        /// <param name="oneArgFunction">The one argument function.</param>
        /// <returns>ExpressionField.</returns>
        public static ExpressionField BuildOneArgFunction(this DataSourceField field, FunctionType oneArgFunction)
        {
            // Wraps a reference to the field as the function's single argument.
            return new OneArgFunctionInfo()
            {
                Type = oneArgFunction,
                Arg1 = new FieldReferenceInfo(field).ToExpressionField()
            }.ToExpressionField();
        }

        /// <summary>
        /// Gets the name of the table.
        /// </summary>
        /// <param name="field">The field.</param>
        /// <param name="qObject">The q object.</param>
        /// <returns>System.String.</returns>
        public static string GetTableName(this QueryField field, QueryObject qObject)
        {
            // Returns null when the query contains any programmability table or when the field has
            // a custom expression; otherwise gives the name of the table whose id matches the
            // field's TableId.
            if (!qObject.Tables.Any(i => i is QueryProgrammabilityTable)
                && field.CustomExpression == null)
                return qObject.Tables.Where(i => i.Id == field.TableId).ToList().FirstOrDefault()?.TableName;

            return null;
        }

        /// <summary>
        /// Gets the name of the schema.
        /// </summary>
        /// <param name="field">The field.</param>
        /// <param name="qObject">The q object.</param>
        /// <returns>System.String.</returns>
        public static string GetSchemaName(this QueryField field, QueryObject qObject)
        {
            // Follows the same rules as GetTableName but returns the table's schema name.
            if (!qObject.Tables.Any(i => i is QueryProgrammabilityTable)
                && field.CustomExpression == null)
                return qObject.Tables.Where(i => i.Id == field.TableId).ToList().FirstOrDefault()?.SchemaName;

            return null;
        }
    }
}

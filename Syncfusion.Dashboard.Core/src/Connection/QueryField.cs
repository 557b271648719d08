using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Syncfusion.Dashboard.Core.Exceptions;

namespace Syncfusion.Dashboard.Core.Connection
{
	/// <summary>
	/// Represents a Query Field that is used in a QueryObject
	/// Query fields are used to build a query. A query is a flat set of fields that can be combined through products, joins and unions
	/// Data output is a Table (the same that you will have in a database)
	/// </summary>
	public class QueryField : IValidable, ISimilarCheckable<QueryField>
	{
		/// <summary>
		/// Constructor for the Query field class
		/// </summary>
		/// <param name="tableId">Parent table Id</param>
		public QueryField(string tableId)
		{
			// Fields built with a table appear in the output by default; the parameterless
			// constructor leaves IsInResult false.
			TableId = tableId;
			IsInResult = true;
		}

		/// <summary>
		/// Constructor of the parameterless query field
		/// </summary>
		public QueryField()
		{
		}

		/// <summary>
		/// Unique Id of the field, field name in database oor XXDimension.ParentLevel format for dimension fields
		/// </summary>
		public string Id { get; set; }

		/// <summary>
		/// Compound id, can be used as unique id for the field, combines table id and field id
		/// </summary>
		public string UniqueColumnName { get; set; }
		/// <summary>
		/// Not validated, compared or cloned here; GetQueryField sets it from the datasource field.
		/// </summary>
		public string ParentFieldId { get; set; }

		/// <summary>
		/// Parent table id of this field
		/// </summary>
		public string TableId { get; set; }

		/// <summary>
		/// Original datasource field id
		/// </summary>
		public string DataSourceFieldId { get; set; }

		/// <summary>
		/// Indicates whether this field will appear in the result or will only be used for sorting or filtering purpose
		/// </summary>
		public bool IsInResult { get; set; }

		/// <summary>
		/// Full Column name <see cref="TableId"/>.<see cref="Id"/>
		/// </summary>
		public string FullId => string.Format(CultureInfo.CurrentCulture, "{0}.{1}", TableId, Id);

		/// <summary>
		/// Alias is the final name of the column in output table
		/// </summary>
		public string Alias { get; set; }

		/// <summary>
		/// Gets or sets the start moment of fiscal year for queried field's underlying datasource field(CY/FY).
		/// </summary>
		[JsonConverter(typeof(JsonExtensionFiscalYearFormat))]
		public FiscalYearFormat FiscalYearStart { get; set; }
		/// <summary>
		/// Output type of the category, returns conversion or original type if expression is not set(expression type otherwise)
		/// </summary>
		public SimplifiedDataType OutpuType
		{
			get
			{
				// Conversion type takes priority over the declared type, and String is used when
				// neither is set; an expression then maps that input type to its own result type.
				SimplifiedDataType outputType = Conversion?.OutputType ?? Type?.Type ?? SimplifiedDataType.String;

				return this.HasExpression ? Expression.GetExpressionType(outputType) : outputType;
			}
		}

		/// <summary>
		/// Gets the output type of the field using a <see cref="DashboardContainer"/> to resolve 
		/// any field that may be inside the expression tree
		/// </summary>
		/// <param name="dashboard">Parent dashboard</param>
		/// <returns>Output type of the datafield</returns>
		public SimplifiedDataType GetOutputType(DashboardContainer dashboard)
		{
			// As in OutpuType, an expression maps the conversion or declared type to its own
			// result type.
			SimplifiedDataType outputType = Conversion?.OutputType ?? Type?.Type ?? SimplifiedDataType.String;

			if (this.HasExpression)
			{
				outputType = Expression.GetExpressionType(outputType, dashboard);
			}

			return outputType;
		}

		/// <summary>
		/// Output type of the field
		/// </summary>
		public SimplifiedDataType DesiredType
		{
			get
			{
				return Conversion?.OutputType ?? Type?.Type ?? SimplifiedDataType.String;
			}
		}

		/// <summary>
		/// Conversion applied to the field in output, may be null if no conversion is applied
		/// </summary>
		public ConversionInfo Conversion { get; set; }
		/// <summary>
		/// Data type of the field, this information is used to track within the Query Executer and to build
		/// the output data table, avoiding unnecessary cells
		/// </summary>
		public DataTypeInfo Type { get; set; }

		/// <summary>
		/// Indicates whether the field is an expression field
		/// </summary>
		public bool IsExpressionField { get; set; }

		/// <summary>
		/// Indicates whether this field requires a distinct select or not
		/// </summary>
		public bool Distinct { get; set; }

		/// <summary>
		/// Indicates how to order the data
		/// </summary>
		public QueryOrder Order { get; set; }

		/// <summary>
		/// Data items sorting object 
		/// </summary>
		public SortingBase Sorting { get; set; }

		/// <summary>
		/// Gets whether this field is order by.
		/// </summary>
		[JsonIgnore]
		public bool IsOrdered => Sorting != null;

		/// <summary>
		/// Indicates whether this field holds an expression
		/// </summary>
		[JsonIgnore]
		public bool HasExpression => Expression != null;

		/// <summary>
		/// Gets whether this field is a top field.
		/// </summary>
		public bool IsTop { get; set; }

		/// <summary>
		/// Gets whether this field is a condition field.
		/// </summary>
		public bool IsCondition { get; set; }

		/// <summary>
		/// Expression details
		/// </summary>
		public ExpressionField Expression { get; set; }

		/// <summary>
		/// Custom expression
		/// </summary>
		public CustomExpressionField CustomExpression { get; set; }

		/// <summary>
		/// Calculated Expression holds the final SQL Expression that will be built by the query executer
		/// This however strictly depends on the target backend
		/// </summary>
		public string CalculatedExpression { get; set; }

		/// <summary>
		/// Indicates whether this field holds an filter expression
		/// </summary>
		[JsonIgnore]
		public bool HasFilter => Filter != null || RelativeDateFilter != null;


		/// <summary>
		/// Shortcut to check whether a query field has a conversion or not
		/// </summary>
		[JsonIgnore]
		public bool HasConversion => Conversion != null &&
																 (Type == null || Type.Type != Conversion.OutputType);

		/// <summary>
		/// List of filters that apply to the field.
		/// </summary>
		public List<AndOrFilter> Filters { get; set; }

		/// <summary>
		/// AND / OR filter, expression and filter are mutually exclusive, preferred way to filter is with relative filters
		/// or generic expression filters
		/// </summary>
		public AndOrFilter Filter { get; set; }

		/// <summary>
		/// RelativeDateFilter defines a query date filter relative to the current date
		/// </summary>
		public RelativeDateFilterInfo RelativeDateFilter { get; set; }

		/// <summary>
		/// Indicates whether the field holds a constant value
		/// </summary>
		[JsonIgnore]
		public bool IsConstant => HasExpression && Expression.Type == ExpressionType.Value;

		/// <summary>
		/// Checks whether this field is an aggregate or not
		/// </summary>
		/// <returns>True if the field is aggregated false otherwise</returns>
		public bool IsAggregate()
		{
			// A custom expression only counts as aggregate when the field is flagged as an
			// expression field.
			return (Expression?.IsAggregate() ?? false) || ((IsExpressionField && CustomExpression?.IsAggregation == true));
		}

		/// <summary>
		/// Validates the current data field
		/// </summary>
		/// <param name="query">Parent query object</param>
		/// <param name="dashboard">Target dashboard</param>
		/// <returns>Validation result</returns>
		public OperationResult<bool> Validate(DashboardContainer dashboard, QueryObject query)
		{
			OperationResult<bool> result = new OperationResult<bool>();

			//==============================================================================================
			// Checks that this field has a valid id and table reference
			// non expression fields must have a field id and a table id to output data directly
			// field type is mandatory so return an error if null
			//==============================================================================================
			if (!IsExpressionField && string.IsNullOrEmpty(Id))
			{
				result.Exception = new DashboardParameterNullException(nameof(Id));
				return result;
			}

			if (!IsExpressionField && string.IsNullOrEmpty(TableId))
			{
				result.Exception = new DashboardParameterNullException(nameof(TableId));
				return result;
			}

			// Type is required for every field, expression fields included.
			if (Type == null)
			{
				result.Exception = new DashboardParameterNullException(nameof(Type));
				return result;
			}

			//==============================================================================================
			// Checks that the field has no errors in the field expression 
			//==============================================================================================
			if (HasExpression)
			{
				result = Expression.Validate(dashboard, query);
				if (result.HasError || !result.Result)
				{
					return result;
				}
			}

			//==============================================================================================
			// If a conversion is applied, it must be valid
			//==============================================================================================
			if (HasConversion)
			{
				result = Conversion.Validate(dashboard, query);
				if (result.HasError || !result.Result)
				{
					return result;
				}
			}

			//==============================================================================================
			// Check that the filter expression, if present is valid
			//==============================================================================================
			if (HasFilter && RelativeDateFilter == null)
			{
				result = Filter.Validate(dashboard, query);
				if (result.HasError || !result.Result)
				{
					return result;
				}
			}

			result.Result = true;

			return result;
		}

		/// <summary>
		/// Asserts whether this field references an ungrouped field
		/// </summary>
		/// <returns>True if it holds an ungrouped field reference, false otherwise</returns>
		public bool HasUnGroupedFieldReference()
		{
			bool result = false;

			//==============================================================================================
			// If it's not an expression field or it holds an non aggregate expression
			//==============================================================================================
			if (!IsExpressionField || (IsExpressionField && CustomExpression?.IsAggregation == false))
			{
				//==============================================================================================
				// If the field holds no expression
				// it's sorted or it's a field in result we cannot use it in group by
				//==============================================================================================
				if (Expression == null && ((Sorting != null && Sorting.GetSortOrder() != QueryOrder.Undefined) || IsInResult))
				{
					result = true;
					return result;
				}
			}

			//==============================================================================================
			// If this query field has expression we need to check if it's an aggregate or not
			//==============================================================================================
			if (Expression != null)
			{
				//==============================================================================================
				// If it's aggregate return false since we need to return an aggregate value in any case
				//==============================================================================================
				if (IsAggregate())
				{
					return result;
				}
				//==============================================================================================
				// else return true since it has an ungrouped field reference
				//==============================================================================================
				result = true;
				return result;
			}

			//================================================================================================
			// Finally if the field is a custom expression field of type string and it's not an aggregate
			// it cannot be used in group by
			//================================================================================================
			if (IsExpressionField && OutpuType == SimplifiedDataType.String)
			{
				if (CustomExpression != null && !CustomExpression.IsAggregation)
				{
					result = true;
				}
			}

			return result;
		}

		/// <summary>
		/// Clones this query field
		/// </summary>
		/// <returns>The clone copy of this query field</returns>
		public QueryField Clone()
		{
			// Sorting and Order are shared with the source, not cloned; Filters, ParentFieldId,
			// CalculatedExpression and FiscalYearStart are not copied.
			return new QueryField(TableId)
			{
				Id = this.Id,
				Alias = this.Alias,
				IsInResult = this.IsInResult,
				Type = Type?.Clone(),
				Expression = Expression?.Clone(),
				CustomExpression = CustomExpression?.Clone(),
				Filter = Filter?.Clone(),
				Conversion = Conversion?.Clone(),
				Distinct = Distinct,
				Order = Order,
				Sorting = Sorting,
				IsExpressionField = IsExpressionField,
				DataSourceFieldId = DataSourceFieldId,
				IsTop = IsTop,
				UniqueColumnName = UniqueColumnName,
				IsCondition = IsCondition,
				RelativeDateFilter = RelativeDateFilter?.Clone()
			};
		}

		/// <summary>
		/// Asserts whether two fields are similar or not
		/// </summary>
		/// <param name="field">Target field</param>
		/// <returns>True if fields are similar, false otherwise</returns>
		public bool IsSame(QueryField field)
		{
			if (ReferenceEquals(this, field))
			{
				return true;
			}
			if (field == null)
			{
				return false;
			}

			// The nullness of Type is compared first so Type.IsSame below only runs when both are
			// set.
			bool isThisTypeNotNull = Type != null;
			bool isOtherTypeNotNull = field.Type != null;
			if (Alias != field.Alias
					|| isThisTypeNotNull != isOtherTypeNotNull
					|| DataSourceFieldId != field.DataSourceFieldId
					|| Distinct != field.Distinct
					|| HasConversion != field.HasConversion
					|| HasExpression != field.HasExpression
					|| HasFilter != field.HasFilter
					|| Id != field.Id
					|| IsExpressionField != field.IsExpressionField
					|| IsInResult != field.IsInResult
					|| Order != field.Order
					|| OutpuType != field.OutpuType
					|| TableId != field.TableId)
			{
				return false;
			}

			if (isThisTypeNotNull && !Type.IsSame(field.Type))
			{
				return false;
			}

			// When Filter is null but HasFilter holds through RelativeDateFilter, the other field
			// must also have no Filter; relative date filters themselves are not compared.
			if (HasFilter && (Filter != null ? !Filter.IsSame(field.Filter) : field.Filter != null))
			{
				return false;
			}

			// HasExpression was already required equal, so field.Expression is non-null here as
			// well.
			if (HasExpression && !Expression.IsSame(field.Expression))
			{
				return false;
			}

			return true;
		}
	}
}

/*
 * Turns a data-source field's saved query filter into the initial filter schema the designer
 * starts from, and converts serialized parameter columns and key/value pairs into their runtime
 * types. GenerateInitialfilterSchemaFromDataSourceField reads the field's AND/OR filter elements.
 * The first element's category picks one of four branches, each filling the measure, dimension,
 * date or boolean info on a single InitialFilterSchemaInfo. The dimension, date and boolean
 * branches keep a top-N element apart from the value element and attach it as a
 * TopNFilterConditionInfo. Small mapping helpers turn the saved FunctionType values into the
 * designer's enums and formatted date strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common;
using Syncfusion.Dashboard.Web.Serialization.Helpers;

namespace Syncfusion.Dashboard.Service.Base
{

    public partial class DashboardDesignerHelper
    {
        /// <summary>
        /// Copies each serialized pair into a new System.Collections.Generic KeyValuePair, keeping
        /// input order. A null input returns null, while an empty input returns an empty list.
        /// </summary>
        private List<KeyValuePair<string, string>> PortXMLKeyValuePairToDOM(List<Syncfusion.Dashboard.Base.Serialization.KeyValuePair<string, string>> pairs)
        {
            if (pairs != null)
            {
                List<KeyValuePair<string, string>> keyValuePairs = new List<KeyValuePair<string, string>>();
                pairs.ForEach(p => keyValuePairs.Add(new KeyValuePair<string, string>(p.Key, p.Value)));
                return keyValuePairs;
            }
            return null;

        }

        /// <summary>
        /// Builds a parameter collection labelled with the DataSource_LabelParameter resource and
        /// tied to DashboardObject, adding one ParameterColumnItem per serialized item in input
        /// order. Each item gets a fresh GUID id on every call, so converting the same list twice
        /// yields different ids. Date format, summary type and column type go through the schema
        /// conversion extensions, while column name and match text are copied as they are.
        /// </summary>
        public ItemCollection<ParameterColumnItem> SerializeParameterColumn(List<Syncfusion.Dashboard.Web.Serialization.Model.DOM.Data.ParameterColumnItem> parameterItem)
        {
            ItemCollection<ParameterColumnItem> params1 = new ItemCollection<ParameterColumnItem>(null, Core.Properties.Resources.DataSource_LabelParameter, DashboardObject);
            foreach (var pitem in parameterItem)
            {
                ParameterColumnItem item = new ParameterColumnItem(DashboardObject)
                {
                    Id = Guid.NewGuid().ToString(),
                    DateFormat = SchemaExtensions.ConvertToFunctionType(pitem.DateFormat),
                    SummaryType = pitem.SummaryType.ToFuntionTypeDOM(),
                    ColumnName = pitem.ColumnName,
                    ColumnType = pitem.ColumnType.ToColumnFunctionType(),
                    MatchText = pitem.MatchText
                };
                params1.Add(item);

            }
            return params1;
        }

        /// <summary>
        /// Name, Id, DataType (the text of DesiredType) and TableId come from the field itself
        /// before any branch runs. Everything else is read from the elements of the field's
        /// SourceQueryField filter.
        /// </summary>
        private InitialFilterSchemaInfo GenerateInitialfilterSchemaFromDataSourceField(DataSourceField sourceField, DataSource dataSource)
        {
            InitialFilterSchemaInfo filterSchemaInfoViewModel = new InitialFilterSchemaInfo
            {
                Name = sourceField.Name,
                Id = sourceField.Id,
                DataType = sourceField.DesiredType.ToString(),
                TableId = sourceField.SourceQueryField?.TableId
            };
            var andorElement = sourceField.SourceQueryField.Filter?.Elements;
            // The first element's category stands for the whole filter. Later elements are looked
            // at only by the branches below, which search them for value and top-N entries.
            var type = andorElement.First().Element.FilterCatagory;
            filterSchemaInfoViewModel.Type = GetFilterType(type);
            // Only Or on the first element maps to OperatorType.Or; any other operator yields And.
            filterSchemaInfoViewModel.OperatorTypeEnum = andorElement.First().Operator == AndOrOperator.Or ? OperatorType.Or : OperatorType.And;
            // A category outside the four cases leaves only Name, Id, DataType, TableId, Type
            // (Measure through GetFilterType's default) and the operator set.
            switch (type)
            {
                case FunctionType.DIMENSION:
                    {
                        var filter = andorElement.First();
                        // Measure info is built only when the first element has no column info. An
                        // element that carries column info leaves MeasureFilterSchemaInfo unset by
                        // this method.
                        if (filter.Element?.ColumnInfo == null)
                        {
                            filterSchemaInfoViewModel.MeasureFilterSchemaInfo = new MeasureFilterSchemaInfo
                            {
                                ColumnName = sourceField.Name,
                                ColumnId = sourceField.Id,
                                IsIncludeNull = filter.Element.Value.Value != null ? false : true
                            };

                            // A null value string marks a null-inclusion filter. The values are
                            // then fixed to ["0","Null"], and the condition is Equals for an
                            // ISNULL operator and GreaterThan for any other. For example, an
                            // ISNULL element yields Equals with those two values.
                            if (filterSchemaInfoViewModel.MeasureFilterSchemaInfo.IsIncludeNull)
                            {
                                List<string> nullFilterValues = new List<string> { "0", "Null" };

                                filterSchemaInfoViewModel.MeasureFilterSchemaInfo.MeasureFilterConditionEnum = filter.Element.Operator == FunctionType.ISNULL ? MeasureFilterCondition.Equals : MeasureFilterCondition.GreaterThan;

                                filterSchemaInfoViewModel.MeasureFilterSchemaInfo.FilterValues = nullFilterValues;
                            }
                            else
                            {
                                // Otherwise the value string is split on commas, so "10,20" with
                                // BETWEEN gives ["10","20"] and the Between condition. This path
                                // stores the condition as text in MeasureFilterCondition, while
                                // the null path sets the enum property instead.
                                filterSchemaInfoViewModel.MeasureFilterSchemaInfo.FilterValues = filter.Element.Value.Value.Split(',').ToList();

                                filterSchemaInfoViewModel.MeasureFilterSchemaInfo.MeasureFilterCondition = GetMeasureFilterCondition(filter.Element.Operator).ToString();
                            }
                        }
                    }
                    break;
                case FunctionType.TOP:
                    {
                        // The value element is the first one that is not a top-N element. When
                        // every element is a top-N one, the else branch defaults to an include-all
                        // Inclusion filter with no values. IsInclude is true only for the IN
                        // operator.
                        var filter = andorElement.FirstOrDefault(i => i.Element.FilterType != FunctionType.TopNFilterFromAFilter);
                        if (filter != null)
                        {
                            // IsCheckAll is true only when the element has no value object, and
                            // FilterValues is then null. A value of "A,B" gives the list
                            // ["A","B"].
                            filterSchemaInfoViewModel.DimensionFilterSchemaInfo = new DimensionFilterSchemaInfo
                            {
                                ColumnName = sourceField.Name,
                                ColumnId = sourceField.Id,
                                DimensionFilterConditionEnum = GetDimensionFilterCondition(filter.Element.Operator),
                                IsCheckAll = filter.Element.Value != null ? false : true,
                                FilterValues = filter.Element.Value?.Value.Split(',').ToList(),
                                IsInclude = filter.Element.Operator == FunctionType.IN ? true : false
                            };
                        }
                        else
                        {
                            filterSchemaInfoViewModel.DimensionFilterSchemaInfo = new DimensionFilterSchemaInfo
                            {
                                ColumnName = sourceField.Name,
                                ColumnId = sourceField.Id,
                                DimensionFilterConditionEnum = DimensionFilterCondition.Inclusion,
                                IsCheckAll = true,
                                FilterValues = null,
                                IsInclude = true
                            };
                        }
                        // The top-N entry is searched for separately, so one filter can hold both
                        // a value element and a top-N element; only the first top-N element is
                        // read. Desc order means Top and any other order Bottom, and Rank becomes
                        // the item count, so Desc with Rank 5 reads as the top 5 items.
                        var topNAndOrFilter = andorElement.FirstOrDefault(i => i.Element.FilterType == FunctionType.TopNFilterFromAFilter);
                        if (topNAndOrFilter != null)
                        {
                            // The flag and condition are set on the dimension info chosen above,
                            // so the top-N condition sits beside any value selection rather than
                            // replacing it.
                            filterSchemaInfoViewModel.DimensionFilterSchemaInfo.IsTopNApplied = true;
                            filterSchemaInfoViewModel.DimensionFilterSchemaInfo.TopNFilterConditionInfo = new TopNFilterConditionInfo
                            {
                                ColumnId = topNAndOrFilter.Element.ColumnInfo?.Id,
                                ColumnName = topNAndOrFilter.Element.ColumnInfo?.Name,
                                TopNConditionEnum = topNAndOrFilter.Element.Order == QueryOrder.Desc ? TopNCondition.Top : TopNCondition.Bottom,
                                NumberOfItems = topNAndOrFilter.Element.Rank,
                                IsFormatAppliedForDateField = topNAndOrFilter.Element.ColumnInfo.IsFormat
                            };
                            // When the top-N column is built from a one-argument function, its
                            // function type is converted to a date format if the column is
                            // formatted, and to a summary type otherwise. Without such a function,
                            // the fallbacks are Year for a formatted column and COUNT for any
                            // other.
                            if (topNAndOrFilter.Element.ColumnInfo.SourceQueryField.Expression?.Expression is OneArgFunctionInfo topNFilterFunctionInfo)
                            {
                                if (topNAndOrFilter.Element.ColumnInfo.IsFormat)
                                {
                                    filterSchemaInfoViewModel.DimensionFilterSchemaInfo.TopNFilterConditionInfo.DateAndTimeFormatEnum = topNFilterFunctionInfo.Type.FunctionTypeToFilterDateFormat();
                                }
                                else
                                {
                                    filterSchemaInfoViewModel.DimensionFilterSchemaInfo.TopNFilterConditionInfo.SummaryTypeEnum = topNFilterFunctionInfo.Type.FuncTypeToSummaryType();
                                }
                            }
                            else
                            {
                                if (topNAndOrFilter.Element?.ColumnInfo?.IsFormat == true)
                                {
                                    filterSchemaInfoViewModel.DimensionFilterSchemaInfo.TopNFilterConditionInfo.DateAndTimeFormatEnum = DateTimeFormatForFilter.Year;
                                }
                                else
                                {
                                    filterSchemaInfoViewModel.DimensionFilterSchemaInfo.TopNFilterConditionInfo.SummaryTypeEnum = SummaryType.COUNT;
                                }
                            }
                        }
                        break;
                    }
                case FunctionType.DATE:
                    {
                        // As in the dimension branch, the value element is the first non-top-N
                        // element, and selectedValues stays null when there is none.
                        var filter = andorElement.FirstOrDefault(i => i.Element.FilterType != FunctionType.TopNFilterFromAFilter);
                        // The raw value is split on commas before formatting. A Between date
                        // filter saved as "2020-01-01,2020-12-31" gives two entries, read below as
                        // start and end. A null value string is read as an empty one.
                        var selectedValues = (filter != null) ? (filter.Element.Value.Value ?? string.Empty).Split(',').ToList() : null;
                        if (filter != null)
                        {
                            // IsCheckAll is true when the value string is null or empty.
                            // FilterValues holds each split entry formatted with the element's
                            // Format, one output per entry, so an empty value string still gives a
                            // single formatted empty entry. IsInclude is true only for IN.
                            filterSchemaInfoViewModel.DateFilterSchemaInfo = new DateFilterSchemaInfo
                            {
                                ColumnName = sourceField.Name,
                                ColumnId = sourceField.Id,
                                DateAndTimeFormatConditionEnum = GetDateTimeCondition(filter.Element.Format),
                                IsCheckAll = string.IsNullOrEmpty(filter.Element.Value.Value) ? true : false,
                                FilterValues = GetDateFilterValues(filter.Element.Format, selectedValues),
                                IsInclude = filter.Element.Operator == FunctionType.IN ? true : false

                            };
                            // Only a plain DATE format sets a start, end or range option. With any
                            // other format, the schema keeps just the formatted values set above.
                            if (filter.Element.Format == FunctionType.DATE)
                            {
                                switch (filter.Element.Operator)
                                {
                                    // The saved operator is mapped to the designer's date option.
                                    // GreaterThanOrEqual becomes a start-date option and
                                    // LessThanOrEqual an end-date option, as they are saved.
                                    case FunctionType.GREATEROREQUALS:
                                        filterSchemaInfoViewModel.DateFilterSchemaInfo.DateFormatInfo.DateFormatConditionEnum = DateFormatOption.StartDate;
                                        filterSchemaInfoViewModel.DateFilterSchemaInfo.DateFormatInfo.StartDate = selectedValues[0];
                                        break;
                                    case FunctionType.LESSOREQUALS:
                                        filterSchemaInfoViewModel.DateFilterSchemaInfo.DateFormatInfo.DateFormatConditionEnum = DateFormatOption.EndDate;
                                        filterSchemaInfoViewModel.DateFilterSchemaInfo.DateFormatInfo.EndDate = selectedValues[0];
                                        break;
                                    // Range takes the first two split entries, in that order, as
                                    // the start and end dates.
                                    case FunctionType.BETWEEN:
                                        filterSchemaInfoViewModel.DateFilterSchemaInfo.DateFormatInfo.DateFormatConditionEnum = DateFormatOption.Range;
                                        filterSchemaInfoViewModel.DateFilterSchemaInfo.DateFormatInfo.StartDate = selectedValues[0];
                                        filterSchemaInfoViewModel.DateFilterSchemaInfo.DateFormatInfo.EndDate = selectedValues[1];
                                        break;

                                    // Any other operator leaves the date option and the start and
                                    // end dates as they were.
                                    default:
                                        break;
                                }
                            }
                        }
                        else
                        {
                            filterSchemaInfoViewModel.DateFilterSchemaInfo = new DateFilterSchemaInfo
                            {
                                ColumnName = sourceField.Name,
                                ColumnId = sourceField.Id,
                                IsCheckAll = true,
                                FilterValues = null,
                                IsInclude = true
                            };
                            // With no value element, the date format falls back to the field's own
                            // expression. A one-argument function gives its type mapped through
                            // GetDateTimeCondition, and anything else gives Date.
                            if (sourceField.SourceQueryField.Expression?.Expression is OneArgFunctionInfo dateFunctionInfo)
                                filterSchemaInfoViewModel.DateFilterSchemaInfo.DateAndTimeFormatConditionEnum = GetDateTimeCondition(dateFunctionInfo.Type);
                            else
                                filterSchemaInfoViewModel.DateFilterSchemaInfo.DateAndTimeFormatConditionEnum = DateTimeFormat.Date;
                        }
                        // Top-N handling matches the dimension branch, but writes to
                        // DateFilterSchemaInfo, which both paths above have just assigned.
                        var topNAndOrFilter = andorElement.FirstOrDefault(i => i.Element.FilterType == FunctionType.TopNFilterFromAFilter);
                        if (topNAndOrFilter != null)
                        {
                            filterSchemaInfoViewModel.DateFilterSchemaInfo.IsTopNApplied = true;
                            filterSchemaInfoViewModel.DateFilterSchemaInfo.TopNFilterConditionInfo = new TopNFilterConditionInfo
                            {
                                ColumnId = topNAndOrFilter.Element.ColumnInfo?.Id,
                                ColumnName = topNAndOrFilter.Element.ColumnInfo?.Name,
                                TopNConditionEnum = topNAndOrFilter.Element.Order == QueryOrder.Desc ? TopNCondition.Top : TopNCondition.Bottom,
                                NumberOfItems = topNAndOrFilter.Element.Rank,
                                IsFormatAppliedForDateField = topNAndOrFilter.Element.ColumnInfo.IsFormat
                            };
                            if (topNAndOrFilter.Element.ColumnInfo.SourceQueryField.Expression?.Expression is OneArgFunctionInfo topNFilterFunctionInfo)
                            {
                                if (topNAndOrFilter.Element.ColumnInfo.IsFormat)
                                {
                                    filterSchemaInfoViewModel.DateFilterSchemaInfo.TopNFilterConditionInfo.DateAndTimeFormatEnum = topNFilterFunctionInfo.Type.FunctionTypeToFilterDateFormat();
                                }
                                else
                                {
                                    filterSchemaInfoViewModel.DateFilterSchemaInfo.TopNFilterConditionInfo.SummaryTypeEnum = topNFilterFunctionInfo.Type.FuncTypeToSummaryType();
                                }
                            }
                            else if (topNAndOrFilter.Element.ColumnInfo.IsFormat)
                            {
                                filterSchemaInfoViewModel.DateFilterSchemaInfo.TopNFilterConditionInfo.DateAndTimeFormatEnum = DateTimeFormatForFilter.Year;
                            }
                            else
                            {
                                filterSchemaInfoViewModel.DateFilterSchemaInfo.TopNFilterConditionInfo.SummaryTypeEnum = SummaryType.COUNT;
                            }
                        }

                        break;
                    }
                case FunctionType.BOOLEAN:
                    // The boolean values come from the first element only, and
                    // BooleanFilterSchemaInfo is built only when that element carries no column
                    // info.
                    var boolFilter = andorElement.First();
                    if (boolFilter.Element.ColumnInfo == null)
                    {
                        // Matching is case-sensitive against the listed spellings only.
                        // "true"/"True", "Null"/"NULL" and "false"/"False" turn on their
                        // checkboxes, and "TRUE" turns on none. Null may also be its own IsNull
                        // element, whose value string is null.
                        var valuesList = (boolFilter.Element.Value.Value ?? string.Empty).Split(',').ToList();
                        filterSchemaInfoViewModel.BooleanFilterSchemaInfo = new BooleanFilterSchemaInfo
                        {
                            ColumnName = sourceField.Name,
                            ColumnId = sourceField.Id,
                            IsTrueEnabled = valuesList.Contains("true") || valuesList.Contains("True"),
                            IsNullEnabled = valuesList.Contains("Null") || valuesList.Contains("NULL") || andorElement.Any(i => i.Element.Operator == FunctionType.ISNULL),
                            IsFalseEnabled = valuesList.Contains("False") || valuesList.Contains("false")
                        };
                    }
                    var booleantopNAndOrFilter = andorElement.FirstOrDefault(i => i.Element.FilterType == FunctionType.TopNFilterFromAFilter);
                    // A top-N condition here is attached to the boolean info, which the view model
                    // always has (from its constructor, or the value list above).
                    if (booleantopNAndOrFilter != null)
                    {
                        filterSchemaInfoViewModel.BooleanFilterSchemaInfo.IsTopNApplied = true;
                        filterSchemaInfoViewModel.BooleanFilterSchemaInfo.TopNFilterConditionInfo = new TopNFilterConditionInfo
                        {
                            ColumnId = booleantopNAndOrFilter.Element.ColumnInfo?.Id,
                            ColumnName = booleantopNAndOrFilter.Element.ColumnInfo?.Name,
                            TopNConditionEnum = booleantopNAndOrFilter.Element.Order == QueryOrder.Desc ? TopNCondition.Top : TopNCondition.Bottom,
                            NumberOfItems = booleantopNAndOrFilter.Element.Rank,
                            IsFormatAppliedForDateField = booleantopNAndOrFilter.Element.ColumnInfo.IsFormat
                        };
                        // Uses the same function-type conversion and the same Year and COUNT
                        // fallbacks as the other top-N blocks.
                        if (booleantopNAndOrFilter.Element.ColumnInfo.SourceQueryField.Expression?.Expression is OneArgFunctionInfo topNFilterFunctionInfo)
                        {
                            if (booleantopNAndOrFilter.Element.ColumnInfo.IsFormat)
                            {
                                filterSchemaInfoViewModel.BooleanFilterSchemaInfo.TopNFilterConditionInfo.DateAndTimeFormatEnum = topNFilterFunctionInfo.Type.FunctionTypeToFilterDateFormat();
                            }
                            else
                            {
                                filterSchemaInfoViewModel.BooleanFilterSchemaInfo.TopNFilterConditionInfo.SummaryTypeEnum = topNFilterFunctionInfo.Type.FuncTypeToSummaryType();
                            }
                        }
                        else
                        {
                            if (booleantopNAndOrFilter.Element.ColumnInfo.IsFormat)
                            {
                                filterSchemaInfoViewModel.BooleanFilterSchemaInfo.TopNFilterConditionInfo.DateAndTimeFormatEnum = DateTimeFormatForFilter.Year;
                            }
                            else
                            {
                                filterSchemaInfoViewModel.BooleanFilterSchemaInfo.TopNFilterConditionInfo.SummaryTypeEnum = SummaryType.COUNT;
                            }
                        }
                    }
                    break;
            }
            // The same object is returned whichever branch ran. This method fills at most the info
            // that matches Type.
            return filterSchemaInfoViewModel;
        }

        /// <summary>
        /// Formats each selected value with FormatValueHelper under the given format, keeping order
        /// and count, so a two-entry list gives two formatted strings. The caller passes the
        /// element's Format, which is read through .Value here.
        /// </summary>
        private List<string> GetDateFilterValues(FunctionType? format, List<string> selectedValues)
        {
            List<string> values = new List<string>();
            foreach (string item in selectedValues)
            {
                values.Add(FormatValueHelper.GetFormatedValue(item, format.Value).ToString());
            }
            return values;
        }
        /// <summary>
        /// Maps a two-digit month string to a three-letter abbreviation followed by a space, so
        /// "03" gives "Mar ". Any other text, including "3" without its leading zero, gives an
        /// empty string.
        /// </summary>
        private string GetMonthName(string monthValue)
        {
            switch (monthValue)
            {
                case "01":
                    return "Jan ";
                case "02":
                    return "Feb ";
                case "03":
                    return "Mar ";
                case "04":
                    return "Apr ";
                case "05":
                    return "May ";
                case "06":
                    return "Jun ";
                case "07":
                    return "Jul ";
                case "08":
                    return "Aug ";
                case "09":
                    return "Sep ";
                case "10":
                    return "Oct ";
                case "11":
                    return "Nov ";
                case "12":
                    return "Dec ";
                default:
                    return "";
            }
        }

        /// <summary>
        /// The categories map as the enums are named: DIMENSION gives Measure, TOP gives Dimension,
        /// DATE gives Date and BOOLEAN gives Boolean. Any other category falls back to Measure,
        /// matching the Type default in the schema builder.
        /// </summary>
        private InitialFilterType GetFilterType(FunctionType type)
        {
            switch (type)
            {
                case FunctionType.DIMENSION:
                    return InitialFilterType.Measure;
                case FunctionType.TOP:
                    return InitialFilterType.Dimension;
                case FunctionType.DATE:
                    return InitialFilterType.Date;
                case FunctionType.BOOLEAN:
                    return InitialFilterType.Boolean;
                default:
                    return InitialFilterType.Measure;
            }
        }

        /// <summary>
        /// Starts from Equals, so any operator that is not listed, such as IN or ISNULL, comes back
        /// as Equals. Each listed comparison maps to its counterpart, for example NOTEQUALS gives
        /// DoesNotEquals and NOTBETWEEN gives NotBetween.
        /// </summary>
        private MeasureFilterCondition GetMeasureFilterCondition(FunctionType requiredType)
        {
            MeasureFilterCondition type = MeasureFilterCondition.Equals;
            switch (requiredType)
            {
                case FunctionType.ISEQUAL:
                    type = MeasureFilterCondition.Equals;
                    break;
                case FunctionType.NOTEQUALS:
                    type = MeasureFilterCondition.DoesNotEquals;
                    break;
                case FunctionType.GREATEROREQUALS:
                    type = MeasureFilterCondition.GreaterThanOrEqualTo;
                    break;
                case FunctionType.LESSOREQUALS:
                    type = MeasureFilterCondition.LessThanOrEqualTo;
                    break;
                case FunctionType.LESSTHAN:
                    type = MeasureFilterCondition.LessThan;
                    break;
                case FunctionType.GREATERTHAN:
                    type = MeasureFilterCondition.GreaterThan;
                    break;
                case FunctionType.BETWEEN:
                    type = MeasureFilterCondition.Between;
                    break;
                case FunctionType.NOTBETWEEN:
                    type = MeasureFilterCondition.NotBetween;
                    break;
            }
            return type;
        }
    }
}

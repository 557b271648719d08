/*
 * Catalogues the expression functions. For each FunctionType it gives the number of arguments, the
 * type each argument is expected or implied to have, the type the function returns, and the groups
 * it belongs to: filter, comparison, aggregate, format and date. GetFunctions is the core table,
 * and GetReturnType and GetFilterFunctions are built on it. The arity checks are built on
 * ParameterCount, and the function-info classes call them during validation. BuildFormatFunction
 * turns a chosen format function into a FunctionInfo whose first argument is a copy of a field
 * reference. Several range checks depend on the order in which FunctionType members are declared,
 * so reordering that enum changes their results.
 */
using System;
using Syncfusion.Dashboard.Core.Exceptions;
using Syncfusion.Dashboard.Core.Variable;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Dashboard.Core.Properties;

namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// All members are static and keep no state between calls; most are extension methods on
    /// FunctionType or SimplifiedDataType.
    /// </summary>
    public static class FunctionExtensions
    {
        /// <summary>
        ///  Gets the return type of the function
        /// </summary>
        /// <param name="function">type of the function.</param>
        /// <returns>the type of the result of the function</returns>
        public static SimplifiedDataType GetReturnType(this FunctionType function)
        {
            // Enum.GetValues returns the members sorted by their underlying values, and the first
            // type whose set contains the function wins. Every Boolean function is also in the
            // Integer and Real sets, and a type that GetFunctions does not list (String, for one)
            // gets the full set. So for a shared function the answer depends on which of these
            // members comes first in that order.
            foreach (SimplifiedDataType type in Enum.GetValues(typeof(SimplifiedDataType)))
            {
                // GetFunctions builds new arrays on every call, so each iteration rebuilds that
                // type's set before testing it.
                if (GetFunctions(type).Contains(function)) return type;
            }
            // Reached only for a function that no set contains. RELATIVEDATE is removed from every
            // set GetFunctions returns, so it always ends up here and is reported as String.
            return SimplifiedDataType.String;
        }

        /// <summary>
        /// Gets aggregation functions
        /// </summary>
        /// <returns>List of aggregation functions</returns>
        public static IEnumerable<string> GetAggregationFunctions()
        {
            // Ten names are yielded lazily as plain upper-case strings, not FunctionType values,
            // and each enumeration starts again from SUM.
            yield return "SUM";
            yield return "COUNT";
            yield return "AVG";
            yield return "MAX";
            yield return "MIN";
            yield return "VAR";
            yield return "STDEV";
            yield return "COUNTD";
            yield return "STDDEV";
            yield return "VARIANCE";
        }

        /// <summary>
        /// Gets parameter count of the function
        /// </summary>
        /// <param name="type">function type</param>
        /// <returns>the number of parameters</returns>
        /// <exception cref="NotImplementedException">if the type is not implemented</exception>
        public static int ParameterCount(this FunctionType type)
        {
            // This is the arity table. Any type the switch does not name falls to the default and
            // throws NotImplementedException; CUSTOM is one such type, even though GetFunctions
            // and IsAggregate include it.
            switch (type)
            {
                case FunctionType.PI:
                case FunctionType.NOW:
                case FunctionType.TODAY:
                    return 0;
                case FunctionType.NOT:
                case FunctionType.AVG:
                case FunctionType.COUNT:
                case FunctionType.COUNTD:
                case FunctionType.MAX:
                case FunctionType.MIN:
                case FunctionType.SUM:
                case FunctionType.STDEV:
                case FunctionType.STDEVP:
                case FunctionType.VAR:
                case FunctionType.VARP:
                case FunctionType.ABS:
                case FunctionType.ACOS:
                case FunctionType.ASIN:
                case FunctionType.ATAN:
                case FunctionType.COS:
                case FunctionType.DEGREES:
                case FunctionType.EXP:
                case FunctionType.LOG:
                case FunctionType.RADIANS:
                case FunctionType.SIN:
                case FunctionType.SIGN:
                case FunctionType.SQRT:
                case FunctionType.TAN:
                case FunctionType.CHAR:
                case FunctionType.LEN:
                case FunctionType.LOWER:
                case FunctionType.LTRIM:
                case FunctionType.RTRIM:
                case FunctionType.UPPER:
                case FunctionType.DAY:
                case FunctionType.MONTH:
                case FunctionType.MONTHYEAR:
                case FunctionType.YEAR:
                case FunctionType.HOUR:
                case FunctionType.MINUTE:
                case FunctionType.SECOND:
                case FunctionType.QUARTER:
                case FunctionType.QUARTERYEAR:
                case FunctionType.DAYOFWEEK:
                case FunctionType.DAYOFYEAR:
                case FunctionType.WEEK:
                case FunctionType.DATE:
                case FunctionType.DATETIME:
                case FunctionType.TIME:
                case FunctionType.ISNOTNULL:
                case FunctionType.ISNULL:
                // NONE counts as a one-argument wrapper, so a OneArgFunctionInfo of type NONE
                // passes the arity check in its Validate.
                case FunctionType.NONE:
                case FunctionType.WEEKYEAR:
                case FunctionType.DATEHOUR:
                case FunctionType.WEEKOFYEAR:
                case FunctionType.DAYMONTHYEAR:
                case FunctionType.MONTHDAYYEAR:
                    return 1;
                // The binary operators and comparisons take two arguments. IN and NOTIN also count
                // as two, so their list of values has to fit in a single argument expression.
                case FunctionType.ADD:
                case FunctionType.SUBSTRACT:
                case FunctionType.MULTIPLY:
                case FunctionType.DIVISION:
                case FunctionType.MODULO:
                case FunctionType.AND:
                case FunctionType.OR:
                case FunctionType.POWER:
                case FunctionType.ROUND:
                case FunctionType.CONCAT:
                case FunctionType.CONTAINS:
                case FunctionType.ENDSWITH:
                case FunctionType.LEFT:
                case FunctionType.RIGHT:
                case FunctionType.STARTSWIDTH:
                case FunctionType.DAYADD:
                case FunctionType.DAYDIFF:
                case FunctionType.IFNULL:
                case FunctionType.GREATEROREQUALS:
                case FunctionType.GREATERTHAN:
                case FunctionType.LESSOREQUALS:
                case FunctionType.LESSTHAN:
                case FunctionType.ISEQUAL:
                case FunctionType.NOTEQUALS:
                case FunctionType.LIKE:
                case FunctionType.NOTCONTAINS:
                case FunctionType.IN:
                case FunctionType.NOTIN:
                    return 2;
                case FunctionType.SUBSTR:
                case FunctionType.IF:
                case FunctionType.BETWEEN:
                case FunctionType.NOTBETWEEN:
                    return 3;
                // RELATIVEDATE is the only five-argument type, and none of the checks from
                // IsNoParameter to IsThreeParameters accepts it.
                case FunctionType.RELATIVEDATE:
                    return 5;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Gets argument type for the functrion
        /// </summary>
        /// <param name="type">function type</param>
        /// <param name="argumentIndex"> argument index</param>
        /// <returns>argument type</returns>
        public static SimplifiedDataType ExpectedType(this FunctionType type, int argumentIndex)
        {
            // For most functions every argument shares one type, and argumentIndex is ignored.
            // Only LEFT, RIGHT, SUBSTR, DAYADD and IF read it, and each compares it with 1 only.
            // Unlisted types, such as ISNULL, IFNULL, NOTCONTAINS, NOTBETWEEN, NONE and
            // RELATIVEDATE, fall to String.
            switch (type)
            {
                case FunctionType.ADD:
                case FunctionType.SUBSTRACT:
                case FunctionType.MULTIPLY:
                case FunctionType.DIVISION:
                case FunctionType.MODULO:
                case FunctionType.AVG:
                case FunctionType.MAX:
                case FunctionType.MIN:
                case FunctionType.SUM:
                case FunctionType.STDEV:
                case FunctionType.STDEVP:
                case FunctionType.VAR:
                case FunctionType.VARP:
                case FunctionType.ABS:
                case FunctionType.ACOS:
                case FunctionType.ASIN:
                case FunctionType.ATAN:
                case FunctionType.COS:
                case FunctionType.DEGREES:
                case FunctionType.EXP:
                case FunctionType.LOG:
                case FunctionType.POWER:
                case FunctionType.RADIANS:
                case FunctionType.ROUND:
                case FunctionType.SIN:
                case FunctionType.SIGN:
                case FunctionType.SQRT:
                case FunctionType.TAN:
                    return SimplifiedDataType.Real;
                case FunctionType.AND:
                case FunctionType.OR:
                case FunctionType.NOT:
                    return SimplifiedDataType.Boolean;
                case FunctionType.COUNT:
                case FunctionType.COUNTD:
                case FunctionType.CONCAT:
                case FunctionType.CONTAINS:
                case FunctionType.ENDSWITH:
                case FunctionType.LEN:
                case FunctionType.LOWER:
                case FunctionType.LTRIM:
                case FunctionType.RTRIM:
                case FunctionType.STARTSWIDTH:
                case FunctionType.UPPER:
                case FunctionType.GREATEROREQUALS:
                case FunctionType.GREATERTHAN:
                case FunctionType.LESSOREQUALS:
                case FunctionType.LESSTHAN:
                case FunctionType.ISEQUAL:
                case FunctionType.NOTEQUALS:
                case FunctionType.LIKE:
                case FunctionType.IN:
                case FunctionType.NOTIN:
                case FunctionType.BETWEEN:
                    return SimplifiedDataType.String;
                case FunctionType.LEFT:
                case FunctionType.RIGHT:
                case FunctionType.SUBSTR:
                    // Index 1 is the text and every other index is numeric. For SUBSTR with
                    // indexes 1, 2 and 3 this gives String, Integer and Integer.
                    return argumentIndex == 1 ? SimplifiedDataType.String : SimplifiedDataType.Integer;
                case FunctionType.CHAR:
                    return SimplifiedDataType.Integer;
                case FunctionType.DAYADD:
                    // DAYADD reverses that pattern: index 1 gives Integer and any other index,
                    // such as 2, gives Date.
                    return argumentIndex == 1 ? SimplifiedDataType.Integer : SimplifiedDataType.Date;
                case FunctionType.DAY:
                case FunctionType.MONTH:
                case FunctionType.MONTHYEAR:
                case FunctionType.YEAR:
                case FunctionType.HOUR:
                case FunctionType.MINUTE:
                case FunctionType.SECOND:
                case FunctionType.QUARTER:
                case FunctionType.QUARTERYEAR:
                case FunctionType.DAYOFWEEK:
                case FunctionType.DAYOFYEAR:
                case FunctionType.WEEK:
                case FunctionType.DAYDIFF:
                case FunctionType.DATE:
                case FunctionType.DATETIME:
                case FunctionType.TIME:
                case FunctionType.WEEKOFYEAR:
                case FunctionType.WEEKYEAR:
                case FunctionType.DATEHOUR:
                case FunctionType.DAYMONTHYEAR:
                case FunctionType.MONTHDAYYEAR:
                    return SimplifiedDataType.Date;
                case FunctionType.IF:
                    // For IF, index 1 is the Boolean condition and the other two branches are
                    // expected as String.
                    return argumentIndex == 1 ? SimplifiedDataType.Boolean : SimplifiedDataType.String;
                default:
                    return SimplifiedDataType.String;
            }
        }

        /// <summary>
        /// Implicitly identifies the type for the functions.
        /// </summary>
        /// <param name="type">function type</param>
        /// <param name="argumentIndex">argument index</param>
        /// <returns>the implicit argument type, or null if there is none</returns>
        public static SimplifiedDataType? ImplicitArgumentType(this FunctionType type, int argumentIndex)
        {
            // Unlike ExpectedType, this returns null rather than String when no type is implied.
            // That covers the comparison functions, IN, NOTIN, BETWEEN, COUNT, COUNTD, the
            // non-condition branches of IF and every unlisted type. NONE is mapped here to Real,
            // whereas ExpectedType gives it String.
            switch (type)
            {
                case FunctionType.ADD:
                case FunctionType.SUBSTRACT:
                case FunctionType.MULTIPLY:
                case FunctionType.DIVISION:
                case FunctionType.MODULO:
                case FunctionType.AVG:
                case FunctionType.MAX:
                case FunctionType.MIN:
                case FunctionType.SUM:
                case FunctionType.STDEV:
                case FunctionType.STDEVP:
                case FunctionType.VAR:
                case FunctionType.VARP:
                case FunctionType.ABS:
                case FunctionType.ACOS:
                case FunctionType.ASIN:
                case FunctionType.ATAN:
                case FunctionType.COS:
                case FunctionType.DEGREES:
                case FunctionType.EXP:
                case FunctionType.LOG:
                case FunctionType.POWER:
                case FunctionType.RADIANS:
                case FunctionType.ROUND:
                case FunctionType.SIN:
                case FunctionType.SIGN:
                case FunctionType.SQRT:
                case FunctionType.TAN:
                case FunctionType.NONE:
                    return SimplifiedDataType.Real;
                case FunctionType.AND:
                case FunctionType.OR:
                case FunctionType.NOT:
                    return SimplifiedDataType.Boolean;
                case FunctionType.CONCAT:
                case FunctionType.CONTAINS:
                case FunctionType.ENDSWITH:
                case FunctionType.LEN:
                case FunctionType.LOWER:
                case FunctionType.LTRIM:
                case FunctionType.RTRIM:
                case FunctionType.STARTSWIDTH:
                case FunctionType.UPPER:
                case FunctionType.LIKE:
                    return SimplifiedDataType.String;
                case FunctionType.LEFT:
                case FunctionType.RIGHT:
                case FunctionType.SUBSTR:
                    return argumentIndex == 1 ? SimplifiedDataType.String : SimplifiedDataType.Integer;
                case FunctionType.CHAR:
                    return SimplifiedDataType.Integer;
                case FunctionType.DAYADD:
                    return argumentIndex == 1 ? SimplifiedDataType.Integer : SimplifiedDataType.Date;
                case FunctionType.DAY:
                case FunctionType.MONTH:
                case FunctionType.MONTHYEAR:
                case FunctionType.YEAR:
                case FunctionType.HOUR:
                case FunctionType.MINUTE:
                case FunctionType.SECOND:
                case FunctionType.QUARTER:
                case FunctionType.QUARTERYEAR:
                case FunctionType.DAYOFWEEK:
                case FunctionType.DAYOFYEAR:
                case FunctionType.WEEK:
                case FunctionType.DAYDIFF:
                case FunctionType.DATE:
                case FunctionType.DATETIME:
                case FunctionType.TIME:
                case FunctionType.WEEKYEAR:
                case FunctionType.DATEHOUR:
                case FunctionType.WEEKOFYEAR:
                case FunctionType.DAYMONTHYEAR:
                case FunctionType.MONTHDAYYEAR:
                    return SimplifiedDataType.Date;
                case FunctionType.IF:
                    // The cast to SimplifiedDataType? gives both branches of the conditional one
                    // nullable type; index 1 yields Boolean and any other index yields null.
                    return argumentIndex == 1 ? SimplifiedDataType.Boolean : (SimplifiedDataType?)null;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gets the function types accordingly with the output
        /// </summary>
        /// <param name="type">the data type to format</param>
        /// <returns>the function types</returns>
        public static IEnumerable<FunctionType> GetFormatFunctions(this SimplifiedDataType type)
        {
            // A new array is built on each call. Only Real and Date have format functions, and
            // every other type, Integer and String included, gets an empty sequence.
            switch (type)
            {
                case SimplifiedDataType.Real:
                    return
                        new[]
                        {
                            FunctionType.ABS, FunctionType.ROUND
                            , FunctionType.DEGREES, FunctionType.RADIANS
                        };
                case SimplifiedDataType.Date:
                    // The twenty date format functions come back in the order listed here; unlike
                    // GetFunctions, no re-sorting into enum order takes place.
                    return
                        new[]
                        {
                            FunctionType.YEAR, FunctionType.QUARTER, FunctionType.QUARTERYEAR, FunctionType.MONTH, FunctionType.MONTHYEAR, FunctionType.WEEK,
                            FunctionType.DAY, FunctionType.DAYOFWEEK, FunctionType.DAYOFYEAR, FunctionType.HOUR, FunctionType.MINUTE, FunctionType.SECOND,
                            FunctionType.DATE, FunctionType.DATETIME, FunctionType.TIME,
                            FunctionType.WEEKYEAR, FunctionType.DATEHOUR, FunctionType.WEEKOFYEAR, FunctionType.DAYMONTHYEAR, FunctionType.MONTHDAYYEAR
                        };
                default:
                    // Enumerable.Empty is an empty sequence rather than null, so the result can be
                    // enumerated without a null check.
                    return Enumerable.Empty<FunctionType>();
            }
        }

        /// <summary>
        /// Gets the predefined format functions to edit
        /// </summary>
        /// <param name="format">the format function type</param>
        /// <param name="dashboard">the dashboard</param>
        /// <param name="fieldInfo">the information of the existing field</param>
        /// <param name="conversion">the conversion applied to the field</param>
        /// <returns>the function information</returns>
        public static FunctionInfo BuildFormatFunction(this FunctionType format, DashboardContainer dashboard, FieldReferenceInfo fieldInfo, ConversionInfo conversion)
        {
            // Checked before anything is built, because the field's identifiers are copied into
            // the new function's first argument.
            if (fieldInfo == null)
            {
                throw new DashboardParameterNullException("fieldInfo");
            }

            // TwoArgsFunctionInfo derives from OneArgFunctionInfo, and ThreeArgsFunctionInfo
            // derives from TwoArgsFunctionInfo. A multi-argument result therefore passes both
            // casts below and gets both Arg1 and Arg2 set, while Arg3 is never set here.
            FunctionInfo function = FunctionInfo.Build(format);
            var oneArgFunction = function as OneArgFunctionInfo;
            if (oneArgFunction != null)
            {
                // A new FieldReferenceInfo copies only Id, FieldId, TableId and ConnectionId, and
                // takes the conversion argument in place of any conversion on fieldInfo. The
                // caller's fieldInfo object is not modified.
                oneArgFunction.Arg1 = new FieldReferenceInfo() { Id = fieldInfo.Id, FieldId = fieldInfo.FieldId, TableId = fieldInfo.TableId, ConnectionId = fieldInfo.ConnectionId, Conversion = conversion }.ToExpressionField();
            }
            var twoArgFunction = function as TwoArgsFunctionInfo;
            if (twoArgFunction != null)
            {
                // The second argument is the literal "0", so ROUND applied to a Real field becomes
                // ROUND(field, 0).
                twoArgFunction.Arg2 = new ValueInfo() { Value = "0" }.ToExpressionField();
            }
            return function;
        }

        /// <summary>
        /// Gets the function types accordingly with the return type
        /// </summary>
        /// <param name="returnType">return type of the sql</param>
        /// <returns>the function types</returns>
        public static IEnumerable<FunctionType> GetFunctions(this SimplifiedDataType returnType)
        {
            // Holds every FunctionType except RELATIVEDATE, in enum value order. The final filter
            // keeps this order and drops RELATIVEDATE from every result.
            var all = Enum.GetValues(typeof(FunctionType)).OfType<FunctionType>().Except(new[] { FunctionType.RELATIVEDATE }).ToArray();
            IEnumerable<FunctionType> functions;
            switch (returnType)
            {
                // The 18 Boolean functions are the base set: Integer reuses them through one
                // recursive call, and Real through two.
                case SimplifiedDataType.Boolean:
                    functions =
                        new[]
                        {
                            FunctionType.AND, FunctionType.CONTAINS, FunctionType.ENDSWITH, FunctionType.ISNOTNULL, FunctionType.ISNULL, FunctionType.NOT, FunctionType.OR,
                            FunctionType.STARTSWIDTH, FunctionType.GREATEROREQUALS, FunctionType.GREATERTHAN, FunctionType.LESSOREQUALS, FunctionType.LESSTHAN, FunctionType.ISEQUAL, FunctionType.NOTEQUALS, FunctionType.LIKE, FunctionType.IN, FunctionType.NOTIN, FunctionType.BETWEEN,
                        };
                    break;
                case SimplifiedDataType.Integer:
                    // Union removes duplicates, so Integer is the Boolean set plus 14
                    // integer-valued functions. The recursion ends because the Boolean case calls
                    // nothing.
                    functions =
                        GetFunctions(SimplifiedDataType.Boolean)
                            .Union(new[] {
                                FunctionType.COUNT, FunctionType.COUNTD, FunctionType.DAYDIFF,
                                FunctionType.LEN, FunctionType.ROUND, FunctionType.SIGN,FunctionType.DAY, FunctionType.YEAR,
                                FunctionType.HOUR, FunctionType.MINUTE, FunctionType.SECOND, FunctionType.WEEK, FunctionType.DAYOFYEAR, FunctionType.WEEKOFYEAR });
                    break;
                case SimplifiedDataType.Real:
                    // Real is the widest listed set: the Boolean set, plus the Integer set, plus
                    // the numeric functions. That includes CUSTOM, for which ParameterCount
                    // throws.
                    functions =
                        GetFunctions(SimplifiedDataType.Boolean).Union(GetFunctions(SimplifiedDataType.Integer)).Union(
                            new[] {
                                FunctionType.ABS, FunctionType.ACOS,
                                FunctionType.ADD, FunctionType.ASIN, FunctionType.ATAN, FunctionType.AVG, FunctionType.COS,
                                FunctionType.DEGREES, FunctionType.DIVISION, FunctionType.EXP, FunctionType.LOG, FunctionType.MAX, FunctionType.MIN,
                                FunctionType.MODULO, FunctionType.MULTIPLY, FunctionType.PI, FunctionType.POWER, FunctionType.RADIANS, FunctionType.SIN,
                                FunctionType.SQRT, FunctionType.STDEV,
                                FunctionType.STDEVP, FunctionType.SUBSTRACT, FunctionType.SUM,
                                FunctionType.TAN, FunctionType.VAR, FunctionType.VARP,
                                FunctionType.CUSTOM
                            });
                    break;
                case SimplifiedDataType.Date:
                    // Date lists only the five functions that produce a date. Date-part functions
                    // such as YEAR and DAY sit under Integer, and MONTH and QUARTER sit in no
                    // listed set at all.
                    functions =
                        new[]
                        {
                            FunctionType.NOW,
                            FunctionType.TODAY,
                            FunctionType.DAYADD,
                            FunctionType.DATE,
                            FunctionType.DATETIME,
                        };
                    break;
                default:
                    // Any other type, String included, gets the full list unfiltered, which is why
                    // GetReturnType can land on such a type for functions no earlier set holds.
                    return all;
            }

            // Filtering all, rather than returning functions directly, puts the result in enum
            // value order and materialises it. A Date request, for example, returns NOW, TODAY,
            // DAYADD, DATE and DATETIME in their declared order, not the listed one.
            return all.Where(f => functions.Any(fu => fu == f)).ToArray();
        }

        /// <summary>
        /// Gets the functions can be used to add to filter.
        /// </summary>
        /// <returns>the filter functions</returns>
        public static IEnumerable<FunctionType> GetFilterFunctions()
        {
            // The Boolean set minus AND, OR and NOT leaves 15 predicate functions in enum order;
            // the Where clause is deferred and runs over the array GetFunctions returns.
            return
                GetFunctions(SimplifiedDataType.Boolean)
                    .Where(f => f != FunctionType.AND && f != FunctionType.OR && f != FunctionType.NOT);
        }

        /// <summary>
        /// Gets the functions can be used to calculate the aggregation
        /// </summary>
        /// <returns>the aggregate functions</returns>
        public static IEnumerable<FunctionType> GetAggregateFunctions()
        {
            // Scans every enum member and keeps those IsAggregate accepts, CUSTOM included. The
            // query is deferred, so it is evaluated again on each enumeration.
            return from ft in Enum.GetValues(typeof(FunctionType)).OfType<FunctionType>()
                   where ft.IsAggregate()
                   select ft;
        }

        /// <summary>
        /// Gets the functions can be used to filter the fileds acompared with a value.
        /// </summary>
        /// <returns>the comparison functions</returns>
        public static IEnumerable<FunctionType> GetComparisonFunctions()
        {
            // Six comparison types are yielded lazily in this fixed order; IN, NOTIN, LIKE and
            // BETWEEN are not among them.
            yield return FunctionType.ISEQUAL;
            yield return FunctionType.GREATEROREQUALS;
            yield return FunctionType.GREATERTHAN;
            yield return FunctionType.LESSOREQUALS;
            yield return FunctionType.LESSTHAN;
            yield return FunctionType.NOTEQUALS;
        }

        /// <summary>
        /// Gets whether the function takes no parameter.
        /// </summary>
        /// <param name="type">the type of function</param>
        /// <returns>whether it takes no parameter or not.</returns>
        public static bool IsNoParameter(this FunctionType type)
        {
            // ParameterCount throws for types it does not list, so this check and the three below
            // raise NotImplementedException for such a type, CUSTOM for example, instead of
            // returning false.
            return type.ParameterCount() == 0;
        }

        /// <summary>
        /// Gets whether the function takes one parameter.
        /// </summary>
        /// <param name="type">the type of function</param>
        /// <returns>whether it takes one parameter or not.</returns>
        public static bool IsOneParameter(this FunctionType type)
        {
            return type.ParameterCount() == 1;
        }

        /// <summary>
        /// True for the two-argument types, such as ADD or IN. TwoArgsFunctionInfo.Validate uses it
        /// to reject a type stored in the wrong class.
        /// </summary>
        public static bool IsTwoParameters(this FunctionType type)
        {
            return type.ParameterCount() == 2;
        }

        /// <summary>
        /// True only for SUBSTR, IF, BETWEEN and NOTBETWEEN, the four types ParameterCount gives
        /// three arguments. ThreeArgsFunctionInfo.Validate relies on it.
        /// </summary>
        public static bool IsThreeParameters(this FunctionType type)
        {
            return type.ParameterCount() == 3;
        }

        /// <summary>
        /// Gets if the function is aggregation function.
        /// </summary>
        /// <param name="type">the type of function</param>
        /// <returns>whether it is an aggregation function or not</returns>
        public static bool IsAggregate(this FunctionType type)
        {
            // Eleven types count as aggregates, CUSTOM among them. This is the test
            // GetAggregateFunctions applies to every member.
            return type == FunctionType.AVG || type == FunctionType.COUNT ||
                type == FunctionType.MAX || type == FunctionType.MIN ||
                    type == FunctionType.SUM || type == FunctionType.STDEV ||
                    type == FunctionType.STDEVP || type == FunctionType.VAR ||
                    type == FunctionType.VARP || type == FunctionType.COUNTD || type == FunctionType.CUSTOM;
        }

        /// <summary>
        /// Gets if the type is supportable fisical year
        /// </summary>
        /// <param name="type">the type</param>
        /// <returns>yes or no</returns>
        public static bool IsFiscalYearSupportedType(this FunctionType type)
        {
            // Only MONTH, YEAR, QUARTER and WEEKOFYEAR return true. QUARTERYEAR, MONTHYEAR, WEEK
            // and the other date parts return false.
            return type == FunctionType.MONTH || type == FunctionType.YEAR || type == FunctionType.QUARTER || type == FunctionType.WEEKOFYEAR;
        }

        /// <summary>
        /// Gets if the function is data format function
        /// </summary>
        /// <param name="type">the type of function.</param>
        /// <returns>the result</returns>
        public static bool IsDateFormat(this FunctionType type)
        {
            // CHAR is tested on its own; the other three tests are ranges over declaration order.
            // Adding or moving a member between YEAR and TIME, NOW and DAYADD, or WEEKYEAR and
            // MONTHDAYYEAR changes the result. Because && binds tighter than ||, the last
            // unparenthesised range still groups as a single range test.
            return type == FunctionType.CHAR
                || (type >= FunctionType.YEAR && type <= FunctionType.TIME)
                || (type >= FunctionType.NOW && type <= FunctionType.DAYADD)
                || type >= FunctionType.WEEKYEAR && type <= FunctionType.MONTHDAYYEAR;
        }

        /// <summary>
        /// Gets if the parameter is date filter.
        /// </summary>
        /// <param name="type">the type of parameter.</param>
        /// <returns>yes or no</returns>
        public static bool IsDateFilter(this FunctionType type)
        {
            // True for the members declared from ISEQUAL through NOTEQUALS and from BETWEEN
            // through NOTBETWEEN. Like IsDateFormat, it depends on declaration order rather than
            // on an explicit list.
            return (type >= FunctionType.ISEQUAL && type <= FunctionType.NOTEQUALS) ||
                (type >= FunctionType.BETWEEN && type <= FunctionType.NOTBETWEEN);
        }
    }
}

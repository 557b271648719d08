/*
 * Translates the connector's abstract query vocabulary into SQL Server T-SQL text and ADO.NET
 * types. Type names read from the server are normalised by FromSql (upper-cased, size suffix
 * dropped) into SqlDataType, which then feeds ToDbType, Simplify, the Is...Type predicates,
 * GetDefaultValue and the keyword lookups. The central ToSql(FunctionType, SimplifiedDataType,
 * SqlDataType, params string[]) builds expression fragments by string formatting. It calls itself
 * again for composite date expressions and, unless a Boolean result is expected, wraps predicates
 * as 0/1 CASE values. Relative date filters pass from BuildRelativeDateFunction through the start
 * and end date builders, which nest DATEADD/DATEDIFF calls, into a BETWEEN fragment. Keywords come
 * from the Resources table, every format call uses the invariant culture, and the class keeps no
 * state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Syncfusion.Dashboard.Connection.SQLServer.Model.Properties;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.Exceptions;
using Enum = System.Enum;

namespace Syncfusion.Dashboard.Connection.SQLServer.Model
{
    /// <summary>
    /// Extension methods to convert the common connection types into SQL values.
    /// </summary>
    public static class SqlExtensions
    {
        /// <summary>
        /// Gets Sql Data Type Enum value from given string
        /// </summary>
        public static SqlDataType FromSql(this string sqlType)
        {
            // Null, empty or whitespace-only input skips every comparison and falls through to the
            // NVarChar default at the end.
            if (!string.IsNullOrWhiteSpace(sqlType))
            {
                // Normalises the declared type so that sizes and precisions are ignored, e.g.
                // "varchar(50)" and "VarChar (max)" both become "VARCHAR". The comparisons below
                // use exact string equality, so a resource only matches if its text is itself
                // upper case.
                string type = sqlType.ToUpperInvariant().Split("(".ToCharArray()).First().Trim();
                if (type == Resources.SqlBigInt)
                {
                    return SqlDataType.BigInt;
                }
                if (type == Resources.SqlBinary)
                {
                    return SqlDataType.Binary;
                }
                if (type == Resources.SqlChar)
                {
                    return SqlDataType.Char;
                }
                if (type == Resources.SqlDate)
                {
                    return SqlDataType.Date;
                }
                if (type == Resources.SqlDateTime2)
                {
                    return SqlDataType.DateTime2;
                }
                if (type == Resources.SqlDateTimeOffset)
                {
                    return SqlDataType.DateTimeOffset;
                }
                if (type == Resources.SqlDecimal)
                {
                    return SqlDataType.Decimal;
                }
                if (type == Resources.SqlGeography)
                {
                    return SqlDataType.Geography;
                }
                if (type == Resources.SqlGeometry)
                {
                    return SqlDataType.Geometry;
                }
                if (type == Resources.SqlHierarchyId)
                {
                    return SqlDataType.HierarchyId;
                }
                if (type == Resources.SqlImage)
                {
                    return SqlDataType.Image;
                }
                if (type == Resources.SqlInt)
                {
                    return SqlDataType.Int;
                }
                if (type == Resources.SqlMoney)
                {
                    return SqlDataType.Money;
                }
                if (type == Resources.SqlNChar)
                {
                    return SqlDataType.NChar;
                }
                if (type == Resources.SqlNText)
                {
                    return SqlDataType.NText;
                }
                if (type == Resources.SqlNumeric)
                {
                    return SqlDataType.Numeric;
                }
                if (type == Resources.SqlSmallDateTime)
                {
                    return SqlDataType.SmallDateTime;
                }
                if (type == Resources.SqlSmallInt)
                {
                    return SqlDataType.SmallInt;
                }
                if (type == Resources.SqlSmallMoney)
                {
                    return SqlDataType.SmallMoney;
                }
                if (type == Resources.SqlSql_Variant)
                {
                    return SqlDataType.SqlVariant;
                }
                if (type == Resources.SqlText)
                {
                    return SqlDataType.Text;
                }
                if (type == Resources.SqlTime)
                {
                    return SqlDataType.Time;
                }
                if (type == Resources.SqlTimeStamp)
                {
                    return SqlDataType.TimeStamp;
                }
                if (type == Resources.SqlTinyInt)
                {
                    return SqlDataType.TinyInt;
                }
                if (type == Resources.SqlUniqueIdentifier)
                {
                    return SqlDataType.UniqueIdentifier;
                }
                if (type == Resources.SqlVarBinary)
                {
                    return SqlDataType.VarBinary;
                }
                if (type == Resources.SqlVarChar)
                {
                    return SqlDataType.VarChar;
                }
                if (type == Resources.SqlXml)
                {
                    return SqlDataType.Xml;
                }
                if (type == Resources.SqlBit)
                {
                    return SqlDataType.Bit;
                }
                if (type == Resources.SqlReal)
                {
                    return SqlDataType.Real;
                }
                if (type == Resources.SqlFloat)
                {
                    return SqlDataType.Float;
                }
                if (type == Resources.SqlDatetime)
                {
                    return SqlDataType.DateTime;
                }
            }
            // NVarChar has no explicit test above; it is reached by the text "NVARCHAR", by blank
            // input and by any name not listed, so unknown server types are treated as Unicode
            // text.
            return SqlDataType.NVarChar;
        }

        /// <summary>
        /// Gets Sql Data Type value from Simple data type.
        /// Returns NVarChar for Invalid types.
        /// </summary>
        public static SqlDbType ToDbType(this SimplifiedDataType type)
        {
            // Collapses the simplified categories onto one representative SqlDbType each, e.g.
            // every Date becomes DateTime and every Byte becomes Image. String, Time and any other
            // value fall to NVarChar.
            switch (type)
            {
                case SimplifiedDataType.Boolean:
                    return SqlDbType.Bit;
                case SimplifiedDataType.Date:
                    return SqlDbType.DateTime;
                case SimplifiedDataType.Integer:
                    return SqlDbType.Int;
                case SimplifiedDataType.Real:
                    return SqlDbType.Real;
                case SimplifiedDataType.Byte:
                    return SqlDbType.Image;
                default:
                    return SqlDbType.NVarChar;
            }
        }

        /// <summary>
        /// Gets Sql Data Type value from string  
        /// Returns NVarChar for Invalid types. 
        /// </summary>
        public static SqlDbType ToDbType(this string connectionTypeString)
        {
            // Parses the text first with FromSql, so "decimal(18,2)" resolves to
            // SqlDbType.Decimal. Any text FromSql does not recognise has already become NVarChar
            // before this switch runs.
            switch (FromSql(connectionTypeString))
            {
                case SqlDataType.BigInt:
                    return SqlDbType.BigInt;
                case SqlDataType.Binary:
                    return SqlDbType.Binary;
                case SqlDataType.Bit:
                    return SqlDbType.Bit;
                case SqlDataType.Char:
                    return SqlDbType.Char;
                case SqlDataType.Date:
                    return SqlDbType.Date;
                case SqlDataType.DateTime:
                    return SqlDbType.DateTime;
                case SqlDataType.DateTime2:
                    return SqlDbType.DateTime2;
                case SqlDataType.DateTimeOffset:
                    return SqlDbType.DateTimeOffset;
                case SqlDataType.SmallDateTime:
                    return SqlDbType.SmallDateTime;
                case SqlDataType.SmallInt:
                    return SqlDbType.SmallInt;
                case SqlDataType.SmallMoney:
                    return SqlDbType.SmallMoney;
                case SqlDataType.Decimal:
                    return SqlDbType.Decimal;
                case SqlDataType.Float:
                    return SqlDbType.Float;
                case SqlDataType.Image:
                    return SqlDbType.Image;
                case SqlDataType.Int:
                    return SqlDbType.Int;
                case SqlDataType.Money:
                    return SqlDbType.Money;
                case SqlDataType.NChar:
                    return SqlDbType.NChar;
                case SqlDataType.NText:
                    // NText is sent as NVarChar rather than SqlDbType.NText.
                    return SqlDbType.NVarChar;
                case SqlDataType.Real:
                    return SqlDbType.Real;
                case SqlDataType.Text:
                    return SqlDbType.Text;
                case SqlDataType.Time:
                    return SqlDbType.Time;
                case SqlDataType.TimeStamp:
                    return SqlDbType.Timestamp;
                case SqlDataType.TinyInt:
                    return SqlDbType.TinyInt;
                case SqlDataType.UniqueIdentifier:
                    return SqlDbType.UniqueIdentifier;
                case SqlDataType.VarBinary:
                    return SqlDbType.VarBinary;
                case SqlDataType.VarChar:
                    return SqlDbType.VarChar;
                case SqlDataType.Xml:
                    return SqlDbType.Xml;
                // Numeric, Geography, Geometry, HierarchyId, SqlVariant and NVarChar itself have
                // no case above and end up here as NVarChar.
                default:
                    return SqlDbType.NVarChar;
            }
        }

        /// <summary>
        /// Converts the specified <see cref="RelativeDateRange" /> to its SQL equivalent.
        /// </summary>
        public static string ToSql(this RelativeDateRange range)
        {
            // Maps a relative range to the datepart keyword used in the DATEADD/DATEDIFF calls
            // built further down. Any value not listed is treated as a day.
            switch (range)
            {
                case RelativeDateRange.Year:
                    return Resources.SqlYear;
                case RelativeDateRange.Month:
                    return Resources.SqlMonth;
                case RelativeDateRange.Quarter:
                    return Resources.SqlQuarter;
                case RelativeDateRange.Day:
                    return Resources.SqlDay;
                case RelativeDateRange.Hour:
                    return Resources.SqlHour;
                case RelativeDateRange.Week:
                    return Resources.SqlWeek;
                default:
                    return Resources.SqlDay;
            }
        }

        /// <summary>
        /// Returns default value for given type.
        /// </summary>
        /// <param name="type">Sql DataType.</param>
        /// <returns></returns>
        public static object GetDefaultValue(this SqlDataType type)
        {
            // The default is chosen per storage family. Numeric types give a boxed Int32 zero,
            // text types give an empty string and listed date types give the current local time.
            // Any type not listed, such as DateTimeOffset, SmallDateTime, Image or Xml, yields
            // DBNull.Value.
            switch (type)
            {
                case SqlDataType.BigInt:
                case SqlDataType.Binary:
                case SqlDataType.Bit:
                case SqlDataType.Decimal:
                case SqlDataType.Float:
                case SqlDataType.HierarchyId:
                case SqlDataType.Int:
                case SqlDataType.Money:
                case SqlDataType.Numeric:
                case SqlDataType.Real:
                case SqlDataType.SmallInt:
                case SqlDataType.SmallMoney:
                case SqlDataType.TinyInt:
                    // This is the Int32 value 0 for all these types, including Decimal, Money and
                    // Bit; callers needing the exact CLR type must convert it.
                    return 0;
                case SqlDataType.Char:
                case SqlDataType.NChar:
                case SqlDataType.NText:
                case SqlDataType.NVarChar:
                case SqlDataType.Text:
                case SqlDataType.VarChar:
                    return string.Empty;
                case SqlDataType.Date:
                case SqlDataType.DateTime:
                case SqlDataType.DateTime2:
                case SqlDataType.TimeStamp:
                    // The value is evaluated on each call, so two calls return different
                    // timestamps.
                    return DateTime.Now;
                case SqlDataType.Time:
                    return TimeSpan.Zero;
                case SqlDataType.UniqueIdentifier:
                    // A fresh GUID is generated on every call, so the default is never a
                    // repeatable constant.
                    return Guid.NewGuid();
                default:
                    return DBNull.Value;
            }
        }

        /// <summary>
        /// Determines whether given type is SQL type.
        /// </summary>
        /// <param name="connectionType">Type to check for.</param>
        /// <returns>True if connectionType is a SQL type, False otherwise</returns>
        public static bool IsSqlType(this string connectionType)
        {
            // Null or whitespace input is never a SQL type; this check prevents ToUpperInvariant
            // from being called on null below.
            if (string.IsNullOrWhiteSpace(connectionType))
            {
                return false;
            }
            // Uses the same normalisation as FromSql, so "nvarchar(100)" is compared as
            // "NVARCHAR".
            string type = connectionType.ToUpperInvariant().Split("(".ToCharArray()).First().Trim();
            // Walks every SqlDataType member and compares its ToSql keyword, upper-cased here,
            // against the normalised input. Unlike FromSql, the resource text may be in any case.
            // Because ToSql throws NotSupportedException for a member it has no case for, every
            // enum member must be mapped there.
            foreach (SqlDataType sqlType in Enum.GetValues(typeof(SqlDataType)).OfType<SqlDataType>())
            {
                if (sqlType.ToSql().ToUpperInvariant() == type)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Converts the specified <see cref="QueryOrder" /> to its SQL equivalent.
        /// </summary>
        public static string ToSql(this QueryOrder o)
        {
            // Any order other than Asc or Desc produces an empty string, so an ORDER BY item can
            // be emitted without a direction keyword.
            switch (o)
            {
                case QueryOrder.Asc:
                    return Resources.SqlAsc;
                case QueryOrder.Desc:
                    return Resources.SqlDesc;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Converts the specified <see cref="AndOrOperator" /> to its SQL equivalent.
        /// </summary>
        public static string ToSql(this AndOrOperator op)
        {
            // Unknown operators fall back to the And keyword, so a composed filter never ends up
            // without a connector.
            switch (op)
            {
                case AndOrOperator.And:
                    return Resources.SqlAnd;
                case AndOrOperator.Or:
                    return Resources.SqlOr;
                case AndOrOperator.OrNot:
                    return Resources.SqlOrNot;
                case AndOrOperator.AndNot:
                    return Resources.SqlAndNot;
                default:
                    return Resources.SqlAnd;
            }
        }

        /// <summary>
        /// Converts the specified <see cref="SqlDataType" /> to its SQL equivalent.
        /// </summary>
        public static string ToSql(this SqlDataType t)
        {
            // This is the reverse of FromSql and is used by IsSqlType to enumerate keywords.
            // Unlike the other lookups it throws rather than defaulting.
            switch (t)
            {
                case SqlDataType.Bit:
                    return Resources.SqlBit;
                case SqlDataType.BigInt:
                    return Resources.SqlBigInt;
                case SqlDataType.Binary:
                    return Resources.SqlBinary;
                case SqlDataType.Char:
                    return Resources.SqlChar;
                case SqlDataType.Date:
                    return Resources.SqlDate;
                case SqlDataType.DateTime:
                    return Resources.SqlDatetime;
                case SqlDataType.DateTime2:
                    return Resources.SqlDateTime2;
                case SqlDataType.DateTimeOffset:
                    return Resources.SqlDateTimeOffset;
                case SqlDataType.Decimal:
                    return Resources.SqlDecimal;
                case SqlDataType.Real:
                    return Resources.SqlReal;
                case SqlDataType.Float:
                    return Resources.SqlFloat;
                case SqlDataType.Geography:
                    return Resources.SqlGeography;
                case SqlDataType.Geometry:
                    return Resources.SqlGeometry;
                case SqlDataType.HierarchyId:
                    return Resources.SqlHierarchyId;
                case SqlDataType.Image:
                    return Resources.SqlImage;
                case SqlDataType.Int:
                    return Resources.SqlInt;
                case SqlDataType.Money:
                    return Resources.SqlMoney;
                case SqlDataType.NChar:
                    return Resources.SqlNChar;
                case SqlDataType.NText:
                    return Resources.SqlNText;
                case SqlDataType.Numeric:
                    return Resources.SqlNumeric;
                case SqlDataType.SmallDateTime:
                    return Resources.SqlSmallDateTime;
                case SqlDataType.SmallInt:
                    return Resources.SqlSmallInt;
                case SqlDataType.SmallMoney:
                    return Resources.SqlSmallMoney;
                case SqlDataType.NVarChar:
                    return Resources.SqlNVarchar;
                case SqlDataType.SqlVariant:
                    return Resources.SqlSql_Variant;
                case SqlDataType.Text:
                    return Resources.SqlText;
                case SqlDataType.Time:
                    return Resources.SqlTime;
                case SqlDataType.TimeStamp:
                    return Resources.SqlTimeStamp;
                case SqlDataType.TinyInt:
                    return Resources.SqlTinyInt;
                case SqlDataType.UniqueIdentifier:
                    return Resources.SqlUniqueIdentifier;
                case SqlDataType.VarBinary:
                    return Resources.SqlVarBinary;
                case SqlDataType.VarChar:
                    return Resources.SqlVarChar;
                case SqlDataType.Xml:
                    return Resources.SqlXml;
                default:
                    // Reached only for a SqlDataType value that has no case above; IsSqlType
                    // relies on this never happening for a defined member.
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Converts the specified <see cref="FunctionType" /> to its SQL equivalent.
        /// </summary>
        public static string ToSql(this FunctionType f)
        {
            // Returns only the bare keyword or operator for a function; arguments are attached by
            // the overload below.
            switch (f)
            {
                case FunctionType.AVG:
                    return Resources.SqlAvg;
                case FunctionType.COUNT:
                // COUNTD shares the COUNT keyword; the DISTINCT modifier is added by the caller in
                // the full ToSql overload.
                case FunctionType.COUNTD:
                    return Resources.SqlCount;
                case FunctionType.MAX:
                    return Resources.SqlMax;
                case FunctionType.MIN:
                    return Resources.SqlMin;
                case FunctionType.STDEV:
                    return Resources.SqlStdev;
                case FunctionType.STDEVP:
                    return Resources.SqlStdevP;
                case FunctionType.SUM:
                    return Resources.SqlSum;
                case FunctionType.VAR:
                    return Resources.SqlVar;
                case FunctionType.VARP:
                    return Resources.SqlVarP;
                case FunctionType.ISEQUAL:
                    return Resources.SqlEquals;
                case FunctionType.NOTEQUALS:
                    return Resources.SqlDifferent;
                case FunctionType.GREATEROREQUALS:
                    return Resources.SqlGreaterOrEquals;
                case FunctionType.GREATERTHAN:
                    return Resources.SqlGreaterThan;
                case FunctionType.LESSOREQUALS:
                    return Resources.SqlLessOrEquals;
                case FunctionType.LESSTHAN:
                    return Resources.SqlLessThan;
                case FunctionType.DATE:
                    return Resources.SqlDate;
                case FunctionType.DATETIME:
                    return Resources.SqlDatetime;
                case FunctionType.TIME:
                    return Resources.SqlTime;
                // Function types with no single keyword, such as the arithmetic or date-part
                // functions, return null here.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Converts the specified <see cref="FunctionType" /> to its expected SQL equivalent, based on the normalized column data type.
        /// </summary>
        /// <returns>
        /// T-SQL function matching the specified validation with parameter replacements.
        /// </returns>
        /// <param name="type">Function request being made</param>
        /// <param name="args">List of arguments corresponding to each mapped token for the function type</param>
        /// <param name="expectedType">Simple datatype of intended column.</param>
        /// <param name="sqlDataType">The Sql Type of Column.</param>
        public static string ToSql(this FunctionType type, SimplifiedDataType expectedType, SqlDataType sqlDataType, params string[] args)
        {
            // A params array is null only if the caller passes null explicitly; calling with no
            // arguments gives an empty array, which the TODAY and NOW cases rely on.
            if (args == null)
            {
                throw new DashboardParameterNullException("args");
            }

            // Distinct counts are built as COUNT applied to "DISTINCT <column>", using only the
            // first argument.
            if (type == FunctionType.COUNTD)
            {
                return string.Format(CultureInfo.InvariantCulture, Resources.SqlFunctionFormat, new object[]
		{
			type.ToSql(),
			string.Format(CultureInfo.InvariantCulture, "{0} {1}", new object[]
			{
				Resources.SqlDistinct,
				args.First()
			})
		});
            }

            // SUM and AVG (when IsAggregate confirms them) and NONE are cast by column storage
            // type before the function keyword is applied. Integer columns are widened to
            // DECIMAL(38,0), so a SUM over an int column cannot overflow the int result type.
            // Money columns become DECIMAL(38,4), which keeps their four fractional digits.
            if (((type == FunctionType.SUM || type == FunctionType.AVG) && type.IsAggregate()) || type == FunctionType.NONE)
            {
                // IsInteger accepts only TinyInt, SmallInt, Int and BigInt; Bit and Decimal are
                // not cast here.
                if (IsInteger(sqlDataType))
                {
                    return string.Format(CultureInfo.InvariantCulture, "{0} (CAST ({1} AS DECIMAL (38,0)))", new object[]
			{
				type.ToSql(),
				args.First()
			});
                }

                // Money and SmallMoney get scale 4, e.g. SUM over a money column becomes SUM (CAST
                // (col AS DECIMAL (38,4))).
                if (IsMoney(sqlDataType))
                {
                    return string.Format(CultureInfo.InvariantCulture, "{0} (CAST ({1} AS DECIMAL (38,4)))", new object[]
			{
				type.ToSql(),
				args.First()
			});
                }

                return string.Format(CultureInfo.InvariantCulture, Resources.SqlFunctionFormat, new object[]
		{
			type.ToSql(),
			args.First()
		});
            }

            // The remaining aggregates (MIN, MAX, STDEV and the like) wrap only the first argument
            // with their keyword; any extra arguments are ignored.
            if (type.IsAggregate())
            {
                return string.Format(CultureInfo.InvariantCulture, Resources.SqlFunctionFormat, new object[]
		{
			type.ToSql(),
			args.First()
		});
            }
            // From here on the fragment depends only on the function type. Each case indexes args
            // directly, so the caller must supply the count it reads, e.g. two for the arithmetic
            // operators and three for IF and BETWEEN; fewer raises IndexOutOfRangeException.
            switch (type)
            {
                // arithmetical operators
                case FunctionType.ADD:
                    // Each binary operator is fully parenthesised, so nesting such as ADD inside
                    // MULTIPLY keeps its intended precedence. For example, args "a" and "b" give
                    // "( a + b )".
                    return string.Format(CultureInfo.InvariantCulture, "( {0} + {1} )", new object[]
		{
			args[0],
			args[1]
		});
                case FunctionType.SUBSTRACT:
                    return string.Format(CultureInfo.InvariantCulture, "( {0} - {1} )", new object[]
		{
			args[0],
			args[1]
		});
                case FunctionType.MULTIPLY:
                    return string.Format(CultureInfo.InvariantCulture, "( {0} * {1} )", new object[]
		{
			args[0],
			args[1]
		});
                case FunctionType.DIVISION:
                    return string.Format(CultureInfo.InvariantCulture, "( {0} / {1} )", new object[]
		{
			args[0],
			args[1]
		});
                case FunctionType.MODULO:
                    return string.Format(CultureInfo.InvariantCulture, "( {0} % {1} )", new object[]
		{
			args[0],
			args[1]
		});

                // boolean operators
                case FunctionType.AND:
                    // Boolean connectives reuse the same keyword resources as AndOrOperator.ToSql,
                    // with surrounding parentheses for safe nesting.
                    return string.Format(CultureInfo.InvariantCulture, "( {0} {1} {2} )", new object[]
		{
			args[0],
			Resources.SqlAnd,
			args[1]
		});
                case FunctionType.OR:
                    return string.Format(CultureInfo.InvariantCulture, "( {0} {1} {2} )", new object[]
		{
			args[0],
			Resources.SqlOr,
			args[1]
		});
                // NOT is formatted as a function call around the single operand rather than as an
                // infix operator.
                case FunctionType.NOT:
                    return string.Format(CultureInfo.InvariantCulture, Resources.SqlFunctionFormat, new object[]
		{
			Resources.SqlNot,
			args[0]
		});
                // functions with a single, simple parameter
                case FunctionType.NEGATION:
                case FunctionType.UPPER:
                case FunctionType.LOWER:
                case FunctionType.SQUARE:
                case FunctionType.SIN:
                case FunctionType.COS:
                case FunctionType.TAN:
                case FunctionType.ASIN:
                case FunctionType.ACOS:
                case FunctionType.ATAN:
                case FunctionType.LOG:
                case FunctionType.BOOLTOINT:
                case FunctionType.BOOLTODOUBLE:
                case FunctionType.BOOLTOSTRING:
                case FunctionType.TOINT:
                case FunctionType.TODOUBLE:
                case FunctionType.TOSTRING:
                case FunctionType.COUNTWITHOUTNULLS:
                case FunctionType.COUNTNULLS:
                case FunctionType.PERCENTILE:
                case FunctionType.YEAR:
                case FunctionType.MONTH:
                    // The function name emitted here is the enum member's own name produced by
                    // ToString, e.g. UPPER(x) or YEAR(x), not a resource keyword. Only the first
                    // argument is used.
                    return string.Format(CultureInfo.InvariantCulture, Resources.SqlFunctionFormat, new object[]
		{
			type,
			args[0]
		});
                // These functions take every argument, joined with ", ", e.g. ROUND with args "x"
                // and "2" gives the name ROUND applied to "x, 2".
                case FunctionType.ATAN2:
                case FunctionType.ROUND:
                case FunctionType.POWER:
                case FunctionType.SQRT:
                case FunctionType.GEODISTANCE:
                    return string.Format(CultureInfo.InvariantCulture, Resources.SqlFunctionFormat, new object[]
		{
			type,
			string.Join(", ", args)
		});
                // functions that are sql fragments
                case FunctionType.CONTAINS:
                    // The second argument is expected to arrive already wrapped in one character
                    // on each side, normally quotes. Its first and last characters are removed,
                    // inner single quotes are doubled and the text is placed inside % wildcards:
                    // "'ab'" becomes '%ab%'. The argument must therefore have at least two
                    // characters.
                    return GetBooleanFunction(
                        string.Format(CultureInfo.InvariantCulture, Resources.SqlLikeFormat, new object[]
			{
				args[0],
				string.Format(CultureInfo.InvariantCulture, "'%{0}%'", new object[]
				{
					DoQuotes(args[1]?.Remove(args[1].Length - 1, 1).Remove(0, 1))
				})
			}), expectedType);
                case FunctionType.ENDSWITH:
                    return
                        GetBooleanFunction(
                            string.Format(CultureInfo.InvariantCulture, Resources.SqlLikeFormat, new object[]
			{
				args[0],
				string.Format(CultureInfo.InvariantCulture, "'%{0}'", new object[]
				{
					DoQuotes(args[1]?.Remove(args[1].Length - 1, 1).Remove(0, 1))
				})
			}), expectedType);
                case FunctionType.STARTSWITH:
                    return
                        GetBooleanFunction(
                            string.Format(CultureInfo.InvariantCulture, Resources.SqlLikeFormat, new object[]
			{
				args[0],
				string.Format(CultureInfo.InvariantCulture, "'{0}%'", new object[]
				{
					DoQuotes(args[1]?.Remove(args[1].Length - 1, 1).Remove(0, 1))
				})
			}), expectedType);
                // functions with multiple simple parameters
                case FunctionType.SUBSTR:
                    // SUBSTR maps to the SqlSubstring keyword with all arguments passed through in
                    // order (expression, start, length).
                    return string.Format(CultureInfo.InvariantCulture, Resources.SqlFunctionFormat, new object[]
		{
			Resources.SqlSubstring,
			string.Join(", ", args)
		});
                // Day difference is DATEDIFF with the day datepart, from args[0] to args[1];
                // DAYADD below uses the same layout with DATEADD, where args[0] is the number of
                // days and args[1] the date.
                case FunctionType.DAYDIFF:
                    return string.Format(CultureInfo.InvariantCulture, Resources.SqlFunctionFormat, new object[]
		{
			Resources.SqlDateDiff,
			string.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}", new object[]
			{
				Resources.SqlDay,
				args[0],
				args[1]
			})
		});
                case FunctionType.DAYADD:
                    return string.Format(CultureInfo.InvariantCulture, Resources.SqlFunctionFormat, new object[]
		{
			Resources.SqlDateAdd,
			string.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}", new object[]
			{
				Resources.SqlDay,
				args[0],
				args[1]
			})
		});
                // These parts share one DATEPART template; GetInterval picks the datepart keyword
                // for each.
                case FunctionType.HOUR:
                case FunctionType.MINUTE:
                case FunctionType.SECOND:
                case FunctionType.QUARTER:
                case FunctionType.DAYOFYEAR:
                case FunctionType.WEEK:
                    return GetDatePartFunction(type, args[0]);
                case FunctionType.DAYOFWEEK:
                    return GetDayOfWeekFunction(args[0]);
                case FunctionType.QUARTERYEAR:
                    // Quarter-year and month-year are composed by calling this method again with
                    // ADD, MULTIPLY and YEAR. The column's sqlDataType is passed through so the
                    // inner calls behave the same way.
                    return GetQuarterYearFunction(sqlDataType, args[0]);
                case FunctionType.MONTHYEAR:
                    return GetMonthYearFunction(sqlDataType, args[0]);
                case FunctionType.DATE:
                case FunctionType.DATETIME:
                case FunctionType.TIME:
                case FunctionType.ASDATETIME:
                case FunctionType.ASTIMESPAN:
                    // DATE, ASDATETIME and ASTIMESPAN use the single-argument date cast format,
                    // while DATETIME and TIME cast to their own keyword; see GetCastDateFunction.
                    return GetCastDateFunction(type, args[0]);
                case FunctionType.WEEKYEAR:
                    // The datePartFunction parameter is not read by these helpers; only the field
                    // expression matters.
                    return GetWeekYearFunction(type, args[0]);
                case FunctionType.DATEHOUR:
                    return GetDateHourFormatString(type, args[0]);
                case FunctionType.WEEKOFYEAR:
                    return GetWeekOfYearString(type, args[0]);
                case FunctionType.NOW:
                    return Resources.SqlNow;
                case FunctionType.TODAY:
                    // TODAY casts the current-time expression to the date keyword, which drops the
                    // time of day. It needs no arguments, so BuildRelativeDateFunction can call it
                    // with none.
                    return string.Format(CultureInfo.InvariantCulture, Resources.SqlCastFormat, new object[]
		{
			Resources.SqlNow,
			Resources.SqlDate
		});
                case FunctionType.IF:
                    // IF maps directly onto the CASE WHEN ... ELSE format: condition, value when
                    // true, value when false.
                    return string.Format(CultureInfo.InvariantCulture, Resources.SqlCaseWhenElseFormat, new object[]
		{
			args[0],
			args[1],
			args[2]
		});
                // Null tests go through GetBooleanFunction like the other predicates, so they
                // produce 1/0 unless a Boolean is expected.
                case FunctionType.ISNOTNULL:
                    return GetBooleanFunction(string.Format(CultureInfo.InvariantCulture, "{0} {1}", new object[]
		{
			args[0],
			Resources.SqlIsNotNull
		}), expectedType);
                case FunctionType.ISNULL:
                    return GetBooleanFunction(string.Format(CultureInfo.InvariantCulture, "{0} {1}", new object[]
		{
			args[0],
			Resources.SqlIsNull
		}), expectedType);
                case FunctionType.IFNULL:
                    // IFNULL uses the SQL ISNULL function keyword with all arguments, i.e. the
                    // expression and its replacement.
                    return string.Format(CultureInfo.InvariantCulture, Resources.SqlFunctionFormat, new object[]
		{
			Resources.SqlIsNullFunction,
			string.Join(", ", args)
		});
                // boolean fragments
                case FunctionType.GREATEROREQUALS:
                case FunctionType.GREATERTHAN:
                case FunctionType.LESSOREQUALS:
                case FunctionType.LESSTHAN:
                case FunctionType.ISEQUAL:
                case FunctionType.NOTEQUALS:
                case FunctionType.LIKE:
                    // The comparison operator text comes from GetBooleanFunctionOperatorString,
                    // which for these six types delegates to the single-argument ToSql. For
                    // example, GREATERTHAN with "x" and "5" gives x, the greater-than operator and
                    // 5 in the comparison format.
                    return
                        GetBooleanFunction(
                            string.Format(CultureInfo.InvariantCulture, Resources.SqlComparisonFormat, new object[]
			{
				args[0],
				type.GetBooleanFunctionOperatorString(),
				args[1]
			}), expectedType);

                // args[1] is one comma-separated string. Each item is trimmed, stripped of
                // surrounding single quotes, has inner quotes doubled and is re-quoted, so "a,
                // 'b'" becomes 'a', 'b'. A comma inside a single value also splits it.
                case FunctionType.IN:
                    return
                        GetBooleanFunction(
                            string.Format(CultureInfo.InvariantCulture, "{0} {1}", new object[]
			{
				args[0],
				string.Format(CultureInfo.InvariantCulture, Resources.SqlInFormat, new object[]
				{
					string.Join(", ",
						args[1].Split(",".ToCharArray()).Select(v => "'" + DoQuotes(v.Trim().Trim('\'')) + "'"))
				})
			}), expectedType);

                // Same list handling as IN, with the NOT keyword placed before the IN list.
                case FunctionType.NOTIN:
                    return
                        GetBooleanFunction(
                            string.Format(CultureInfo.InvariantCulture, "{0} {1}", new object[]
			{
				args[0],
				string.Format(CultureInfo.InvariantCulture, "{0} {1}", new object[]
				{
					Resources.SqlNot,
					string.Format(CultureInfo.InvariantCulture, Resources.SqlInFormat, new object[]
					{
						string.Join(", ",
							args[1].Split(",".ToCharArray()).Select(v => "'" + DoQuotes(v.Trim().Trim('\'')) + "'"))
					})
				})
			}), expectedType);

                // This builds "NOT LIKE '%text%'" inline instead of using the like format, with
                // the same strip-and-escape rule for args[1] as CONTAINS.
                case FunctionType.NOTCONTAINS:
                    return
                        GetBooleanFunction(
                            string.Format(CultureInfo.InvariantCulture, "{0} {1}", new object[]
			{
				args[0],
				string.Format(CultureInfo.InvariantCulture, "{0} {1}", new object[]
				{
					Resources.SqlNot,
					string.Format(CultureInfo.InvariantCulture, "{0} {1}", new object[]
					{
						Resources.SqlLike,
						string.Format(CultureInfo.InvariantCulture, "'%{0}%'", new object[]
						{
							DoQuotes(args[1]?.Remove(args[1].Length - 1, 1).Remove(0, 1))
						})
					})
				})
			}), expectedType);
                // args[1] and args[2] are inserted as given, without quoting, so callers must pass
                // ready SQL expressions; the relative-date builder passes DATEADD expressions
                // here.
                case FunctionType.BETWEEN:
                    return
                        GetBooleanFunction(
                            string.Format(CultureInfo.InvariantCulture, "{0} {1}", new object[]
			{
				args[0],
				string.Format(CultureInfo.InvariantCulture, Resources.SqlBetweenFormat, new object[]
				{
					args[1],
					args[2]
				})
			}), expectedType);
                case FunctionType.NOTBETWEEN:
                    return
                        GetBooleanFunction(
                            string.Format(CultureInfo.InvariantCulture, "{0} {1}", new object[]
			{
				args[0],
				string.Format(CultureInfo.InvariantCulture, Resources.SqlNotBetweenFormat, new object[]
				{
					args[1],
					args[2]
				})
			}), expectedType);
                case FunctionType.RELATIVEDATE:
                    // The relative date case needs exactly five arguments and expands them into a
                    // BETWEEN fragment.
                    return BuildRelativeDateFunction(expectedType, args);
                default:
                    // Any function type not handled above, including aggregates that IsAggregate
                    // did not claim, throws here.
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Returns SQL Boolean Format of <paramref name="comparisonFunctionType"/>
        /// </summary>
        /// <param name="comparisonFunctionType">FunctionType of needed comparison.</param>
        public static string GetBooleanFunctionOperatorString(this FunctionType comparisonFunctionType)
        {
            // The six comparisons use the operator symbols from ToSql, while the remaining types
            // return their own resource text. Any other function type throws.
            switch (comparisonFunctionType)
            {
                case FunctionType.GREATEROREQUALS:
                case FunctionType.GREATERTHAN:
                case FunctionType.LESSOREQUALS:
                case FunctionType.LESSTHAN:
                case FunctionType.ISEQUAL:
                case FunctionType.NOTEQUALS:
                    return comparisonFunctionType.ToSql();
                case FunctionType.LIKE:
                    return Resources.SqlLike;
                case FunctionType.IN:
                    return Resources.In;
                case FunctionType.BETWEEN:
                    return Resources.Between;
                case FunctionType.CONTAINS:
                    return Resources.Contains;
                case FunctionType.STARTSWITH:
                    return Resources.StartsWith;
                case FunctionType.ENDSWITH:
                    return Resources.EndsWith;
                case FunctionType.ISNOTNULL:
                    return Resources.SqlIsNotNull;
                case FunctionType.ISNULL:
                    return Resources.SqlIsNull;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Converts the specified <see cref="JoinType" /> to its SQL equivalent.
        /// </summary>
        public static string ToSql(this JoinType t)
        {
            // The switch either assigns a keyword or throws, so an unsupported join type never
            // reaches the formatting below.
            string type = string.Empty;
            switch (t)
            {
                case JoinType.InnerJoin:
                    type = Resources.SqlInner;
                    break;
                case JoinType.LeftOuterJoin:
                    type = Resources.SqlLeft;
                    break;
                case JoinType.RightOuterJoin:
                    type = Resources.SqlRight;
                    break;
                case JoinType.FullOuterJoin:
                    type = Resources.SqlFull;
                    break;
                default:
                    throw new NotSupportedException();
            }
            // Only an empty keyword resource takes this path, which emits the join keyword alone;
            // otherwise the type keyword is prefixed, as in INNER JOIN.
            if (string.IsNullOrEmpty(type))
            {
                return string.Format(CultureInfo.InvariantCulture, Resources.SqlJoin, new object[0]);
            }
            return string.Format(CultureInfo.InvariantCulture, "{0} {1}", new object[]
			{
				type,
				Resources.SqlJoin
			});
        }

        /// <summary>
        /// Returns true if the Sql Data Type requires a parameter value like Length.
        /// </summary>
        /// <param name="type">DB Data Type</param>
        public static bool DoesRequiresParameter(this SqlDataType type)
        {
            // True for the types declared with a length, precision or scale in parentheses, per
            // this switch. Types not listed return false and are declared without parentheses.
            switch (type)
            {
                case SqlDataType.Binary:
                case SqlDataType.Char:
                case SqlDataType.DateTime2:
                case SqlDataType.DateTimeOffset:
                case SqlDataType.Decimal:
                case SqlDataType.Image:
                case SqlDataType.NChar:
                case SqlDataType.Numeric:
                case SqlDataType.NVarChar:
                case SqlDataType.Time:
                case SqlDataType.VarBinary:
                case SqlDataType.VarChar:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns true if given type is a text type.
        /// </summary>
        /// <param name="type">Sql data type</param>
        public static bool IsTextType(this SqlDataType type)
        {
            // Matches exactly the six types for which GetDefaultValue returns an empty string.
            switch (type)
            {
                case SqlDataType.Char:
                case SqlDataType.NChar:
                case SqlDataType.NText:
                case SqlDataType.NVarChar:
                case SqlDataType.Text:
                case SqlDataType.VarChar:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns true if given type is a real type.
        /// </summary>
        /// <param name="type">Sql data type</param>
        public static bool IsRealType(this SqlDataType type)
        {
            switch (type)
            {
                case SqlDataType.Decimal:
                case SqlDataType.Float:
                case SqlDataType.Money:
                case SqlDataType.Numeric:
                case SqlDataType.Real:
                case SqlDataType.SmallMoney:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns true if given type is a calendar based type.
        /// </summary>
        /// <param name="type">Sql data type</param>
        public static bool IsDateType(this SqlDataType type)
        {
            // These types count as calendar dates. Time is deliberately not among them, which is
            // why Simplify checks Time separately.
            if (type == SqlDataType.Date || type == SqlDataType.DateTime || type == SqlDataType.DateTime2 ||
                    type == SqlDataType.DateTimeOffset ||
                    type == SqlDataType.SmallDateTime || type == SqlDataType.TimeStamp)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true if given type is a binary type.
        /// </summary>
        /// <param name="type">Sql data type</param>
        public static bool IsBinaryType(this SqlDataType type)
        {
            if (type == SqlDataType.Binary || type == SqlDataType.VarBinary)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true if given type is a numeric type.
        /// </summary>
        /// <param name="type">Sql data type</param>
        public static bool IsNumericType(this SqlDataType type)
        {
            // Bit is not numeric here, so Simplify maps it to Boolean rather than Integer.
            switch (type)
            {
                case SqlDataType.BigInt:
                case SqlDataType.Decimal:
                case SqlDataType.Float:
                case SqlDataType.Int:
                case SqlDataType.Money:
                case SqlDataType.Numeric:
                case SqlDataType.Real:
                case SqlDataType.SmallInt:
                case SqlDataType.SmallMoney:
                case SqlDataType.TinyInt:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns true if given type is a boolean type.
        /// </summary>
        /// <param name="type">Sql data type</param>
        public static bool IsBooleanType(this SqlDataType type)
        {
            if (type == SqlDataType.Bit)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true if given type is a wchar type.
        /// </summary>
        /// <param name="type">Sql data type</param>
        public static bool IsNType(this SqlDataType type)
        {
            if (type == SqlDataType.NChar || type == SqlDataType.NText || type == SqlDataType.NVarChar)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets Simple data type from Sql Type.
        /// </summary>
        public static SimplifiedDataType Simplify(this SqlDataType type)
        {
            // Numeric types are split by IsRealType: Money becomes Real and TinyInt becomes
            // Integer. This test runs first, so the later checks only see non-numeric types.
            if (type.IsNumericType())
            {
                if (!type.IsRealType())
                {
                    return SimplifiedDataType.Integer;
                }
                return SimplifiedDataType.Real;
            }
            if (type.IsDateType())
            {
                return SimplifiedDataType.Date;
            }
            // Bit reaches this check because it is excluded from IsNumericType.
            if (type == SqlDataType.Bit)
            {
                return SimplifiedDataType.Boolean;
            }
            // Time is handled here because IsDateType does not include it.
            if (type == SqlDataType.Time)
            {
                return SimplifiedDataType.Time;
            }
            // Image is grouped with Binary and VarBinary; anything left, such as Xml,
            // UniqueIdentifier or Geography, becomes String.
            if ((type == SqlDataType.Image) || (type.IsBinaryType()))
            {
                return SimplifiedDataType.Byte;
            }
            return SimplifiedDataType.String;
        }

        /// <summary>
        /// Returns true if given sql type is integer type.
        /// </summary>
        public static bool IsInteger(this SqlDataType actualDataType)
        {
            // Only the four integer storage types qualify; ToSql uses this to decide the
            // DECIMAL(38,0) cast for SUM and AVG.
            return actualDataType == SqlDataType.TinyInt || actualDataType == SqlDataType.SmallInt ||
                   actualDataType == SqlDataType.Int || actualDataType == SqlDataType.BigInt;
        }

        /// <summary>
        /// Creates start date based on the range, date part and value.
        /// </summary>
        /// <param name="range">Date range type which has to be build.</param>
        /// <param name="period">DatePart of Range - either begins/last/current/next.</param>
        /// <param name="count">Value to be incremented. ex.(10 days, 10 year)</param>
        /// <param name="referenceDate">Reference date for Period of Range.</param>
        /// <returns>The start date in SQL string format.</returns>
        internal static string BuildRelativeStartDateString(this RelativeDateRange range, RelativeDatePeriod period,
            int count, string referenceDate)
        {
            // The range is assumed to have a usable datepart between Year and Hour in the enum's
            // numeric order. Any value outside that span is retried as Year by the call at the
            // bottom.
            if (range >= RelativeDateRange.Year && range <= RelativeDateRange.Hour)
            {
                // Rolling windows are anchored on the reference date itself. With Next the window
                // starts at the reference; with Last it starts count units earlier, e.g. Last 7
                // days gives DATEADD(day, -7, ref).
                switch (period)
                {
                    case RelativeDatePeriod.Next:
                        return referenceDate;
                    case RelativeDatePeriod.Last:
                        // count is negated here so the window reaches back from the reference
                        // date.
                        return GetDateAddFunction(range.ToSql(), -count, referenceDate);
                }

                // The remaining periods snap to the start of a calendar unit. The value is an
                // offset in units of the chosen range, not always years. Current and ToDate have
                // no case, so they keep 0 and start at the current unit.
                int deltaYears = 0;
                switch (period)
                {
                    case RelativeDatePeriod.Previous:
                        deltaYears = -1;
                        break;
                    case RelativeDatePeriod.Past:
                        deltaYears = -count;
                        break;
                    case RelativeDatePeriod.NextN:
                    case RelativeDatePeriod.Upcoming:
                        deltaYears = 1;
                        break;
                }

                // DATEADD(range, DATEDIFF(range, 0, ref) + offset, 0) counts whole units from SQL
                // Server's base date and adds them back to it, which truncates to the start of a
                // unit. For Month, reference 2024-05-17 and Previous, the difference is 1492, the
                // offset makes it 1491, and the result is 2024-04-01.
                return
                    GetDateAddFunction(range.ToSql(),
                        ToSql(FunctionType.ADD, SimplifiedDataType.Integer, SqlDataType.Date,
                            GetDateDiffFunction(range, 0, referenceDate),
                            deltaYears.ToString(CultureInfo.InvariantCulture)),
                        0);
            }
            // This fallback recurses once with Year, which lies inside the accepted span, so the
            // recursion always ends.
            return BuildRelativeStartDateString(RelativeDateRange.Year, period, count, referenceDate);
        }

        /// <summary>
        /// Creates end date based on the range, date part and value.
        /// </summary>
        /// <param name="range">Date range type which has to be build.</param>
        /// <param name="period">DatePart of Range - either begins/last/current/next.</param>
        /// <param name="count">Value to be incremented. ex.(10 days, 10 year)</param>
        /// <param name="referenceDate">Reference date for Period of Range.</param>
        /// <returns>The end date in SQL string format.</returns>
        internal static string BuildRelativeEndDateString(this RelativeDateRange range, RelativeDatePeriod period, int count,
            string referenceDate)
        {

            // Mirrors the start-date builder: ranges outside Year to Hour are retried as Year.
            if (range >= RelativeDateRange.Year && range <= RelativeDateRange.Hour)
            {
                switch (period)
                {
                    // Trailing windows and to-date periods end at the reference date itself. Next
                    // ends count units after the reference.
                    case RelativeDatePeriod.Last:
                    case RelativeDatePeriod.ToDate:
                        return referenceDate;
                    case RelativeDatePeriod.Next:
                        return GetDateAddFunction(range.ToSql(), count, referenceDate);
                }

                // This is the unit offset of the first instant after the window. With Month and
                // reference 2024-05-17: Current uses 1 (end 2024-05-31 23:59:59), Previous 0 (end
                // 2024-04-30 23:59:59), Upcoming 2 (end 2024-06-30 23:59:59). NextN with count 3
                // uses 4 (end 2024-08-31 23:59:59).
                int deltaYears = 0;
                switch (period)
                {
                    case RelativeDatePeriod.Current:
                        deltaYears = 1;
                        break;
                    case RelativeDatePeriod.Previous:
                        deltaYears = 0;
                        break;
                    case RelativeDatePeriod.Upcoming:
                        deltaYears = 2;
                        break;
                    case RelativeDatePeriod.Past:
                        deltaYears = 0;
                        break;
                    case RelativeDatePeriod.NextN:
                        deltaYears = 1 + count;
                        break;
                }

                //To get all the way to the end, we take the start of the following period and substract a second
                return
                    GetDateAddFunction(Resources.SqlSecond, -1,
                        GetDateAddFunction(range.ToSql(),
                            ToSql(FunctionType.ADD, SimplifiedDataType.Integer, SqlDataType.Date,
                                GetDateDiffFunction(range, 0, referenceDate),
                                deltaYears.ToString(CultureInfo.InvariantCulture)), 0));
            }
            // The recursion ends because Year satisfies the range check on the next call.
            return BuildRelativeEndDateString(RelativeDateRange.Year, period, count, referenceDate);

        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a T-SQL string literal, e.g.
        /// O'Neil becomes O''Neil.
        /// </summary>
        private static string DoQuotes(string value)
        {
            // Null and empty input both return null, which string.Format renders as nothing inside
            // the surrounding quotes.
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Creates the relative date filter function syntax.
        /// </summary>
        /// <param name="expectedType">Expected field simple data type.</param>
        /// <param name="args">Arguments</param>
        private static string BuildRelativeDateFunction(SimplifiedDataType expectedType, string[] args)
        {
            // The five arguments are, in order: field expression, RelativeDateRange name,
            // RelativeDatePeriod name, count and reference date. Any other length fails
            // validation.
            const int ArgsExpectedLength = 5;
            if (args == null || args.Length != ArgsExpectedLength)
            {
                throw new DashboardException(DashboardErrorCode.IQ_ValidationError,
                    Resources.Err_FailToParseRelativeDateExpression);
            }

            string fieldName = args[0];
            RelativeDateRange range;
            RelativeDatePeriod period;
            // Enum.TryParse matches member names with case sensitivity and also accepts numeric
            // strings. Either parse failing reports the same validation error as the count check
            // below.
            if (!Enum.TryParse(args[1], out range) ||
                    !Enum.TryParse(args[2], out period))
            {
                throw new DashboardException(DashboardErrorCode.IQ_ValidationError,
                    Resources.Err_FailToParseRelativeDateExpression);
            }

            int count;
            // The count must be an integer; it is used as-is for Last, Next, Past and NextN and
            // ignored by the other periods.
            if (!int.TryParse(args[3], out count))
            {
                throw new DashboardException(DashboardErrorCode.IQ_ValidationError,
                    Resources.Err_FailToParseRelativeDateExpression);
            }
            string referenceDate = args[4];
            FunctionType functionAsValue;
            // A reference of TODAY or NOW becomes a server-side expression, so the window follows
            // the database clock. Any other text, even another FunctionType name, is treated as a
            // literal date string.
            if (Enum.TryParse(referenceDate, out functionAsValue))
            {
                if (functionAsValue == FunctionType.TODAY || functionAsValue == FunctionType.NOW)
                {
                    // Called with no extra arguments; both TODAY and NOW return before any args
                    // element is read.
                    referenceDate = ToSql(functionAsValue, SimplifiedDataType.Date, SqlDataType.Date);
                }
                else
                {
                    referenceDate = string.Format(CultureInfo.InvariantCulture, "'{0}'", DoQuotes(referenceDate));
                }
            }
            else
            {
                // Literal references are escaped and quoted, e.g. 2024-05-17 becomes '2024-05-17',
                // and SQL Server converts the string when it is compared.
                referenceDate = string.Format(CultureInfo.InvariantCulture, "'{0}'", DoQuotes(referenceDate));
            }

            // Both bounds are built from the same reference, and BETWEEN includes both ends, which
            // is why the end bound stops one second before the next unit.
            return
                ToSql(FunctionType.BETWEEN, expectedType, SqlDataType.Date,
                    fieldName,
                    BuildRelativeStartDateString(range, period, count, referenceDate),
                    BuildRelativeEndDateString(range, period, count, referenceDate));
        }

        /// <summary>
        /// Creates date increment function syntax.
        /// </summary>
        /// <param name="r">Update range.</param>
        /// <param name="increment">Increment value.</param>
        /// <param name="date2">Date to be updated.</param>
        /// <returns>Update query string.</returns>
        private static string GetDateAddFunction(string r, object increment, object date2)
        {
            // Produces DATEADD(r, increment, date2) through the function format; increment and
            // date2 are formatted with the invariant culture, so a negative count prints as -7.
            return string.Format(CultureInfo.InvariantCulture, Resources.SqlFunctionFormat,
                Resources.SqlDateAdd,
                string.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}", r, increment,
                    date2));
        }

        /// <summary>
        /// Creates date difference syntax.
        /// </summary>
        /// <param name="r">Difference range.</param>
        /// <param name="date1">Date to be reduced.</param>
        /// <param name="date2">Date to be subtracted from.</param>
        /// <returns>Datediff query string.</returns>
        private static string GetDateDiffFunction(RelativeDateRange r, object date1, object date2)
        {
            // Produces DATEDIFF(range, date1, date2); the start builders pass 0 as date1 to count
            // units from SQL Server's base date.
            return string.Format(CultureInfo.InvariantCulture, Resources.SqlFunctionFormat,
                Resources.SqlDateDiff,
                string.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}", r.ToSql(), date1, date2));
        }

        /// <summary>
        /// DATETIME and TIME use the two-part cast format with their own keyword from ToSql.
        /// </summary>
        private static string GetCastDateFunction(FunctionType function, string arg)
        {
            // These three share one cast format that takes only the argument, so the target type
            // is fixed by that resource.
            if (function == FunctionType.DATE || function == FunctionType.ASDATETIME || function == FunctionType.ASTIMESPAN)
            {
                return string.Format(CultureInfo.InvariantCulture, Resources.SqlDateCastFormat,
                    new object[] {arg});
            }
            return string.Format(CultureInfo.InvariantCulture, Resources.SqlCastFormat, new object[]
			{
				arg,
				function.ToSql()
			});
        }

        /// <summary>
        /// Adapts a predicate to the expected output type. When a Boolean is expected the bare
        /// predicate is returned for use in WHERE clauses; otherwise it becomes a CASE that yields
        /// 1 or 0, so it can be selected or summed as a number.
        /// </summary>
        private static string GetBooleanFunction(string function, SimplifiedDataType expectedType)
        {
            if (expectedType == SimplifiedDataType.Boolean)
            {
                return function;
            }
            // The integers 1 and 0 are passed as the then and else values of the case-when-else
            // format.
            return string.Format(CultureInfo.InvariantCulture, Resources.SqlCaseWhenElseFormat,
                new object[] {function, 1, 0});
        }

        /// <summary>
        /// Gets the Sql date part interval.
        /// </summary>
        /// <param name="datepartFunction">Key to check for.</param>
        private static string GetInterval(this FunctionType datepartFunction)
        {
            // Used by GetDatePartFunction. Any function type without a datepart here throws
            // NotImplementedException.
            switch (datepartFunction)
            {
                case FunctionType.HOUR:
                    return Resources.SqlHour;
                case FunctionType.MINUTE:
                    return Resources.SqlMinute;
                case FunctionType.SECOND:
                    return Resources.SqlSecond;
                case FunctionType.QUARTER:
                    return Resources.SqlQuarter;
                case FunctionType.DAYOFWEEK:
                    return Resources.SqlWeekDay;
                case FunctionType.DAYOFYEAR:
                    return Resources.SqlDayOfYear;
                case FunctionType.WEEK:
                    return Resources.SqlWeek;
                case FunctionType.YEAR:
                    return Resources.SqlYear;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Encodes year and week number as one sortable integer: year times 100 plus week. For week
        /// 5 of 2023 the value is 2023 * 100 + 5 = 202305.
        /// </summary>
        private static string GetWeekYearFunction(FunctionType datePartFunction, string fieldArg)
        {
            return
                string.Format(CultureInfo.InvariantCulture, "{0} (year, {1}) * 100 + {0}(wk, {1})",
                    Resources.SqlDatePart,
                    fieldArg);
        }

        /// <summary>
        /// Packs year, month, day and hour into one integer by shifting two decimal digits per
        /// part. For 2023-07-14 09:xx the value is ((2023*100+7)*100+14)*100+9 = 2023071409.
        /// </summary>
        private static string GetDateHourFormatString(FunctionType datePartFunction, string fieldArg)
        {
            return
                string.Format(CultureInfo.InvariantCulture,
                    "(({0}(year, {1}) *100 + {0}(month, {1})) *100 + {0}(d, {1})) *100 + {0}(hh, {1})",
                    Resources.SqlDatePart, fieldArg);
        }

        /// <summary>
        /// Returns only the week number within its year, so weeks of different years share values,
        /// unlike GetWeekYearFunction.
        /// </summary>
        private static string GetWeekOfYearString(FunctionType datePartFunction, string fieldArg)
        {
            return
                string.Format(CultureInfo.InvariantCulture, "{0}(wk, {1})", Resources.SqlDatePart,
                    fieldArg);
        }

        /// <summary>
        /// The field is cast to DATETIME inside the expression before the part is taken, e.g.
        /// DATEPART(&lt;hour keyword&gt;, CAST(col AS DATETIME)) for HOUR.
        /// </summary>
        private static string GetDatePartFunction(FunctionType datePartFunction, string fieldArg)
        {
            return
                string.Format(CultureInfo.InvariantCulture, "{0}({1}, CAST({2} AS DATETIME))",
                    Resources.SqlDatePart,
                    datePartFunction.GetInterval(), fieldArg);
        }

        /// <summary>
        /// Day of week uses the weekday datepart; the outer "{0}" format returns the fragment
        /// unchanged.
        /// </summary>
        private static string GetDayOfWeekFunction(string fieldArg)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}", GetDatePartFunction(FunctionType.DAYOFWEEK, fieldArg));
        }

        /// <summary>
        /// Builds year * 10 + quarter through nested ADD and MULTIPLY calls, e.g. the third quarter
        /// of 2023 gives 2023 * 10 + 3 = 20233. Quarters run 1 to 4, so a single digit is enough.
        /// </summary>
        private static string GetQuarterYearFunction(SqlDataType sqlDataType, string fieldArg)
        {
            return ToSql(FunctionType.ADD, SimplifiedDataType.Integer, sqlDataType,
                ToSql(FunctionType.MULTIPLY, SimplifiedDataType.Integer, sqlDataType,
                    ToSql(FunctionType.YEAR, SimplifiedDataType.Integer, sqlDataType, fieldArg),
                    "10"), ToSql(FunctionType.QUARTER, SimplifiedDataType.Integer, sqlDataType, fieldArg));
        }

        /// <summary>
        /// Builds year * 100 + month through nested ADD and MULTIPLY calls, e.g. July 2023 gives
        /// 2023 * 100 + 7 = 202307. Two digits are reserved because months reach 12.
        /// </summary>
        private static string GetMonthYearFunction(SqlDataType sqlDataType, string fieldArg)
        {
            return ToSql(FunctionType.ADD, SimplifiedDataType.Integer, sqlDataType,
                ToSql(FunctionType.MULTIPLY, SimplifiedDataType.Integer, sqlDataType,
                    ToSql(FunctionType.YEAR, SimplifiedDataType.Integer, sqlDataType, fieldArg),
                    "100"), ToSql(FunctionType.MONTH, SimplifiedDataType.Integer, sqlDataType, fieldArg));
        }

        /// <summary>
        /// Decides the DECIMAL(38,4) cast for SUM and AVG; only Money and SmallMoney qualify.
        /// </summary>
        private static bool IsMoney(SqlDataType actualDataType)
        {
            return actualDataType == SqlDataType.SmallMoney || actualDataType == SqlDataType.Money;
        }
    }
}

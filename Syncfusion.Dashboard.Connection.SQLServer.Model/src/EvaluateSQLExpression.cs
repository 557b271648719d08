/*
 * Translates a generic dashboard expression into SQL Server expression text. EvaluateExpression
 * first swaps every known column name, longest first, for a placeholder built from the DEL
 * character, then does the same for single-quoted literals, so the later rewrites cannot change
 * them. It then rewrites IF, null tests and ROUND, date functions, string functions, COUNTD when
 * aggregation is on, and divisions, and finally restores literals and then columns. On restore,
 * numeric columns are wrapped in DECIMAL casts when aggregation is on. The working text and the
 * placeholder seed are instance state, so a second EvaluateExpression call starts from already
 * converted text and longer placeholders.
 */
using Syncfusion.Dashboard.Connection.SQLServer.Model;
using Syncfusion.Dashboard.Connection.SQLServer.Model.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.DataSources.Expression;

namespace Syncfusion.Dashboard.Connection.SQLServer
{
    /// <summary>
    /// Helper class to evaluate the Sql expression
    /// </summary>
    public class EvaluateSqlExpression
    {
        /// <summary>
        /// Default string used for single quote mapping
        /// </summary>
        private string defaultText = '\u007F'.ToString();

        /// <summary>
        /// Working text: starts as the generic expression and is rewritten in place by each step of
        /// EvaluateExpression until it holds the SQL result.
        /// </summary>
        private string DisplayText { get;  set; }

        /// <summary>
        /// Tokenizer built over the original expression; this class parses every call, parameter,
        /// quoted value and divisor through it.
        /// </summary>
        private TokenizeExpressionFunctions TokenizExpressionFunctions { get; set; }

        /// <summary>
        /// Filled by the tokenizer with each single-quoted value as key and its placeholder as
        /// value; EvaluateExpression swaps the placeholders back at the end.
        /// </summary>
        private Dictionary<string, string> SingleQuoteMapping { get; set; }

        /// <summary>
        /// Maps each placeholder to its column name, the reverse direction of SingleQuoteMapping;
        /// rebuilt on each EvaluateExpression call.
        /// </summary>
        private Dictionary<string, string> Columnmapping { get; set; }

        /// <summary>
        /// Field details keyed by column name: they supply both the names to hide behind
        /// placeholders and the data types used for casting.
        /// </summary>
        private Dictionary<string, FieldDetails> TableColumns { get; set; }

        /// <summary>
        /// Set by the constructor when the expression contains an aggregate call.
        /// </summary>
        private bool IsAggregateExpression { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the expression contains any aggregate functions
        /// </summary>
        private bool Aggregation { get; set; }

        /// <summary>
        /// Parameterized constructor
        /// </summary>
        /// <param name="expression">Generic expression</param>
        /// <param name="fields">Fields list details</param>
        /// <param name="aggregation">Aggregation is true or false</param>
        public EvaluateSqlExpression(string expression, Dictionary<string, FieldDetails> fields, bool aggregation)
        {
            this.Aggregation = aggregation;
            this.DisplayText = expression;
            this.TokenizExpressionFunctions = new TokenizeExpressionFunctions(expression);
            this.SingleQuoteMapping = new Dictionary<string, string>();
            this.TableColumns = fields;
            // The scan runs on the raw expression, before column names or literals are hidden, so
            // a literal that spells a call also counts; the loop goes on after a match but only
            // ever sets the flag to true.
            foreach (var aggregate in FunctionExtensions.GetAggregationFunctions())
            {
                if (this.DisplayText.ToUpper(CultureInfo.InvariantCulture).Contains(aggregate + "("))
                {
                    this.IsAggregateExpression = true;
                }
            }
        }

        /// <summary>
        /// Evaluate the generic Expression to Sql Expression
        /// </summary>
        /// <returns>Evaluated Sql expression</returns>
        public string EvaluateExpression()
        {
            // Reset so that each call builds its own placeholder map.
            this.Columnmapping = new Dictionary<string, string>();
            // Longest names first, so in "SalesTotal" the column "SalesTotal" is hidden before a
            // shorter column "Sales" could match inside it.
            foreach (var colname in this.TableColumns.Keys.OrderByDescending(k => k.Length).ToList())
            {
                if (this.DisplayText.Contains(colname))
                {
                    // defaultText grows by one DEL on each match, which keeps placeholders unique:
                    // with two matching columns the first gets two DEL characters and the second
                    // three. The grown seed is then the base for the single-quote placeholders.
                    this.Columnmapping.Add(this.defaultText = this.defaultText + '\u007F', colname);
                    this.DisplayText = this.DisplayText.Replace(colname, this.defaultText);
                }
            }

            // Literals are hidden before any rewriting, so the regex and function rewrites below
            // act only on function syntax, never on column names or quoted text.
            this.TokenizeSingleQuoteValues();
            // IF and null functions are converted before the date and string regexes run; COUNTD
            // is handled only when the caller asked for aggregation.
            this.CustomizeOtherFunctions();
            this.CustomizeDateFunctions();
            this.CustomizeStringFunctions();
            if (this.Aggregation)
            {
                this.CustomizeNumberFunctions();
            }

            // Division handling runs only when a "/" is still present after the function rewrites.
            if (this.DisplayText.Contains("/"))
            {
                this.ApplyDivideByZeroError();
            }

            // Literals are restored before columns, newest placeholder first, so a longer
            // placeholder is replaced before any shorter one contained in it.
            foreach (KeyValuePair<string, string> key in this.SingleQuoteMapping.Reverse())
            {
                this.DisplayText = this.DisplayText.Replace(key.Value, key.Key);
            }

            // Columns are also restored newest first: with placeholders of two and three DEL
            // characters, the three-character one must go first, or replacing the two-character
            // one would consume part of it. Each name passes through
            // GetCastingColumnForAggregation, so casts appear only in the final text.
            foreach (KeyValuePair<string, string> key in this.Columnmapping.Reverse())
            {
                this.DisplayText = this.DisplayText.Replace(key.Key, this.GetCastingColumnForAggregation(this.Columnmapping[key.Key]));
            }

            return this.DisplayText;
        }

        /// <summary>
        /// Customize Date Name to Supported Keywords
        /// </summary>
        /// <param name="tempExpression">Expression</param>
        /// <returns>Parsed Expression</returns>
        public string CustomizeDateNameToSupportedFormat(string tempExpression)
        {
            Dictionary<string, string> mappingDictioanry = new Dictionary<string, string>();
            // The map keeps one entry per distinct DATENAME/DATEPART call text, so each is
            // rewritten once and then replaced everywhere with a single Replace.
            List<string> parameters = this.TokenizExpressionFunctions.TokenizeDateNameAndDatePartFunctions(tempExpression);
            for (int i = 0; i < parameters.Count; i++)
            {
                if (!mappingDictioanry.Keys.Contains(parameters[i]))
                {
                    mappingDictioanry.Add(parameters[i], this.ReplaceDateNameFunctionWithKeywords(parameters[i]));
                }
            }

            foreach (KeyValuePair<string, string> mapping in mappingDictioanry)
            {
                tempExpression = tempExpression.Replace(mapping.Key, mapping.Value);
            }

            return tempExpression;
        }

        /// <summary>
        /// Converts the Date functions in Generic expression to supported Sql Date Expression
        /// </summary>
        /// <param name="expression">Expression</param>
        /// <param name="functionName">Function Name</param>
        /// <returns>Supported Sql Date Expression</returns>
        public string ConvertDateExpressionToSupportedFormat(string expression, string functionName)
        {
            // Handles the IFNULL, ROUND, DATEDIFF, COUNTD, ISNULL and ISNOTNULL calls. For
            // "SUM(IFNULL(a,0))" with functionName "IFNULL", when SUM is read as a symbol it is
            // not in the list, so functionString becomes "SUM(" and the parser moves on. IFNULL
            // then matches, its two parameters give "ISNULL(a,0)", and the result is
            // "SUM(ISNULL(a,0))".
            var parser = new ExpressionParser(expression);
            string functionString = string.Empty;
            while (!parser.EndOfText)
            {
                string symbol = this.TokenizExpressionFunctions.ParseSymbolTokenForAggregate(parser);
                parser.MovePastWhiteSpace();
                if (parser.Peek() == '(')
                {
                    // The symbol only signals that a supported call was reached; functionName
                    // picks the rewrite, and a parameter count that fits no branch leaves the
                    // expression unchanged. The break stops scanning after the first supported
                    // call.
                    if (symbol.ToUpper(CultureInfo.CurrentCulture).Equals("IFNULL") || symbol.ToUpper(CultureInfo.CurrentCulture).Equals("ROUND") || symbol.ToUpper(CultureInfo.CurrentCulture).Equals("DATEDIFF") || symbol.ToUpper(CultureInfo.CurrentCulture).Equals("COUNTD") || symbol.ToUpper(CultureInfo.CurrentCulture).Equals("ISNULL") || symbol.ToUpper(CultureInfo.CurrentCulture).Equals("ISNOTNULL"))
                    {
                        List<string> parameters = this.TokenizExpressionFunctions.ParseParameters(parser);
                        if (functionName.ToUpper(CultureInfo.CurrentCulture).Equals("IFNULL") && parameters.Count == 2)
                        {
                            expression = "ISNULL(" + parameters[0] + "," + parameters[1] + ")";
                        }
                        else if (functionName.ToUpper(CultureInfo.CurrentCulture).Equals("ROUND") && parameters.Count == 1)
                        {
                            // ROUND(x) becomes ROUND(x,0); SQL Server's ROUND needs the length
                            // argument.
                            expression = "ROUND(" + parameters[0] + ",0)";
                        }
                        else if (functionName.ToUpper(CultureInfo.CurrentCulture).Equals("DATEDIFF") && parameters.Count >= 2)
                        {
                            // Two arguments get the day unit prepended, so DATEDIFF(a,b) becomes
                            // DATEDIFF("D",a,b); three arguments pass through in order.
                            expression = parameters.Count == 2 ? "DATEDIFF(\"D\"," + parameters[0] + "," + parameters[1] + ")" : "DATEDIFF(" + parameters[0] + "," + parameters[1] + "," + parameters[2] + ")";
                        }
                        else if (functionName.ToUpper(CultureInfo.CurrentCulture).Equals("COUNTD") && parameters.Count == 1)
                        {
                            expression = "COUNT(DISTINCT " + parameters[0] + ")";
                        }
                        else if (functionName.ToUpper(CultureInfo.CurrentCulture).Equals("ISNULL") && parameters.Count == 1)
                        {
                            // The null test yields the text values 'true' and 'false' through
                            // CASE; ISNOTNULL below swaps them.
                            expression = "(CASE WHEN " + parameters[0] + " IS NULL THEN 'true' ELSE 'false' END) ";
                        }
                        else if (functionName.ToUpper(CultureInfo.CurrentCulture).Equals("ISNOTNULL") && parameters.Count == 1)
                        {
                            expression = "(CASE WHEN " + parameters[0] + " IS NULL THEN 'false' ELSE 'true' END) ";
                        }

                        break;
                    }
                }

                // Each non-empty symbol overwrites functionString, so only the last one before the
                // matched call is kept as the wrapper.
                if (symbol.Length != 0)
                {
                    functionString = symbol + "(";
                }

                parser.MoveAhead();
            }

            if (functionString.Length != 0)
            {
                return functionString + expression + ")";
            }
            
            return expression;
        }

        /// <summary>
        /// Evaluates the Acos function in the expression to support the Sql expression
        /// </summary>
        /// <param name="expression">Generic expression</param>
        /// <param name="tableName">Tablename</param>
        /// <returns>Supported Sql expression</returns>
        public string EvaluateAcosFunction(string expression, string tableName)
        {
            List<string> expressions = new List<string>();
            // ACOS arguments are listed before ASIN arguments.
            var innerFunctions = this.TokenizExpressionFunctions.FindInnerFunctions(expression, "ACOS");
            var innerFunctions1 = this.TokenizExpressionFunctions.FindInnerFunctions(expression, "ASIN");

            foreach (var function in innerFunctions)
            {
                expressions.Add(this.FindArguments(function));
            }
            foreach (var function in innerFunctions1)
            {
                expressions.Add(this.FindArguments(function));
            }

            int index = 0;
            string columns = string.Empty;
            string caseStatement = string.Empty;
            foreach (string column in expressions)
            {
                if (index != 0)
                {
                    columns = columns + ",";
                }

                columns = columns + column;
                if (index == 0)
                {
                    // For arguments a and b the columns become "a,b" and the condition reads "a>1
                    // <SqlOr> a<-1 <SqlOr> b >1 <SqlOr> b <-1". It flags values outside [-1,1],
                    // the domain of ACOS and ASIN.
                    caseStatement = column + ">1 "+Resources.SqlOr+" " + column + "<-1";
                }
                else
                {
                    caseStatement = caseStatement + " "+Resources.SqlOr+" " + column + " >1 "+Resources.SqlOr+" " + column + " <-1";
                } 
                index++;
            }

            // With no ACOS or ASIN calls, both the column list and the condition are empty
            // strings.
            return string.Format(CultureInfo.InvariantCulture, Resources.AcosFunctionFormat, columns, tableName, caseStatement);
        }
        
        /// <summary>
        /// Convert the given string into Sql data type
        /// </summary>
        /// <param name="column">Column name</param>
        /// <param name="type">Sql type</param>
        /// <returns>Casted string</returns>
        private static string ReplaceConstantWithKeyword(string column, SqlDataType type = SqlDataType.Decimal)
        {
            // Integer types get scale 0 and all others scale 4, both at precision 38; the outer
            // parentheses let the result replace a bare operand anywhere.
            if (type.IsInteger())
            {
                return "(CAST(" + column + " AS DECIMAL(38,0)))";
            }
            else
            {
                return "(CAST(" + column + " AS DECIMAL(38,4)))";
            }
        }

        /// <summary>
        /// Replace divide by zero expression with NULLIF Keyword
        /// </summary>
        /// <param name="expression">Expression</param>
        /// <returns>NULLIF expression</returns>
        private static string ReplaceDivideByZeroExpressionToKeyword(string expression)
        {
            // "/qty" becomes "/NULLIF(qty,0)" and "qty" becomes "NULLIF(qty,0)"; NULLIF returns
            // NULL for a zero divisor, so the division yields NULL instead of a divide-by-zero
            // error.
            if (expression.Trim().StartsWith("/", StringComparison.CurrentCulture))
            {
                return "/NULLIF(" + expression.Remove(0, 1).Trim() + ",0)";
            }
            else
            {
                return "NULLIF(" + expression + ",0)";
            }
        }

        /// <summary>
        /// Returns the argument of the ACOS or ASIN function in the expression
        /// </summary>
        /// <param name="expression">expression</param>
        /// <returns>argument</returns>
        private string FindArguments(string expression)
        {
            // Scans for the first ACOS or ASIN call and returns its first parameter;
            // functionString is never assigned, so the empty string comes back when no call is
            // found.
            var parser = new ExpressionParser(expression);
            string functionString = string.Empty;
            while (!parser.EndOfText)
            {
                string symbol = this.TokenizExpressionFunctions.ParseSymbolTokenForAggregate(parser);
                parser.MovePastWhiteSpace();
                if (parser.Peek() == '(')
                {
                    if (symbol.ToUpper(CultureInfo.CurrentCulture).Equals("ACOS", StringComparison.CurrentCultureIgnoreCase) || symbol.ToUpper(CultureInfo.CurrentCulture).Equals("ASIN", StringComparison.CurrentCultureIgnoreCase))
                    {
                        List<string> parameters = this.TokenizExpressionFunctions.ParseParameters(parser);
                        foreach (string parameter in parameters)
                        {
                            return parameter;
                        }
                    }
                }
            }

            return functionString;
        }
        
        /// <summary>
        /// Called with names that come from TableColumns keys through Columnmapping; the loop acts
        /// as a key lookup. With Aggregation on, an Integer column Qty whose SQL type counts as
        /// integer becomes "(CAST(Qty AS DECIMAL(38,0)))", and other numeric columns get scale 4.
        /// Names not found come back unchanged.
        /// </summary>
        private string GetCastingColumnForAggregation(string column)
        {
            var tempColumn = column;
            foreach (var colname in this.TableColumns.Keys.ToList())
            {
                if (colname == tempColumn)
                {
                    // The simplified type decides whether to cast; the connection's SQL type
                    // string decides the scale.
                    SimplifiedDataType sType = this.TableColumns[tempColumn].DataType;
                    var type = TableColumns[tempColumn].ConnectionTypeString.FromSql();
                    if (this.Aggregation)
                    {
                        if (sType == SimplifiedDataType.Integer || sType == SimplifiedDataType.Real)
                        {
                            tempColumn = ReplaceConstantWithKeyword(column, type);
                        }
                        else
                        {
                            tempColumn = column;
                        }
                    }
                    else
                    {
                        tempColumn = column;
                    }

                    break;
                }
            }

            return tempColumn;
        }

        private void TokenizeSingleQuoteValues()
        {
            // The tokenizer receives the current placeholder seed and fills SingleQuoteMapping as
            // it hides each literal.
            this.DisplayText = this.TokenizExpressionFunctions.CustomizeSingleQuoteValues(this.DisplayText, this.defaultText, this.SingleQuoteMapping);
        }

        private void CustomizeOtherFunctions()
        {
            // IF runs first, so these calls inside IF arguments are rewritten later within the
            // CASE text. ISNULL runs before IFNULL, so ISNULL calls created from IFNULL never pass
            // through the ISNULL step.
            this.CustomizeIfFunctionToSupportedFormat();
            if (this.DisplayText.ToUpper(CultureInfo.InvariantCulture).Contains("ISNULL("))
            {
                // Each call text found is replaced everywhere in DisplayText by its rewrite.
                List<string> functionlist = this.TokenizExpressionFunctions.FindInnerFunctions(this.DisplayText, "ISNULL");
                for (int i = 0; i < functionlist.Count; i++)
                {
                    this.DisplayText = this.DisplayText.Replace(functionlist[i], this.ConvertDateExpressionToSupportedFormat(functionlist[i], "ISNULL"));
                }
            }

            if (this.DisplayText.ToUpper(CultureInfo.CurrentCulture).Contains("ISNOTNULL("))
            {
                List<string> functionlist = this.TokenizExpressionFunctions.FindInnerFunctions(this.DisplayText, "ISNOTNULL");
                for (int i = 0; i < functionlist.Count; i++)
                {
                    this.DisplayText = this.DisplayText.Replace(functionlist[i], this.ConvertDateExpressionToSupportedFormat(functionlist[i], "ISNOTNULL"));
                }
            }

            if (this.DisplayText.ToUpper(CultureInfo.CurrentCulture).Contains("IFNULL("))
            {
                List<string> functionlist = this.TokenizExpressionFunctions.FindInnerFunctions(this.DisplayText, "IFNULL");
                for (int i = 0; i < functionlist.Count; i++)
                {
                    this.DisplayText = this.DisplayText.Replace(functionlist[i], this.ConvertDateExpressionToSupportedFormat(functionlist[i], "IFNULL"));
                }
            }

            if (this.DisplayText.ToUpper(CultureInfo.CurrentCulture).Contains("ROUND("))
            {
                List<string> functionlist = this.TokenizExpressionFunctions.FindInnerFunctions(this.DisplayText, "ROUND");
                for (int i = 0; i < functionlist.Count; i++)
                {
                    this.DisplayText = this.DisplayText.Replace(functionlist[i], this.ConvertDateExpressionToSupportedFormat(functionlist[i], "ROUND"));
                }
            }
        }

        private void CustomizeNumberFunctions()
        {
            if (this.DisplayText.ToUpper(CultureInfo.CurrentCulture).Contains("COUNTD("))
            {
                // COUNTD(x) becomes COUNT(DISTINCT x).
                List<string> functionlist = this.TokenizExpressionFunctions.FindInnerFunctions(this.DisplayText, "COUNTD");
                for (int i = 0; i < functionlist.Count; i++)
                {
                    this.DisplayText = this.DisplayText.Replace(functionlist[i], this.ConvertDateExpressionToSupportedFormat(functionlist[i], "COUNTD"));
                }
            }
        }

        private void ApplyDivideByZeroError()
        {
            Dictionary<string, string> divideByZeroMapping = new Dictionary<string, string>();
            List<string> divideByZeroExpressions = this.TokenizExpressionFunctions.GetDivideByZeroCondition(this.DisplayText);

            // The list is walked backward while skipping duplicates; the Reverse below then
            // applies each distinct fragment once, in the tokenizer's list order.
            for (int i = divideByZeroExpressions.Count - 1; i >= 0; i--)
            {
                if (!divideByZeroMapping.Keys.Contains(divideByZeroExpressions[i]))
                {
                    divideByZeroMapping.Add(divideByZeroExpressions[i], ReplaceDivideByZeroExpressionToKeyword(divideByZeroExpressions[i]));
                }
            }

            foreach (KeyValuePair<string, string> key in divideByZeroMapping.Reverse())
            {
                // Spaces right after "/" are removed from the whole text before each replacement.
                this.DisplayText = this.DisplayText.Replace("/ ", "/").Replace(key.Key, key.Value);
            }

            divideByZeroMapping = new Dictionary<string, string>();
            if (this.DisplayText.ToUpper(CultureInfo.CurrentCulture).Contains("/NULLIF("))
            {
                // The parameters are sorted shortest first and walked longest first. Each is
                // wrapped in a CAST to DECIMAL(38,4), so the division runs in decimal rather than
                // integer arithmetic.
                List<string> parameterList = this.TokenizExpressionFunctions.FindParameter(this.DisplayText).OrderBy(s => s.Length).ToList();
                foreach (string parameter in parameterList.AsEnumerable().Reverse())
                {
                    if (!divideByZeroMapping.Keys.Contains(parameter))
                    {
                        divideByZeroMapping.Add(parameter, ReplaceConstantWithKeyword(parameter, SqlDataType.Decimal));
                    }
                }

                // Reversing the insertion order applies the shortest parameter first.
                foreach (KeyValuePair<string, string> key in divideByZeroMapping.Reverse())
                {
                    this.DisplayText = this.DisplayText.Replace(key.Key, key.Value);
                }
            }
        }

        private void CustomizeIfFunctionToSupportedFormat()
        {
            Dictionary<string, string> ifFunctionMapping = new Dictionary<string, string>();
            // Sorted by length and added longest first; replacements then follow the order added,
            // so an enclosing IF is replaced before the calls nested in it.
            List<string> ifFunctions = this.TokenizExpressionFunctions.TokenizeIfFunction(this.DisplayText).OrderBy(s => s.Length).ToList();
            foreach (string expression in ifFunctions.AsEnumerable().Reverse())
            {
                if (!ifFunctionMapping.Keys.Contains(expression))
                {
                    ifFunctionMapping.Add(expression, this.ReplaceIfFunctionWithKeyword(expression));
                }
            }

            foreach (KeyValuePair<string, string> key in ifFunctionMapping)
            {
                this.DisplayText = this.DisplayText.Replace(key.Key, key.Value);
            }
        }

        private string ReplaceIfFunctionWithKeyword(string expression)
        {
            var parser = new ExpressionParser(expression.Trim());
            while (!parser.EndOfText)
            {
                // Symbols are read until one equals IF; an expression with no IF comes back
                // unchanged.
                if (this.TokenizExpressionFunctions.ParserSymbolTokenForIfStatement(parser).ToUpper(CultureInfo.CurrentCulture) == "IF")
                {
                    string expr = string.Empty;
                    string conditionExpression = string.Empty;
                    List<string> parameters = this.TokenizExpressionFunctions.ParseParameters(parser);

                    for (int i = 0; i < parameters.Count; i++)
                    {
                        // With up to three parameters, IF(a>1,'x','y') becomes " CASE WHEN (a>1)
                        // THEN ('x') ELSE ('y') END ".
                        if (parameters.Count <= 3)
                        {
                            // A parameter that itself starts with IF is converted recursively
                            // before it is placed.
                            if (parameters[i].ToUpper(CultureInfo.CurrentCulture).Trim().StartsWith("IF", StringComparison.CurrentCultureIgnoreCase))
                            {
                                expr = i == 0 ? " CASE WHEN (" + this.ReplaceIfFunctionWithKeyword(parameters[i]) + ")" : i == parameters.Count - 1 ? " ELSE (" + this.ReplaceIfFunctionWithKeyword(parameters[i]) + ") END " : " THEN (" + this.ReplaceIfFunctionWithKeyword(parameters[i]) + ")";
                            }
                            else
                            {
                                expr = i == 0 ? " CASE WHEN (" + parameters[i] + ")" : i == parameters.Count - 1 ? " ELSE (" + parameters[i] + ") END " : " THEN (" + parameters[i] + ")";
                            }
                        }
                        else
                        {
                            // With four parameters p0 to p3, p0 gets CASE WHEN, p1 gets THEN, p2
                            // gets ELSE ... END, and p3 is appended after END with a leading
                            // space.
                            if (parameters[i].ToUpper(CultureInfo.CurrentCulture).Trim().StartsWith("IF", StringComparison.CurrentCultureIgnoreCase))
                            {
                                expr = i == 0 ? " CASE WHEN (" + this.ReplaceIfFunctionWithKeyword(parameters[i]) + ")" : i == parameters.Count - 2 ? " ELSE (" + this.ReplaceIfFunctionWithKeyword(parameters[i]) + ") END " : i == parameters.Count - 3 ? " THEN (" + this.ReplaceIfFunctionWithKeyword(parameters[i]) + ")" : " " + this.ReplaceIfFunctionWithKeyword(parameters[i]);
                            }
                            else
                            {
                                expr = i == 0 ? " CASE WHEN (" + parameters[i] + ")" : i == parameters.Count - 2 ? " ELSE (" + parameters[i] + ") END " : i == parameters.Count - 3 ? " THEN (" + parameters[i] + ")" : " " + parameters[i];
                            }
                        }
                        
                        conditionExpression = conditionExpression + expr;
                    }

                    // If "IF(" is still present, the text before its first occurrence is kept and
                    // a further conversion of the whole condition is appended; the return then
                    // turns any remaining "IF(" into " (".
                    if (conditionExpression.Contains("IF("))
                    {
                        string tempexpression = conditionExpression;
                        conditionExpression = tempexpression.Substring(0, tempexpression.IndexOf("IF(")) + " " + this.ReplaceIfFunctionWithKeyword(conditionExpression);
                    }

                    return conditionExpression.Replace("IF(", " (");
                } 
                else
                {
                    parser.MovePastWhiteSpace();
                }
            }

            return expression;
        }

        private void CustomizeDateFunctions()
        {
            // DAYDIFF is folded into DATEDIFF first, so both get the day unit: DAYDIFF(a,b)
            // becomes DATEDIFF("D",a,b).
            this.DisplayText = Regex.Replace(this.DisplayText, @"DAYDIFF\(", @"DATEDIFF(", RegexOptions.IgnoreCase);
            if (this.DisplayText.ToUpper(CultureInfo.InvariantCulture).Contains("DATEDIFF("))
            {
                this.DisplayText = Regex.Replace(this.DisplayText, @"DATEDIFF\(", @"DATEDIFF(""D"",", RegexOptions.IgnoreCase);
            }

            if (this.DisplayText.ToUpper(CultureInfo.InvariantCulture).Contains("DATESUB("))
            {
                // "DATESUB(x" becomes "DATEADD(\"D\",-x", negating the first argument.
                this.DisplayText = Regex.Replace(this.DisplayText, @"DATESUB\(", @"DATEADD(""D"",-", RegexOptions.IgnoreCase);
            }

            // Column names and literals are placeholders at this point, so these patterns cannot
            // match inside them.
            this.DisplayText = Regex.Replace(this.DisplayText, @"NOW\(\)", @"GETDATE()", RegexOptions.IgnoreCase);
            this.DisplayText = Regex.Replace(this.DisplayText, @"WEEK\(", @"DATEPART(WEEK,", RegexOptions.IgnoreCase);
            this.DisplayText = Regex.Replace(this.DisplayText, @"HOUR\(", @"DATEPART(HOUR,", RegexOptions.IgnoreCase);
            this.DisplayText = Regex.Replace(this.DisplayText, @"MINUTE\(", @"DATEPART(MINUTE,", RegexOptions.IgnoreCase);
            // TODAY() keeps only the date part of the current time.
            this.DisplayText = Regex.Replace(this.DisplayText, @"TODAY\(\)", @"CAST(GETDATE() AS DATE)", RegexOptions.IgnoreCase);
            // The check also catches the DATEPART calls just produced from WEEK, HOUR and MINUTE.
            if (this.DisplayText.ToUpper(CultureInfo.CurrentCulture).Contains("DATENAME(") || this.DisplayText.ToUpper(CultureInfo.CurrentCulture).Contains("DATEPART("))
            {
                this.DisplayText = this.CustomizeDateNameToSupportedFormat(this.DisplayText);
            }
        }

        private string ReplaceDateNameFunctionWithKeywords(string tempExpression)
        {
            // Only a DATENAME call with the "DAY" unit changes, to SQL Server's "dw" weekday unit.
            // A matching fragment comes back fully upper-cased; the DEL placeholders are
            // unaffected by that.
            if (tempExpression.ToUpper(CultureInfo.InvariantCulture).Contains("DATENAME(\"DAY\""))
            {
                tempExpression = tempExpression.ToUpper(CultureInfo.InvariantCulture).Replace("DATENAME(\"DAY\"", "DATENAME(\"dw\"");
            }

            return tempExpression;
        }

        private void CustomizeStringFunctions()
        {
            // SUBSTRING( is left alone, since the character after SUBSTR is I, not "(".
            this.DisplayText = Regex.Replace(this.DisplayText, @"SUBSTR\(", @"SUBSTRING(", RegexOptions.IgnoreCase);
            // The tokenizer rewrites the starts-with, ends-with and contains conditions.
            this.DisplayText = this.TokenizExpressionFunctions.GetStartsWithEndsWithAndContainsConditionExpression(this.DisplayText);
        }
    }
}

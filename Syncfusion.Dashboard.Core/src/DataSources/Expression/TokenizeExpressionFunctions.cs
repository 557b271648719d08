namespace Syncfusion.Dashboard.Core.DataSources.Expression
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Globalization;
    using System.Web;
    using Syncfusion.Dashboard.Core;

    /// <summary>
    /// An instance holds the two error texts and two settings; apart from TokenizeIfFunction
    /// storing its parser, the methods keep nothing between calls and work only on the string or
    /// parser passed to them.
    /// </summary>
    public class TokenizeExpressionFunctions
    {

        /// <summary>
        /// Assigned only in TokenizeIfFunction; every other method builds a local parser, so after
        /// that call this holds the parser over its expression, left at the end of the text.
        /// </summary>
        private ExpressionParser ExpressionParser { get; set; }
        /// <summary>
        /// Gets or sets the expression text.
        /// </summary>
        private string DisplayText { get; set; }
        /// <summary>
        /// Gets or sets Local Function which indicates the operation type.
        /// </summary>
        public OperationType OperationType { get; set; }

        /// <summary>
        /// Message display when the closing parenthesis is missing in the calculated filed.
        /// </summary>
        protected string ErrClosingParenthesisExpected
        {
            get { return errClosingParenthesisExpected; }
            set { errClosingParenthesisExpected = value; }
        }

        /// <summary>
        /// Message display when same parameter is given more than once in the calculated filed.
        /// </summary>
        protected string ErrMultipleCommas
        {
            get { return errMultipleCommas; }
            set { errMultipleCommas = value; }
        }

        /// <summary>
        /// Gets or sets Expression type of the Calculated Field.
        /// </summary>
        public ExpressionType ExpressionType { get; set; }
        /// <summary>
        /// Messages are read from the resource file when the instance is created; derived classes
        /// can replace them through the protected properties before ParseParameters throws them.
        /// </summary>
        private string errClosingParenthesisExpected = Core.Properties.Resources.ErrClosingParenthesisExpected;
        private string errMultipleCommas = Core.Properties.Resources.ErrMultipleCommas;
        /// <summary>
        /// Only stores the text in DisplayText; each public method parses the string or parser it
        /// is given, so the constructor argument does not steer any result.
        /// </summary>
        public TokenizeExpressionFunctions(string expression)
        {
            this.DisplayText = expression;
        }
        /// <summary>
        /// Find out If Function
        /// </summary>
        public List<string> TokenizeIfFunction(string expression)
        {
            // Kept in the property rather than a local, so this parser stays reachable after the
            // call returns.
            ExpressionParser = new ExpressionParser(expression);
            List<string> finalExpressions = new List<string>();
            while (!ExpressionParser.EndOfText)
            {
                if (ExpressionParser.Peek().ToString().ToUpper(CultureInfo.CurrentCulture) == "I")
                {
                    if (ExpressionParser.Peek(1).ToString().ToUpper(CultureInfo.CurrentCulture) == "F" && ExpressionParser.Peek(2) == '(')
                    {
                        // The helper leaves the cursor on the call's closing parenthesis and
                        // continue skips the advance below, so the next pass steps over that
                        // parenthesis. IF calls nested in the arguments belong to the outer span
                        // and are not listed on their own: for "IF(a>1, IF(b,1,2), 0) + 3" the
                        // result is the single entry "IF(a>1, IF(b,1,2), 0)".
                        LeftAndRightFunctionParameters(this.ExpressionParser, finalExpressions);
                        continue;
                    }
                }
                // No call starts here, so step one character and any whitespace after it.
                this.ExpressionParser.MoveAhead();
                this.ExpressionParser.MovePastWhiteSpace();
            }
            return finalExpressions;
        }
        /// <summary>
        /// Split If Function 
        /// </summary>
        private void LeftAndRightFunctionParameters(ExpressionParser parser, List<string> finalExpressions)
        {
            // The stack only ever receives "(" entries, so each ')' pops exactly one of them.
            List<string> values = new List<string>();
            Stack<string> paranthesisStack = new Stack<string>();
            int paranthesisCount = 0;
            // The span starts at the first letter of the function name, which is where each
            // calling tokenizer has its cursor when it calls this.
            int startPosition = parser.Position;
            // Two single-character steps reach the '(' of IF; for longer names such as DATENAME
            // the loop below just walks the remaining letters, since only parentheses change its
            // state.
            parser.MoveAhead();
            parser.MovePastWhiteSpace();
            parser.MoveAhead();
            parser.MovePastWhiteSpace();
            while (!parser.EndOfText)
            {
                // Parentheses are counted wherever they appear, including inside quoted literals.
                if (parser.Peek() == '(')
                {
                    paranthesisStack.Push(parser.Peek().ToString(CultureInfo.InvariantCulture));
                    paranthesisCount++;
                }
                if (parser.Peek() == ')')
                {
                    string param = paranthesisStack.Pop();
                    while (param != "(")
                    {
                        values.Add(param);
                        param = paranthesisStack.Pop();
                    }
                    paranthesisCount--;
                    // Depth back at zero means this is the parenthesis that closes the call;
                    // breaking before the advance leaves the cursor on it.
                    if (paranthesisCount == 0)
                    {
                        break;
                    }
                }
                parser.MoveAhead();
                parser.MovePastWhiteSpace();
            }
            // Position + 1 makes the span take in the closing parenthesis under the cursor; if the
            // text ends before the parentheses balance, the span runs to wherever the scan
            // stopped.
            finalExpressions.Add(parser.Extract(startPosition, parser.Position + 1));
        }

        /// <summary>
        /// Parser of if function and keyword and If it return True
        /// </summary>
        public string ParserSymbolTokenForIfStatement(ExpressionParser parser)
        {
            // Reads the next name made of letters, digits, '_' and character 127, first skipping
            // any other characters; startPosition moves along with the skipped ones, so they are
            // not in the result. The cursor is left just after the name, for example on the '(' of
            // "IF(", which is where ParseParameters expects it.
            int startPosition = parser.Position;
            // At '[' nothing is read and the cursor does not move, so an empty string comes back
            // and the caller has to step past the bracket itself, as ReplaceIfFunctionWithKeyword
            // does.
            if (parser.Peek() != '[')
            {
                while (parser.Peek() != '_' && parser.Peek() != 127 && !char.IsLetterOrDigit(parser.Peek()))
                {
                    startPosition++;
                    parser.MoveAhead();
                }
                while (char.IsLetterOrDigit(parser.Peek()) || parser.Peek() == '_' || parser.Peek() == 127)
                {
                    parser.MoveAhead();
                }
            }
            return parser.Extract(startPosition, parser.Position);
        }

        /// <summary>
        /// Parser of Aggregate Function and keyword.
        /// </summary>
        public string ParseSymbolTokenForAggregate(ExpressionParser parser)
        {
            // Unlike the IF reader this one skips nothing: when the cursor is not on a name
            // character it returns an empty string without moving, and each caller advances the
            // cursor itself. Character 127 counts as part of a name, so placeholders made by
            // CustomizeSingleQuoteValues read as whole tokens.
            int startPosition = parser.Position;
            if (parser.Peek() != '[')
            {
                // Move past the symbol token.
                while (char.IsLetterOrDigit(parser.Peek()) || parser.Peek() == '_' || parser.Peek() == 127)
                {
                    parser.MoveAhead();
                }
            }
            return parser.Extract(startPosition, parser.Position);
        }
        /// <summary>
        /// Split Date name and date part functions.
        /// </summary>
        public List<string> TokenizeDateNameAndDatePartFunctions(string expression)
        {
            // Same scan as TokenizeIfFunction for DATENAME( and DATEPART(, each matched letter by
            // letter without regard to case and with the '(' required right after the name.
            ExpressionParser parser = new ExpressionParser(expression);
            List<string> finalExpressions = new List<string>();
            while (!parser.EndOfText)
            {
                if (parser.Peek().ToString().ToUpper(CultureInfo.CurrentCulture) == "D")
                {
                    if (parser.Peek(1).ToString().ToUpper(CultureInfo.CurrentCulture) == "A")
                    {
                        if (parser.Peek(2).ToString().ToUpper(CultureInfo.CurrentCulture) == "T")
                        {
                            if (parser.Peek(3).ToString().ToUpper(CultureInfo.CurrentCulture) == "E")
                            {
                                if (parser.Peek(4).ToString().ToUpper(CultureInfo.CurrentCulture) == "N")
                                {
                                    if (parser.Peek(5).ToString().ToUpper(CultureInfo.CurrentCulture) == "A")
                                    {
                                        if (parser.Peek(6).ToString().ToUpper(CultureInfo.CurrentCulture) == "M")
                                        {
                                            if (parser.Peek(7).ToString().ToUpper(CultureInfo.CurrentCulture) == "E")
                                            {
                                                if (parser.Peek(8).ToString().ToUpper(CultureInfo.CurrentCulture) == "(")
                                                {
                                                    // No continue here: control drops to the DATEPART
                                                    // test, which fails on the ')' the helper stopped
                                                    // on, and the common advance below steps over it, so
                                                    // the effect matches the continue in the DATEPART
                                                    // branch.
                                                    LeftAndRightFunctionParameters(parser, finalExpressions);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (parser.Peek().ToString().ToUpper(CultureInfo.CurrentCulture) == "D")
                {
                    if (parser.Peek(1).ToString().ToUpper(CultureInfo.CurrentCulture) == "A")
                    {
                        if (parser.Peek(2).ToString().ToUpper(CultureInfo.CurrentCulture) == "T")
                        {
                            if (parser.Peek(3).ToString().ToUpper(CultureInfo.CurrentCulture) == "E")
                            {
                                if (parser.Peek(4).ToString().ToUpper(CultureInfo.CurrentCulture) == "P")
                                {
                                    if (parser.Peek(5).ToString().ToUpper(CultureInfo.CurrentCulture) == "A")
                                    {
                                        if (parser.Peek(6).ToString().ToUpper(CultureInfo.CurrentCulture) == "R")
                                        {
                                            if (parser.Peek(7).ToString().ToUpper(CultureInfo.CurrentCulture) == "T")
                                            {
                                                if (parser.Peek(8).ToString().ToUpper(CultureInfo.CurrentCulture) == "(")
                                                {
                                                    LeftAndRightFunctionParameters(parser, finalExpressions);
                                                    continue;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                parser.MoveAhead();
                parser.MovePastWhiteSpace();
            }
            return finalExpressions;
        }
        /// <summary>
        /// Find out parameters in functions. 
        /// </summary>
        public List<string> ParseParameters(ExpressionParser parser)
        {
            // The caller must leave the cursor on the opening parenthesis; this step moves past
            // it. For "(a, f(b,c), d)" the result is "a", " f(b,c)" and " d": only commas at depth
            // one split, and spaces after a comma stay in the argument because this scan does not
            // skip whitespace.
            parser.MoveAhead();

            List<string> values = new List<string>();
            // An empty list such as "()" skips the loop and yields no arguments, apart from any
            // trailing text added below.
            if (parser.Peek() != ')')
            {
                int innerStarPosition = parser.Position;
                // Depth starts at one for the parenthesis already passed; each nested '(' raises
                // it and each ')' lowers it.
                int paranthesisCount = 1;
                while (!parser.EndOfText)
                {
                    // Two commas side by side at any depth raise the multiple-commas message; the
                    // test reads the raw previous character, so ", ," with a space between is not
                    // caught here.
                    if (parser.Position - 1 >= 0 && parser.Text[parser.Position - 1] == ',' && parser.Peek() == ',')
                    {
                        throw new InvalidEvaluationException(ErrMultipleCommas);
                    }
                    if (parser.Peek() == ',' && paranthesisCount == 1)
                    {
                        if (this.OperationType == OperationType.Validation)
                        {
                            values.Add(EvaluateParameter(parser, innerStarPosition));
                        }
                        else
                        {
                            values.Add(EvaluateParameter(parser, innerStarPosition));
                        }
                        // The next argument begins just after the comma.
                        innerStarPosition = parser.Position + 1;
                    }
                    if (parser.Peek() == ')')
                    {
                        paranthesisCount--;
                        if (paranthesisCount == 0)
                        {
                            // The parenthesis that closes the call ends the last argument; the
                            // cursor stays on it for the check below.
                            values.Add(EvaluateParameter(parser, innerStarPosition));
                            break;
                        }
                    }
                    if (parser.Peek() == '(')
                    {
                        paranthesisCount++;
                    }
                    parser.MoveAhead();
                }
            }
            // Reaching the end of the text before the depth returns to zero leaves the cursor off
            // a ')', which raises the missing-parenthesis message.
            if (parser.Peek() != ')')
            {
                throw new InvalidEvaluationException(ErrClosingParenthesisExpected);
            }
            // Text after the closing parenthesis is appended as one extra element, so "IF(a,b,c) +
            // 1" gives four entries; ReplaceIfFunctionWithKeyword uses this to carry that tail
            // along.
            parser.MoveAhead();
            if (!parser.EndOfText)
            {
                values.Add(EvaluateParameter(parser));
            }
            return values;
        }

        /// <summary>
        /// Takes the text from the cursor with the Remaining count, used for the tail after a call.
        /// </summary>
        private string EvaluateParameter(ExpressionParser parser)
        {
            return parser.ExtractValue(parser.Position, parser.Remaining);
        }

        /// <summary>
        /// Returns the argument text from paramStart up to the cursor.
        /// </summary>
        private string EvaluateParameter(ExpressionParser parser, int paramStart)
        {
            try
            {
              return parser.Extract(paramStart, parser.Position);
            }
            catch (InvalidEvaluationException ex)
            {
                // The column is shifted by the argument's start so it points into the whole
                // expression, and throw rethrows the same exception with its stack trace.
                ex.Column += paramStart;

                throw;
            }
        }

        /// <summary>
        /// Find out inner aggregate function in funcitons.
        /// </summary>
        public List<string> FindInnerFunctions(string expression, string functionType)
        {
            // Lists each call to the function named by functionType, compared by whole name
            // without regard to case, so a longer name such as MYSUM does not match SUM. A call
            // nested inside another call of the same name is part of the outer span and is not
            // listed again.
            List<string> values = new List<string>();
            ExpressionParser parser = new ExpressionParser(expression);
            string dimensionValue;
            while (!parser.EndOfText)
            {
                int startPosition = parser.Position;
                // Reads a whole name from the cursor; an empty result means the cursor is on some
                // other character.
                dimensionValue = ParseSymbolTokenForAggregate(parser);
                List<string> finalExpressions = new List<string>();
                Stack<string> paranthesisStack = new Stack<string>();
                int paranthesisCount = 0;
                if (dimensionValue.ToUpper(CultureInfo.CurrentCulture).Equals(functionType,
                    StringComparison.CurrentCultureIgnoreCase))
                {
                    // Walks from the end of the name to the parenthesis that closes the call,
                    // counting depth the same way as LeftAndRightFunctionParameters.
                    while (!parser.EndOfText)
                    {
                        if (parser.Peek() == '(')
                        {
                            paranthesisStack.Push(parser.Peek().ToString(CultureInfo.InvariantCulture));
                            paranthesisCount++;
                        }
                        if (parser.Peek() == ')')
                        {
                            dimensionValue = paranthesisStack.Pop();
                            while (dimensionValue != "(")
                            {
                                finalExpressions.Add(dimensionValue);
                                dimensionValue = paranthesisStack.Pop();
                            }
                            paranthesisCount--;
                            if (paranthesisCount == 0)
                                break;
                        }
                        parser.MoveAhead();
                        parser.MovePastWhiteSpace();
                    }
                    // The span runs from the first letter of the name to the closing parenthesis
                    // inclusive; the outer loop then continues from that parenthesis.
                    values.Add(parser.Extract(startPosition, parser.Position + 1));
                }
                else
                {
                    // After a non-matching name the cursor is on a character that cannot belong to
                    // a name, so stepping over it loses nothing; after an empty token this step is
                    // what moves the scan forward.
                    parser.MoveAhead();
                    parser.MovePastWhiteSpace();
                }
            }
            return values;
        }

        /// <summary>
        /// Replaces StartsWith, EndsWith and Contains functions with conditions.
        /// </summary>
        public string GetStartsWithEndsWithAndContainsConditionExpression(string tempExpression)
        {
            // Each distinct call is converted once and then every copy in the text is replaced,
            // because Dictionary.Add throws on a repeated key. For "STARTSWITH(name,'A%')" the
            // text becomes "CASE WHEN name LIKE 'A%' THEN 'true' ELSE 'false' END"; the pattern
            // argument is used as written, with no wildcards added on this path.
            Dictionary<string, string> functionConditionMapping = new Dictionary<string, string>();
            List<string> finalExpressions = TokenizeStartsWithEndsWithContainsFunctions(tempExpression);
            for (int i = 0; i < finalExpressions.Count; i++)
            {
                if (!functionConditionMapping.Keys.Contains(finalExpressions[i]))
                    functionConditionMapping.Add(finalExpressions[i], ReplaceStartsWithEndsWithAndContainsFunctionWithKeyword(finalExpressions[i]));
            }
            foreach (KeyValuePair<string, string> values in functionConditionMapping)
            {
                // string.Replace changes every occurrence, so repeats of one call need no separate
                // pass.
                tempExpression = tempExpression.Replace(values.Key, values.Value);
            }
            return tempExpression;
        }
        /// <summary>
        /// Split startsWith, endsWith, contains functions.
        /// </summary>
        public List<string> TokenizeStartsWithEndsWithContainsFunctions(string expression)
        {
            // Same scan as the other tokenizers for STARTSWITH(, ENDSWITH( and CONTAINS(, each
            // matched letter by letter without regard to case and with the '(' required right
            // after the name.
            ExpressionParser parser = new ExpressionParser(expression);
            List<string> finalExpressions = new List<string>();
            while (!parser.EndOfText)
            {
                if (parser.Peek().ToString().ToUpper(CultureInfo.CurrentCulture) == "S")
                {
                    if (parser.Peek(1).ToString().ToUpper(CultureInfo.CurrentCulture) == "T")
                    {
                        if (parser.Peek(2).ToString().ToUpper(CultureInfo.CurrentCulture) == "A")
                        {
                            if (parser.Peek(3).ToString().ToUpper(CultureInfo.CurrentCulture) == "R")
                            {
                                if (parser.Peek(4).ToString().ToUpper(CultureInfo.CurrentCulture) == "T")
                                {
                                    if (parser.Peek(5).ToString().ToUpper(CultureInfo.CurrentCulture) == "S")
                                    {
                                        if (parser.Peek(6).ToString().ToUpper(CultureInfo.CurrentCulture) == "W")
                                        {
                                            if (parser.Peek(7).ToString().ToUpper(CultureInfo.CurrentCulture) == "I")
                                            {
                                                if (parser.Peek(8).ToString().ToUpper(CultureInfo.CurrentCulture) == "T")
                                                {
                                                    if (parser.Peek(9).ToString().ToUpper(CultureInfo.CurrentCulture) == "H")
                                                    {
                                                        if (parser.Peek(10).ToString().ToUpper(CultureInfo.CurrentCulture) == "(")
                                                        {
                                                            // Without continue, the ENDSWITH and CONTAINS tests
                                                            // run next on the ')' the helper stopped on and
                                                            // fail, so the common advance moves past it.
                                                            LeftAndRightFunctionParameters(parser, finalExpressions);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (parser.Peek().ToString().ToUpper(CultureInfo.CurrentCulture) == "E")
                {
                    if (parser.Peek(1).ToString().ToUpper(CultureInfo.CurrentCulture) == "N")
                    {
                        if (parser.Peek(2).ToString().ToUpper(CultureInfo.CurrentCulture) == "D")
                        {
                            if (parser.Peek(3).ToString().ToUpper(CultureInfo.CurrentCulture) == "S")
                            {
                                if (parser.Peek(4).ToString().ToUpper(CultureInfo.CurrentCulture) == "W")
                                {
                                    if (parser.Peek(5).ToString().ToUpper(CultureInfo.CurrentCulture) == "I")
                                    {
                                        if (parser.Peek(6).ToString().ToUpper(CultureInfo.CurrentCulture) == "T")
                                        {
                                            if (parser.Peek(7).ToString().ToUpper(CultureInfo.CurrentCulture) == "H")
                                            {
                                                if (parser.Peek(8).ToString().ToUpper(CultureInfo.CurrentCulture) == "(")
                                                {
                                                    LeftAndRightFunctionParameters(parser, finalExpressions);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (parser.Peek().ToString().ToUpper(CultureInfo.CurrentCulture) == "C")
                {
                    if (parser.Peek(1).ToString().ToUpper(CultureInfo.CurrentCulture) == "O")
                    {
                        if (parser.Peek(2).ToString().ToUpper(CultureInfo.CurrentCulture) == "N")
                        {
                            if (parser.Peek(3).ToString().ToUpper(CultureInfo.CurrentCulture) == "T")
                            {
                                if (parser.Peek(4).ToString().ToUpper(CultureInfo.CurrentCulture) == "A")
                                {
                                    if (parser.Peek(5).ToString().ToUpper(CultureInfo.CurrentCulture) == "I")
                                    {
                                        if (parser.Peek(6).ToString().ToUpper(CultureInfo.CurrentCulture) == "N")
                                        {
                                            if (parser.Peek(7).ToString().ToUpper(CultureInfo.CurrentCulture) == "S")
                                            {
                                                if (parser.Peek(8).ToString().ToUpper(CultureInfo.CurrentCulture) == "(")
                                                {
                                                    LeftAndRightFunctionParameters(parser, finalExpressions);
                                                    // The cursor resumes on the closing parenthesis, and
                                                    // the advance on the next pass steps over it.
                                                    continue;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                parser.MoveAhead();
                parser.MovePastWhiteSpace();
            }
            return finalExpressions;
        }
        /// <summary>
        /// Function that splits the left functions.
        /// </summary>
        public List<string> TokenzieLeftFunction(string expression)
        {
            // Lists LEFT( calls, the name in any case and followed directly by '(', each as the
            // span from the L to the matching ')'.
            ExpressionParser parser = new ExpressionParser(expression);
            List<string> finalExpressions = new List<string>();
            while (!parser.EndOfText)
            {
                if (parser.Peek().ToString().ToUpper(CultureInfo.CurrentCulture) == "L")
                {
                    if (parser.Peek(1).ToString().ToUpper(CultureInfo.CurrentCulture) == "E")
                    {
                        if (parser.Peek(2).ToString().ToUpper(CultureInfo.CurrentCulture) == "F")
                        {
                            if (parser.Peek(3).ToString().ToUpper(CultureInfo.CurrentCulture) == "T"
                                && parser.Peek(4) == '(')
                            {
                                LeftAndRightFunctionParameters(parser, finalExpressions);
                                continue;
                            }
                        }
                    }
                }
                parser.MoveAhead();
                parser.MovePastWhiteSpace();
            }
            return finalExpressions;
        }

        /// <summary>
        /// Function that splits the right functions.
        /// </summary>
        public List<string> TokenzieRightFunction(string expression)
        {
            // Lists RIGHT( calls in the same way as TokenzieLeftFunction does for LEFT.
            ExpressionParser parser = new ExpressionParser(expression);
            List<string> finalExpressions = new List<string>();
            while (!parser.EndOfText)
            {
                if (parser.Peek().ToString().ToUpper(CultureInfo.CurrentCulture) == "R")
                {
                    if (parser.Peek(1).ToString().ToUpper(CultureInfo.CurrentCulture) == "I")
                    {
                        if (parser.Peek(2).ToString().ToUpper(CultureInfo.CurrentCulture) == "G")
                        {
                            if (parser.Peek(3).ToString().ToUpper(CultureInfo.CurrentCulture) == "H")
                            {
                                if (parser.Peek(4).ToString().ToUpper(CultureInfo.CurrentCulture) == "T"
                                    && parser.Peek(5) == '(')
                                {
                                    LeftAndRightFunctionParameters(parser, finalExpressions);
                                    continue;
                                }
                            }
                        }
                    }
                }
                parser.MoveAhead();
                parser.MovePastWhiteSpace();
            }
            return finalExpressions;
        }

        /// <summary>
        /// Replace StartsWith, EndsWith and Contains functions with keywords.
        /// </summary>
        private string ReplaceStartsWithEndsWithAndContainsFunctionWithKeyword(string p)
        {
            // p is a single call taken from TokenizeStartsWithEndsWithContainsFunctions, so one
            // pass normally consumes it: the name token leaves the cursor on '(' for
            // ParseParameters, which ends past the closing parenthesis.
            ExpressionParser parser = new ExpressionParser(p);
            string condition = string.Empty;
            while (!parser.EndOfText)
            {
                string functionvalue = ParseSymbolTokenForAggregate(parser);
                List<string> parameters = ParseParameters(parser);
                // Exactly two entries means two arguments and no trailing text; any other count
                // leaves condition empty, and the caller then replaces that call with an empty
                // string.
                if (parameters.Count == 2)
                {
                    // All three names produce the same CASE WHEN ... LIKE text, so what each one
                    // matches is set only by the pattern in the second argument.
                    switch (functionvalue.ToUpper(CultureInfo.CurrentCulture))
                    {
                        case "STARTSWITH":
                            condition = "CASE WHEN " + parameters[0] + " LIKE " + parameters[1] + " THEN 'true' ELSE 'false' END";
                            break;
                        case "ENDSWITH":
                            condition = "CASE WHEN " + parameters[0] + " LIKE " + parameters[1] + " THEN 'true' ELSE 'false' END";
                            break;
                        case "CONTAINS":
                            condition = "CASE WHEN " + parameters[0] + " LIKE " + parameters[1] + " THEN 'true' ELSE 'false' END";
                            break;
                    }
                }
                // Lets the loop move on if text remains after the call.
                parser.MovePastWhiteSpace();
                parser.MoveAhead();
            }
            return condition;
        }
        /// <summary>
        /// Find out whether condition for the expression
        /// </summary>
        public List<string> GetDivideByZeroCondition(string tempExpression)
        {
            // Collects divisors: after each '/', the text up to the end, up to an unmatched ')',
            // or up to the ')' that brings the depth back to zero after a '(' met on the way. For
            // "a/(b+c)*d" that is "(b+c)", for "a/b*(c+d)" it is "b*(c+d)" and for "a/b + c" it is
            // "b + c"; each entry comes back with a leading '/'.
            ExpressionParser parser = new ExpressionParser(tempExpression);
            List<string> conditionExpression = new List<string>();
            List<string> resultantExpression = new List<string>();
            while (!parser.EndOfText)
            {
                if (parser.Peek().ToString().Equals("/"))
                {
                    parser.MoveAhead();
                    parser.MovePastWhiteSpace();
                    List<string> finalExpressions = new List<string>();
                    Stack<string> paranthesisStack = new Stack<string>();
                    // The divisor starts after the slash and any whitespace after it.
                    int startPosition = parser.Position;
                    int paranthesisCount = 0;
                    while (!parser.EndOfText)
                    {
                        if (parser.Peek().ToString() == ")")
                        {
                            // A ')' at depth zero belongs to a group that encloses the division,
                            // so the divisor stops before it.
                            if (paranthesisCount == 0)
                                break;
                            string param = paranthesisStack.Pop();
                            while (param != "(")
                            {
                                finalExpressions.Add(param);
                                param = paranthesisStack.Pop();
                            }
                            paranthesisCount--;
                            // The group opened after the slash is closed; stepping past its ')'
                            // makes the span include it.
                            if (paranthesisCount == 0)
                            {
                                parser.MoveAhead();
                                break;
                            }
                        }
                        else if (parser.Peek().ToString(CultureInfo.InvariantCulture) == "(")
                        {
                            paranthesisStack.Push(parser.Peek().ToString(CultureInfo.InvariantCulture));
                            paranthesisCount++;
                        }
                        else if (parser.Peek().ToString(CultureInfo.InvariantCulture) == "/")
                        {
                            // A further slash inside the divisor is handled by a recursive call on
                            // the text from this slash on; that text starts with '/', so the
                            // result has at least one entry, the first being the inner divisor,
                            // while the outer divisor keeps the inner slash. For "a/b/c" the outer
                            // divisor is "b/c" and the inner one "c", so the method returns "/b/c"
                            // and "/c".
                            List<string> innerConditionExpressions = GetDivideByZeroCondition(parser.Extract(parser.Position, parser.Text.Length));
                            conditionExpression.Add(innerConditionExpressions[0]);
                        }
                        parser.MoveAhead();
                        parser.MovePastWhiteSpace();
                    }
                    // The span runs from the divisor's start to wherever the scan stopped.
                    resultantExpression.Add(parser.Extract(startPosition, parser.Position));
                }
                else
                {
                    parser.MoveAhead();
                    parser.MovePastWhiteSpace();
                }
            }
            // Inner divisors already carry a '/' from the recursive call; it is removed here so
            // the loop below gives every entry exactly one.
            for (int i = 0; i < conditionExpression.Count; i++)
            {
                resultantExpression.Add(conditionExpression[i].Remove(0, 1));
            }
            for (int i = 0; i < resultantExpression.Count; i++)
            {
                resultantExpression[i] = "/" + resultantExpression[i];
            }
            return resultantExpression;
        }
        /// <summary>
        /// For each '/', looks left for its dividend. Once a ')' is met on the walk left, the walk
        /// stops at the '(' that balances it and the text from there to the slash is taken; when no
        /// ')' is met, the whole text before the slash is taken, but only if it contains both or
        /// neither of '(' and ')' and parses as a decimal. For "10/x" the list gets "10"; "y+10/x"
        /// adds nothing, because "y+10" is not a number.
        /// </summary>
        public List<string> FindParameter(string tempExpression)
        {
            List<string> values = new List<string>();
            ExpressionParser parser = new ExpressionParser(tempExpression);
            string dimensionValue;
            while (!parser.EndOfText)
            {
                int startPosition = parser.Position;
                // Reads a name; the cursor then sits on the next non-name character, which is
                // tested for a slash below.
                dimensionValue = ParseSymbolTokenForAggregate(parser);
                List<string> finalExpressions = new List<string>();
                Stack<string> paranthesisStack = new Stack<string>();
                int paranthesisCount = 0;
                bool isBackStatement = false;
                if (parser.Peek().ToString().Equals("/"))
                {
                    int denominatorEndPosition = parser.Position;
                    // Walks left one character at a time, skipping whitespace, until the start of
                    // the text or the '(' that balances the depth.
                    while (!parser.StartOfText)
                    {
                        if (parser.BeforeChar() == ')')
                        {
                            paranthesisStack.Push(parser.BeforeChar().ToString(CultureInfo.InvariantCulture));
                            paranthesisCount++;
                            isBackStatement = true;
                        }
                        else if (parser.BeforeChar() == '(' && isBackStatement && paranthesisStack.Count!=0)
                        {
                            // The stack holds only ")" entries, so a single pop matches this '(';
                            // depth zero ends the walk with the cursor at that group.
                            dimensionValue = paranthesisStack.Pop();
                            while (dimensionValue != ")")
                            {
                                finalExpressions.Add(dimensionValue);
                                dimensionValue = paranthesisStack.Pop();
                            }
                            paranthesisCount--;
                            if (paranthesisCount == 0)
                                break;
                        }
                        if (parser.Position > 0)
                        {
                            parser.MoveBehind();
                            if (parser.Position > 0)
                                parser.MoveBackWhiteSpace();
                        }
                    }
                    // The extracted text runs from where the walk stopped to the slash.
                    if (isBackStatement)
                    {
                        values.Add(parser.Extract(parser.Position, startPosition));
                    }
                    else
                    {
                        // No ')' was met, so the walk reached the start and the candidate is
                        // everything before the slash.
                        string displayText = parser.Extract(parser.Position, denominatorEndPosition);
                        bool isOpeningBracket = displayText.Contains("(");
                        bool isClosingBracket = displayText.Contains(")");
                        if (isOpeningBracket && isClosingBracket || !isOpeningBracket && !isClosingBracket)
                        {
                            decimal decimalvalue;
                            {
                                // decimal.TryParse with no format provider uses the current
                                // culture, so which separators are accepted depends on the
                                // thread's culture.
                                if (decimal.TryParse(parser.Extract(parser.Position, denominatorEndPosition), out decimalvalue))
                                {
                                    values.Add(parser.Extract(parser.Position, denominatorEndPosition));
                                }
                            }
                        }
                    }
                    // The walk moved the cursor left; this puts it just past the slash so the
                    // forward scan resumes there and each slash is handled once.
                    parser.Position = denominatorEndPosition + 1;
                }
                else
                {
                    parser.MoveAhead();
                    parser.MovePastWhiteSpace();
                }
            }
            return values;
        }

        public string CustomizeSingleQuoteValues(string expression, string defaultText, Dictionary<string, string> singleQuoteMapping)
        {
            singleQuoteMapping.Clear();
            // Wildcards are added to the literal arguments of these calls first, so the literals
            // collected below already hold their % signs.
            if (expression.ToUpper(CultureInfo.CurrentCulture).Contains("STARTSWITH(") || expression.ToUpper(CultureInfo.CurrentCulture).Contains("ENDSWITH(")
                    || expression.ToUpper(CultureInfo.CurrentCulture).Contains("CONTAINS("))
            {
                expression = TokenizeStartsEndsContainsConditions(expression);
            }
            // Literals are listed in order of appearance, repeats included; the mapping check
            // gives each distinct one a single placeholder.
            List<string> finalExpressions = TokenizeSingleQuotes(expression);
            for (int i = 0; i < finalExpressions.Count; i++)
            {
                if (!singleQuoteMapping.Keys.Contains("'" + finalExpressions[i] + "'"))
                {
                    // The compound assignment grows defaultText before it is used as both the map
                    // value and the replacement, and Replace swaps every copy of the literal at
                    // once.
                    singleQuoteMapping.Add("'" + finalExpressions[i] + "'", defaultText += "\u007F");
                    expression = expression.Replace("'" + finalExpressions[i] + "'", defaultText);
                }
                else
                    expression = expression.Replace("'" + finalExpressions[i] + "'", defaultText);
            }
            return expression;
        }
        /// <summary>
        /// Turns the first IF call found into CASE WHEN text and returns that together with any
        /// text after the call; text before the IF is not part of the result. IF(x&gt;0,'p','n')
        /// gives " CASE WHEN (x&gt;0) THEN ('p') ELSE ('n') END "; with two arguments the THEN part
        /// is missing, and when no IF is found the input comes back unchanged.
        /// </summary>
        public string ReplaceIfFunctionWithKeyword(string expression)
        {
            ExpressionParser parser = new ExpressionParser(expression.Trim());
            while (!parser.EndOfText)
            {
                // Skips any non-name characters and reads the next name; the cursor then sits
                // right after it, on the '(' when the name is IF.
                string functionValue = ParserSymbolTokenForIfStatement(parser);
                if (functionValue.ToUpper(CultureInfo.CurrentCulture) == "IF")
                {
                    string ifExpression = string.Empty;
                    string temp = string.Empty;
                    List<string> parameters = ParseParameters(parser);
                    for (int i = 0; i < parameters.Count; i++)
                    {
                        // Up to three entries: the first is the condition, the last the ELSE value
                        // and any middle one the THEN value.
                        if (parameters.Count <= 3)
                        {
                            // An argument that itself starts with IF is converted recursively
                            // before being wrapped.
                            if (parameters[i].ToUpper(CultureInfo.CurrentCulture).Trim().StartsWith("IF", StringComparison.CurrentCultureIgnoreCase))
                                temp = i == 0 ? " CASE WHEN (" + ReplaceIfFunctionWithKeyword(parameters[i]) + ")" : i == parameters.Count - 1 ? " ELSE (" + ReplaceIfFunctionWithKeyword(parameters[i]) + ") END " : " THEN (" + ReplaceIfFunctionWithKeyword(parameters[i]) + ")";
                            else
                                temp = i == 0 ? " CASE WHEN (" + parameters[i] + ")" : i == parameters.Count - 1 ? " ELSE (" + parameters[i] + ") END " : " THEN (" + parameters[i] + ")";
                        }
                        else
                        {
                            // More than three arguments: the second-to-last is ELSE, the third-to-last
                            // is THEN, and the others are appended as they are.
                            if (parameters[i].ToUpper(CultureInfo.CurrentCulture).Trim().StartsWith("IF", StringComparison.CurrentCultureIgnoreCase))
                                temp = i == 0 ? " CASE WHEN (" + ReplaceIfFunctionWithKeyword(parameters[i]) + ")" : i == parameters.Count - 2 ? " ELSE (" + ReplaceIfFunctionWithKeyword(parameters[i]) + ") END " : (i == parameters.Count - 3 ? (" THEN (" + ReplaceIfFunctionWithKeyword(parameters[i]) + ")") : (" " + ReplaceIfFunctionWithKeyword(parameters[i])));
                            else
                                temp = i == 0 ? " CASE WHEN (" + parameters[i] + ")" : i == parameters.Count - 2 ? " ELSE (" + parameters[i] + ") END " : (i == parameters.Count - 3 ? (" THEN (" + parameters[i] + ")") : (" " + parameters[i]));
                        }

                        // Pieces are joined in argument order; with a tail from ParseParameters,
                        // as in "IF(a,b,c) + 1", the four entries give CASE WHEN (a), THEN (b),
                        // ELSE (c) END and then the tail.
                        ifExpression += temp;
                    }
                    // An IF( still present came from an argument that does not start with IF, such
                    // as "1 + IF(...)"; the recursive call walks past the converted words to that
                    // IF and returns it converted along with what follows, and the prefix before
                    // it is kept here.
                    if (ifExpression.Contains("IF("))
                    {
                        string ifExpressionValue = ifExpression;
                        ifExpression = ifExpressionValue.Substring(0, ifExpressionValue.IndexOf("IF(")) + " " + ReplaceIfFunctionWithKeyword(ifExpression);
                    }
                    // Any IF( still left is replaced by a bare opening parenthesis.
                    return ifExpression.Replace("IF(", " (");
                }
                // The name reader does not move at '[', so the cursor steps over the bracket here
                // to keep the loop advancing.
                if (parser.Peek() == '[')
                    parser.MoveAhead();
                parser.MovePastWhiteSpace();
            }
            return expression;
        }

        /// <summary>
        /// Pairs single quotes strictly in order of appearance and lists the text between each pair
        /// without the quotes; there is no escape handling, and a final unpaired quote yields
        /// nothing.
        /// </summary>
        private static List<string> TokenizeSingleQuotes(string expression)
        {
            ExpressionParser parser = new ExpressionParser(expression);
            List<string> finalExpressions = new List<string>();
            int quoteCount = 0;
            int starPosition = 0;
            while (!parser.EndOfText)
            {
                if (parser.Peek() == '\'')
                {
                    quoteCount++;
                    if (quoteCount == 1)
                        starPosition = parser.Position;
                    else if (quoteCount == 2)
                    {
                        finalExpressions.Add(parser.Extract(starPosition + 1, parser.Position));
                        quoteCount = 0;
                    }
                    parser.MoveAhead();
                    parser.MovePastWhiteSpace();
                }
                else
                {
                    parser.MoveAhead();
                    parser.MovePastWhiteSpace();
                }
            }
            return finalExpressions;
        }

        /// <summary>
        /// Same map-then-replace pattern as GetStartsWithEndsWithAndContainsConditionExpression,
        /// but each call keeps its form and only its quoted pattern gains LIKE wildcards.
        /// </summary>
        private string TokenizeStartsEndsContainsConditions(string expression)
        {
            Dictionary<string, string> FunctionConditionMapping = new Dictionary<string, string>();
            List<string> finalExpressions = TokenizeStartsWithEndsWithContainsFunctions(expression);
            for (int i = 0; i < finalExpressions.Count; i++)
            {
                if (!FunctionConditionMapping.Keys.Contains(finalExpressions[i]))
                    FunctionConditionMapping.Add(finalExpressions[i], ReplaceFunctionsWithKeyword(finalExpressions[i]));
            }
            foreach (KeyValuePair<string, string> values in FunctionConditionMapping)
            {
                expression = expression.Replace(values.Key, values.Value);
            }
            return expression;
        }

        /// <summary>
        /// For STARTSWITH(name, 'ab') the second argument " 'ab'" loses its quotes and space, and
        /// 'ab' is replaced by 'ab%', giving STARTSWITH(name, 'ab%'); ENDSWITH gives '%ab' and
        /// CONTAINS '%ab%'. A call without exactly two arguments comes back unchanged.
        /// </summary>
        private string ReplaceFunctionsWithKeyword(string p)
        {
            ExpressionParser parser = new ExpressionParser(p);
            Dictionary<string, string> mapping = new Dictionary<string, string>();
            while (!parser.EndOfText)
            {
                // The name token leaves the cursor on '(' for ParseParameters.
                string functionValue = ParseSymbolTokenForAggregate(parser);
                List<string> parameters = ParseParameters(parser);
                if (parameters.Count == 2)
                {
                    if (functionValue.ToUpper(CultureInfo.CurrentCulture).Equals("STARTSWITH", StringComparison.CurrentCultureIgnoreCase))
                    {
                        // Quotes are stripped so the bare value can be quoted again with % signs;
                        // Trim removes the space ParseParameters keeps after the comma.
                        parameters[1] = parameters[1].Replace("'", string.Empty);
                        if (!mapping.Keys.Contains(parameters[1].Trim()))
                            mapping.Add("'" + parameters[1].Trim() + "'", "'" + parameters[1].Trim() + "%'");
                    }
                    if (functionValue.ToUpper(CultureInfo.CurrentCulture).Equals("ENDSWITH", StringComparison.CurrentCultureIgnoreCase))
                    {
                        parameters[1] = parameters[1].Replace("'", string.Empty);
                        if (!mapping.Keys.Contains(parameters[1].Trim()))
                            mapping.Add("'" + parameters[1].Trim() + "'", "'%" + parameters[1].Trim() + "'");
                    }
                    if (functionValue.ToUpper(CultureInfo.CurrentCulture).Equals("CONTAINS", StringComparison.CurrentCultureIgnoreCase))
                    {
                        parameters[1] = parameters[1].Replace("'", string.Empty);
                        if (!mapping.Keys.Contains(parameters[1].Trim()))
                            mapping.Add("'" + parameters[1].Trim() + "'", "'%" + parameters[1].Trim() + "%'");
                    }
                }
                parser.MovePastWhiteSpace();
                parser.MoveAhead();
            }
            // Rebuilds the call text with the widened literal in place of the original one.
            foreach (KeyValuePair<string, string> values in mapping)
            {
                p = p.Replace(values.Key, values.Value);
            }
            return p;
        }

    }
}

using System;

namespace Syncfusion.Dashboard.Core.DataSources.Expression
{
    /// <summary>
    /// A cursor over expression text: reads characters at, ahead of and before the current
    /// position, moves forwards and backwards, and cuts out parts of the text.
    /// </summary>
    public class ExpressionParser
    {
        public ExpressionParser(string text)
        {
            this.Text = text ?? string.Empty;
        }

        /// <summary>
        /// Gets the text being parsed.
        /// </summary>
        public string Text { get; }

        /// <summary>
        /// Gets or sets the index of the current character.
        /// </summary>
        public int Position { get; set; }

        public bool EndOfText => this.Position >= this.Text.Length;

        public bool StartOfText => this.Position <= 0;

        /// <summary>
        /// Gets the number of characters from the current position to the end.
        /// </summary>
        public int Remaining => Math.Max(this.Text.Length - this.Position, 0);

        /// <summary>
        /// Returns the character <paramref name="ahead"/> places after the current one, or '\0' outside the text.
        /// </summary>
        public char Peek(int ahead = 0)
        {
            int pos = this.Position + ahead;
            return pos >= 0 && pos < this.Text.Length ? this.Text[pos] : '\0';
        }

        /// <summary>
        /// Returns the character before the current one, or '\0' at the start.
        /// </summary>
        public char BeforeChar() => this.Peek(-1);

        public void MoveAhead()
        {
            this.Position = Math.Min(this.Position + 1, this.Text.Length);
        }

        public void MoveBehind()
        {
            this.Position = Math.Max(this.Position - 1, 0);
        }

        public void MovePastWhiteSpace()
        {
            while (!this.EndOfText && char.IsWhiteSpace(this.Peek()))
            {
                this.MoveAhead();
            }
        }

        public void MoveBackWhiteSpace()
        {
            while (!this.StartOfText && char.IsWhiteSpace(this.Peek()))
            {
                this.MoveBehind();
            }
        }

        /// <summary>
        /// Returns the text from <paramref name="start"/> up to, not including, <paramref name="end"/>.
        /// </summary>
        public string Extract(int start, int end)
        {
            start = Math.Max(start, 0);
            end = Math.Min(end, this.Text.Length);
            return end > start ? this.Text.Substring(start, end - start) : string.Empty;
        }

        /// <summary>
        /// Returns <paramref name="length"/> characters from <paramref name="start"/>.
        /// </summary>
        public string ExtractValue(int start, int length) => this.Extract(start, start + length);
    }
}

using System;

namespace VL1.Helpers
{
    /// <summary>
    /// Splits text on a delimiter string, as a whole. Empty tokens are skipped, so ":" gives no
    /// tokens and "3::7:" gives "3" and "7".
    /// </summary>
    public class Tokenizer
    {
        private string[] tokens;
        private int position;

        public Tokenizer(string text, string delimiter)
        {
            string[] separators = { delimiter };
            tokens = text.Split(separators, StringSplitOptions.RemoveEmptyEntries);
            position = 0;
        }

        public bool HasMoreTokens()
        {
            return position < tokens.Length;
        }

        /// <summary>
        /// Throws when there are no more tokens.
        /// </summary>
        public string NextToken()
        {
            return tokens[position++];
        }
    }
}

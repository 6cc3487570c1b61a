/*
 * Sequential reader over a token array, consumed by ExecutionOptions.Deserialize.
 */
namespace Serialization
{
    class TokenReader
    {
        private string[] tokens;
        private int position;

        public TokenReader(string[] tokens)
        {
            this.tokens = tokens;
            position = 0;
        }

        /// <summary>
        /// Returns the current token and advances; reading past the end throws
        /// IndexOutOfRangeException.
        /// </summary>
        public string NextToken()
        {
            return tokens[position++];
        }
    }
}

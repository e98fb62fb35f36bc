namespace dalvitia.ncommons.utils
{
    using System;
    using System.Collections;
    using System.Text;

    /// <summary>
    /// General String utilities.
    /// </summary>
    public sealed class StringUtils
    {
        private enum ParseState
        {
            Looking, InQuote, InNormalChar
        }

        private StringUtils() {}

        /// <summary>
        /// Parses a string into a series of command line-like elements.
        ///
        /// The parsing process keys in on single and double quotes to
        /// aggregate multiple whitespace-separated substrings into a
        /// single element in the returned IList. Whitespace outside
        /// of quotes results in separate elements in the returned IList.
        /// Two side-by-side quote-delimited strings becomes two
        /// separate elements in the returned IList.
        /// </summary>
        /// <returns>
        /// An IList containing zero or more strings (which would
        /// otherwise be separated by whitespace)
        /// </returns>
        public static IList ParseArgs(String arguments)
        {
            IList retVal = new ArrayList();

            if (arguments != null) {
                ParseState currState = ParseState.Looking;
                // This value is never read, because entering InQuote always assigns quoteType
                // first.
                char quoteType = '"';           // Just a dummy value.
                int  len = arguments.Length;
                StringBuilder sb = new StringBuilder();

                for (int i=0; i < len; i++) {
                    char currChar = arguments[i];

                    switch (currState) {
                        case ParseState.Looking:
                            // A quote only opens an element at the start of a token. In ab"c d"
                            // the quote is kept as ordinary text, giving ab"c and d".
                            if ((currChar == '"') || (currChar == '\'')) {
                                quoteType = currChar;
                                currState = ParseState.InQuote;
                                continue;
                            }
                            if (Char.IsWhiteSpace(currChar)) {
                                continue;
                            } else {
                                sb.Append(currChar);
                                currState = ParseState.InNormalChar;
                            }
                            break;

                        case ParseState.InQuote:
                            if (currChar == quoteType) {
                                // A closing quote always ends the element, even when the quotes
                                // were empty. For example, "" x yields an empty string followed by
                                // x.
                                retVal.Add(sb.ToString());
                                sb.Length = 0;
                                currState = ParseState.Looking;
                            } else {
                                sb.Append(currChar);
                            }
                            break;

                        case ParseState.InNormalChar:
                            if (Char.IsWhiteSpace(currChar)) {
                                retVal.Add(sb.ToString());
                                sb.Length = 0;
                                currState = ParseState.Looking;
                            } else {
                                sb.Append(currChar);
                            }
                            break;
                    } // switch
                } // for

                // An unterminated quote still returns the text after it. For example, 'a b gives a
                // b. An empty quoted element at the very end, however, is already added when its
                // quote closes.
                if (sb.Length > 0) {
                    retVal.Add(sb.ToString());
                }
            }

            return retVal;
        }

        /// <summary>
        /// Removes the specified number of characters from the left hand side
        /// of the specified string.
        /// </summary>
        /// <param name="s">The string to modify.</param>
        /// <param name="len">The number of characters to remove.</param>
        /// <returns>The resulting string (for convenience sake).</returns>
        /// <exception cref="System.ArgumentNullException">When the string is null.</exception>
        public static String StripLeft(String s, int len)
        {
            if (s == null) {
                throw new ArgumentNullException("s");
            }
            // A len larger than the string length is clamped, so StripLeft("abc", 5) gives "". A
            // negative len throws from Remove.
            return s.Remove(0, len > s.Length ? s.Length : len);
        }

        /// <summary>
        /// Removes the specified number of characters from the right hand side of the specified string.
        /// </summary>
        /// <param name="s">The string to modify.</param>
        /// <param name="len">The number of characters to remove.</param>
        /// <returns>The resulting string (for convenience sake).</returns>
        /// <exception cref="System.ArgumentNullException">When the string is null.</exception>
        public static String StripRight(String s, int len)
        {
            if (s == null) {
                throw new ArgumentNullException("s");
            }

            // A len larger than the string length is clamped, so StripRight("abc", 5) gives "" and
            // StripRight("abcde", 2) gives "abc". A negative len makes the end index exceed the
            // length, and Substring throws.
            int startIdx = len > s.Length ? 0 : (s.Length - len);
            return s.Substring(0, startIdx);
        }
    }
}

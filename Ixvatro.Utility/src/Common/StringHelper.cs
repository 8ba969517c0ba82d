using System;
using System.Collections.Generic;

namespace Ixvatro.Utility.Common
{
    public static class StringHelper
    {
        /// <summary>
        /// Splits text at each delimiter outside a qualified (quoted) run. A piece wholly wrapped in
        /// qualifiers loses them; qualifiers inside a piece stay, so a later split can still see
        /// them. Empty pieces are dropped. Examples: <c>-s "a b.biml"</c> at " " with "\"" gives
        /// -s, a b.biml; <c>a='x;y';b</c> at ";" with "'" gives a='x;y', b.
        /// </summary>
        public static string[] SplitAndRemoveQualifiers(string text, string delimiter, string qualifier)
        {
            var result = new List<string>();
            if (string.IsNullOrEmpty(text))
            {
                return result.ToArray();
            }

            bool hasQualifier = !string.IsNullOrEmpty(qualifier);
            bool quoted = false;
            int start = 0;
            int i = 0;
            while (i <= text.Length)
            {
                if (i == text.Length || (!quoted && string.CompareOrdinal(text, i, delimiter, 0, delimiter.Length) == 0))
                {
                    AddPiece(result, text.Substring(start, i - start), qualifier);
                    i += i == text.Length ? 1 : delimiter.Length;
                    start = i;
                }
                else if (hasQualifier && string.CompareOrdinal(text, i, qualifier, 0, qualifier.Length) == 0)
                {
                    quoted = !quoted;
                    i += qualifier.Length;
                }
                else
                {
                    i++;
                }
            }

            return result.ToArray();
        }

        private static void AddPiece(List<string> result, string piece, string qualifier)
        {
            if (piece.Length == 0)
            {
                return;
            }

            if (!string.IsNullOrEmpty(qualifier) && piece.Length >= 2 * qualifier.Length
                && piece.StartsWith(qualifier, StringComparison.Ordinal) && piece.EndsWith(qualifier, StringComparison.Ordinal))
            {
                piece = piece.Substring(qualifier.Length, piece.Length - 2 * qualifier.Length);
            }

            result.Add(piece);
        }
    }
}

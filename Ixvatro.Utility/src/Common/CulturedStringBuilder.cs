/*
 * Wraps a StringBuilder so that chained Append and AppendLine calls format with the invariant
 * culture and can be prefixed with tab indents. Every formatting overload goes through Format,
 * which skips string.Format when no arguments are given, so braces in plain text pass through
 * without a format error. AppendFormat always formats, using either the invariant culture or the
 * provider it is given. The static GetIndent helpers can also be used on their own.
 */
using System;
using System.Globalization;
using System.Text;

namespace Ixvatro.Utility.Common
{
    /// <summary>
    /// A StringBuilder that formats with the invariant culture and writes tab indents.
    /// A format given without arguments is appended as it stands.
    /// </summary>
    public class CulturedStringBuilder
    {
        private readonly StringBuilder _builder = new StringBuilder();

        public static string GetIndent(int indentCount)
        {
            // A zero or negative count yields no indent.
            return indentCount > 0 ? new string('\t', indentCount) : string.Empty;
        }

        /// <summary>
        /// The indent for an element added after the existing text: on a new line unless the text already ends one.
        /// </summary>
        public static string GetIndent(int indentCount, string existingText)
        {
            // Only a trailing "\n" counts as a finished line, so "\r\n" endings do too. With count
            // 2, "abc" gives NewLine + "\t\t", "abc\n" gives "\t\t", and null or empty text also
            // starts a new line.
            return string.IsNullOrEmpty(existingText) || !existingText.EndsWith("\n", StringComparison.Ordinal) ? Environment.NewLine + GetIndent(indentCount) : GetIndent(indentCount);
        }

        public int Length
        {
            get { return _builder.Length; }
        }

        public CulturedStringBuilder Append(string value)
        {
            _builder.Append(value);
            return this;
        }

        public CulturedStringBuilder Append(string format, params object[] args)
        {
            return Append(Format(format, args));
        }

        public CulturedStringBuilder Append(int indentCount, string format, params object[] args)
        {
            // The tabs are prefixed once, so only the first line of a multi-line result is
            // indented.
            return Append(GetIndent(indentCount) + Format(format, args));
        }

        public CulturedStringBuilder AppendFormat(string format, params object[] args)
        {
            _builder.AppendFormat(CultureInfo.InvariantCulture, format, args);
            return this;
        }

        public CulturedStringBuilder AppendFormat(IFormatProvider provider, string format, params object[] args)
        {
            _builder.AppendFormat(provider, format, args);
            return this;
        }

        public CulturedStringBuilder AppendLine()
        {
            _builder.AppendLine();
            return this;
        }

        public CulturedStringBuilder AppendLine(string value)
        {
            _builder.AppendLine(value);
            return this;
        }

        public CulturedStringBuilder AppendLine(string format, params object[] args)
        {
            return AppendLine(Format(format, args));
        }

        public CulturedStringBuilder AppendLine(int indentCount, string format, params object[] args)
        {
            // The indent goes before the text, and AppendLine adds the line break after it.
            return AppendLine(GetIndent(indentCount) + Format(format, args));
        }

        public override string ToString()
        {
            return _builder.ToString();
        }

        private static string Format(string format, object[] args)
        {
            // With no arguments, "{0}" is appended literally. With arguments, placeholders follow
            // invariant rules, for example 1.5 formats as "1.5" in every culture, and an index
            // beyond the arguments throws FormatException.
            return args == null || args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args);
        }
    }
}

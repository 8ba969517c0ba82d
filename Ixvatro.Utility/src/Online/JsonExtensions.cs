using System.Globalization;
using System.Text;

namespace Ixvatro.Utility.Online
{
    public static class JsonExtensions
    {
        /// <summary>
        /// Escapes a value for use inside a JSON string literal (without the surrounding quotes).
        /// </summary>
        public static string JsonEscape(this string value)
        {
            // Null maps to null, not to an empty string, so callers still have to handle it.
            if (value == null)
            {
                return null;
            }

            var sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < ' ')
                        {
                            sb.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }

            return sb.ToString();
        }
    }
}

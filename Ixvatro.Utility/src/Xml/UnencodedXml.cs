/*
 * Escapes and unescapes text for XML written by hand, using plain string replacement of the five
 * predefined entities. Attribute escaping adds both quote kinds to the text escapes.
 */
namespace Ixvatro.Utility.Xml
{
    /// <summary>Escapes text for writing into XML by hand, and back.</summary>
    public static class UnencodedXml
    {
        public static string EscapeXmlAttribute(this string value)
        {
            return value == null ? null : EscapeXmlText(value).Replace("\"", "&quot;").Replace("'", "&apos;");
        }

        public static string EscapeXmlText(string value)
        {
            return value == null ? null : value.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        public static string UnescapeXml(string value)
        {
            // &amp; is decoded last so that &amp;lt; becomes &lt; and not <. Numeric character
            // references are left as they are.
            return value == null ? null : value.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&apos;", "'").Replace("&amp;", "&");
        }
    }
}

using System.Web;

namespace Ixvatro.Biml.AdfEmitter.Converters
{
    /// <summary>
    /// Encodes text as the body of a JavaScript string literal (quotes, backslashes and control
    /// characters escaped), the form type property values are kept in.
    /// </summary>
    public static class JsonEncoding
    {
        public static string EncodeJSString(string value)
        {
            return HttpUtility.JavaScriptStringEncode(value);
        }
    }
}

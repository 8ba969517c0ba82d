/*
 * Static form of string.IsNullOrWhiteSpace, which is true for null, empty or whitespace-only text.
 */
namespace Ixvatro.Utility.Extensions
{
    public static class StringChecker
    {
        public static bool IsNullOrWhiteSpace(string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }
    }
}

using System;

namespace Ixvatro.Utility.Common
{
    public static class EnumChecker
    {
        public static bool TryParse<T>(string value, out T result)
            where T : struct
        {
            return TryParse(value, false, out result);
        }

        /// <summary>
        /// Parses an enum member by name only: numbers, blanks and names the enum does not define
        /// are refused, unlike <see cref="Enum.TryParse{TEnum}(string, bool, out TEnum)"/>.
        /// </summary>
        public static bool TryParse<T>(string value, bool ignoreCase, out T result)
            where T : struct
        {
            result = default(T);
            if (string.IsNullOrWhiteSpace(value))
            {
                return false;
            }

            var comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            foreach (var name in Enum.GetNames(typeof(T)))
            {
                if (string.Equals(name, value.Trim(), comparison))
                {
                    result = (T)Enum.Parse(typeof(T), name);
                    return true;
                }
            }

            return false;
        }
    }
}

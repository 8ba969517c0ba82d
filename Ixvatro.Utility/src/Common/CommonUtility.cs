using System;
using System.Linq;

namespace Ixvatro.Utility.Common
{
    public static class CommonUtility
    {
        /// <summary>Whether the type has a public property marked with the attribute type.</summary>
        public static bool HasProperty(Type type, Type attributeType)
        {
            return type.GetProperties().Any(i => Attribute.IsDefined(i, attributeType));
        }
    }
}

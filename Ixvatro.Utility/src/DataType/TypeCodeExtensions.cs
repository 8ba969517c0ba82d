using System;

namespace Ixvatro.Utility.DataType
{
    public static class TypeCodeExtensions
    {
        /// <summary>The system type of a type code: Int32 gives System.Int32; Empty and DBNull give Object and DBNull.</summary>
        public static Type ToSystemType(this TypeCode typeCode)
        {
            return typeCode == TypeCode.Empty ? typeof(object) : typeCode == TypeCode.DBNull ? typeof(DBNull) : Type.GetType("System." + typeCode, true);
        }
    }
}

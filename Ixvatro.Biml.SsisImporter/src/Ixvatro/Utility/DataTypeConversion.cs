/*
 * Maps between type systems with plain switch tables: OLE DB types to DbType, DbType to TypeCode,
 * and XML Schema type names to DbType, plus a helper that reads one typed value from a connection
 * string. The maps can be chained: for example, OleDbType.Currency goes to DbType.Currency and
 * then to TypeCode.Decimal. An unlisted input makes no method throw, because each one falls back
 * to a catch-all value instead.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Globalization;

namespace Ixvatro.Utility.DataType
{
    /// <summary>Conversions between .NET, OLE DB and XML Schema type systems.</summary>
    public static class DataTypeConversion
    {
        /// <summary>
        /// Several database types collapse to one CLR type code: currency and variable numerics
        /// become Decimal, and Date and DateTime2 become DateTime. Types with no matching code,
        /// such as Time, DateTimeOffset, Guid and Binary, fall to Object.
        /// </summary>
        public static TypeCode ToTypeCode(DbType dbType)
        {
            switch (dbType)
            {
                case DbType.AnsiString:
                case DbType.AnsiStringFixedLength:
                case DbType.String:
                case DbType.StringFixedLength:
                case DbType.Xml:
                    return TypeCode.String;
                case DbType.Boolean:
                    return TypeCode.Boolean;
                case DbType.Byte:
                    return TypeCode.Byte;
                case DbType.SByte:
                    return TypeCode.SByte;
                case DbType.Int16:
                    return TypeCode.Int16;
                case DbType.Int32:
                    return TypeCode.Int32;
                case DbType.Int64:
                    return TypeCode.Int64;
                case DbType.UInt16:
                    return TypeCode.UInt16;
                case DbType.UInt32:
                    return TypeCode.UInt32;
                case DbType.UInt64:
                    return TypeCode.UInt64;
                case DbType.Single:
                    return TypeCode.Single;
                case DbType.Double:
                    return TypeCode.Double;
                case DbType.Currency:
                case DbType.Decimal:
                case DbType.VarNumeric:
                    return TypeCode.Decimal;
                case DbType.Date:
                case DbType.DateTime:
                case DbType.DateTime2:
                    return TypeCode.DateTime;
                default:
                    return TypeCode.Object;
            }
        }

        /// <summary>
        /// Signedness follows the OLE DB name, so TinyInt maps to SByte and UnsignedTinyInt maps to
        /// Byte. The single-byte character types (Char, VarChar, LongVarChar) become AnsiString,
        /// and the wide ones, BSTR included, become String. Anything unlisted, such as Variant,
        /// becomes Object.
        /// </summary>
        public static DbType ToDbType(OleDbType oleDbType)
        {
            switch (oleDbType)
            {
                case OleDbType.BigInt: return DbType.Int64;
                case OleDbType.Binary:
                case OleDbType.LongVarBinary:
                case OleDbType.VarBinary: return DbType.Binary;
                case OleDbType.Boolean: return DbType.Boolean;
                case OleDbType.Char:
                case OleDbType.LongVarChar:
                case OleDbType.VarChar: return DbType.AnsiString;
                case OleDbType.Currency: return DbType.Currency;
                case OleDbType.Date:
                case OleDbType.DBTimeStamp: return DbType.DateTime;
                case OleDbType.DBDate: return DbType.Date;
                case OleDbType.DBTime: return DbType.Time;
                case OleDbType.Decimal:
                case OleDbType.Numeric: return DbType.Decimal;
                case OleDbType.Double: return DbType.Double;
                case OleDbType.Guid: return DbType.Guid;
                case OleDbType.Integer: return DbType.Int32;
                case OleDbType.Single: return DbType.Single;
                case OleDbType.SmallInt: return DbType.Int16;
                case OleDbType.TinyInt: return DbType.SByte;
                case OleDbType.UnsignedTinyInt: return DbType.Byte;
                case OleDbType.UnsignedSmallInt: return DbType.UInt16;
                case OleDbType.UnsignedInt: return DbType.UInt32;
                case OleDbType.UnsignedBigInt: return DbType.UInt64;
                case OleDbType.VarNumeric: return DbType.VarNumeric;
                case OleDbType.BSTR:
                case OleDbType.LongVarWChar:
                case OleDbType.VarWChar:
                case OleDbType.WChar: return DbType.String;
                default: return DbType.Object;
            }
        }

        /// <summary>The type of an XML Schema simple type name (string, int, dateTime, ..., with or without a prefix).</summary>
        public static DbType FromXsdColumnType(string xsdType)
        {
            // Drops everything up to the first colon, so "xs:int" gives IndexOf 2 and the name
            // "int"; without a colon IndexOf is -1 and Substring(0) keeps the whole string. Null
            // becomes an empty name, which reaches the default.
            var name = xsdType == null ? string.Empty : xsdType.Substring(xsdType.IndexOf(':') + 1);
            // Matching is case-sensitive, so "Int" or "DateTime" fall to String, just like unknown
            // names such as "anyURI".
            switch (name)
            {
                case "boolean": return DbType.Boolean;
                case "byte": return DbType.SByte;
                case "unsignedByte": return DbType.Byte;
                case "short": return DbType.Int16;
                case "unsignedShort": return DbType.UInt16;
                case "int": return DbType.Int32;
                case "unsignedInt": return DbType.UInt32;
                // Both the 64-bit long and the unbounded integer type map to Int64.
                case "long":
                case "integer": return DbType.Int64;
                case "unsignedLong": return DbType.UInt64;
                case "float": return DbType.Single;
                case "double": return DbType.Double;
                case "decimal": return DbType.Decimal;
                case "date": return DbType.Date;
                case "dateTime": return DbType.DateTime;
                case "time": return DbType.Time;
                case "base64Binary":
                case "hexBinary": return DbType.Binary;
                default: return DbType.String;
            }
        }
    }
}

namespace Ixvatro.Utility.Database
{
    public static class DatabaseHelpers
    {
        /// <summary>
        /// The value of a connection string keyword converted to T; false (and default(T)) when the
        /// keyword is missing, the string does not parse or the value does not convert.
        /// </summary>
        public static bool DbConnectionStringBuilderSafeSearch<T>(string keyword, string connectionString, out T value)
        {
            // Set before the try, so every false return leaves the default value, including when
            // the builder throws part-way.
            value = default(T);
            try
            {
                // Setting ConnectionString parses the text and throws on malformed input; the
                // catch below turns that into a false result.
                var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
                // The builder's keyword lookup ignores case, so "data source" finds "Data Source".
                // For example, the keyword "Connect Timeout" in "Connect Timeout=30" gives the
                // string "30", which converts to the int 30 and returns true.
                if (builder.TryGetValue(keyword, out var found) && found != null)
                {
                    // Invariant culture makes numeric parsing independent of the machine's locale;
                    // a value that does not convert, such as "yes" for bool, throws and is caught.
                    value = (T)Convert.ChangeType(found, typeof(T), CultureInfo.InvariantCulture);
                    return true;
                }
            }
            catch (Exception)
            {
            }

            return false;
        }
    }
}

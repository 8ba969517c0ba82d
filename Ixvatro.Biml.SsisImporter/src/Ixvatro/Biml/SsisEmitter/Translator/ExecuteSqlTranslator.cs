/*
 * Picks the numeric DataType code an Execute SQL task parameter is written with, testing in a
 * fixed order: an explicit override first, then an ADO.NET connection, then a DbType-to-SSIS type
 * table. The order matters because the override wins on every connection, and only non-ADO.NET
 * connections go through the table.
 */
using System.Data;
using Ixvatro.Biml.SsisEmitter.Model.ControlFlow;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Task;

namespace Ixvatro.Biml.SsisEmitter.Translator.Tasks
{
    /// <summary>How an Execute SQL task's parameter type is written to an SSIS package.</summary>
    public static class ExecuteSqlTranslator
    {
        /// <summary>
        /// The DataType code of a parameter binding: its override when it has one; on an ADO.NET
        /// connection the DbType; on other connections the OLE DB type (SSIS data type) of the DbType.
        /// </summary>
        public static int GetDataType(AstExecuteSqlTaskNode task, AstExecuteSqlParameterMappingTypeNode parameter)
        {
            // A negative override means none is set; 0 is a valid override and is returned as is.
            if (parameter.DataTypeCodeOverride >= 0)
            {
                return parameter.DataTypeCodeOverride;
            }

            if (task.Connection is AstAdoNetConnectionNode)
            {
                // On ADO.NET the DbType number itself is written, so DbType.String gives 16 here,
                // whereas other connections get 130 (DT_WSTR) for it.
                return (int)parameter.DataType;
            }

            // Fixed and variable length forms share a code: AnsiString and AnsiStringFixedLength
            // both give 129 (DT_STR).
            switch (parameter.DataType)
            {
                case DbType.AnsiString:
                case DbType.AnsiStringFixedLength: return (int)SsisDataType.DT_STR;
                case DbType.String:
                case DbType.StringFixedLength: return (int)SsisDataType.DT_WSTR;
                case DbType.Binary: return (int)SsisDataType.DT_BYTES;
                case DbType.Byte: return (int)SsisDataType.DT_UI1;
                case DbType.Boolean: return (int)SsisDataType.DT_BOOL;
                case DbType.Currency: return (int)SsisDataType.DT_CY;
                case DbType.Date: return (int)SsisDataType.DT_DBDATE;
                case DbType.DateTime: return (int)SsisDataType.DT_DBTIMESTAMP;
                case DbType.DateTime2: return (int)SsisDataType.DT_DBTIMESTAMP2;
                case DbType.DateTimeOffset: return (int)SsisDataType.DT_DBTIMESTAMPOFFSET;
                // Decimal maps to DT_NUMERIC (131), not DT_DECIMAL (14).
                case DbType.Decimal: return (int)SsisDataType.DT_NUMERIC;
                case DbType.Double: return (int)SsisDataType.DT_R8;
                case DbType.Guid: return (int)SsisDataType.DT_GUID;
                case DbType.Int16: return (int)SsisDataType.DT_I2;
                case DbType.Int64: return (int)SsisDataType.DT_I8;
                case DbType.SByte: return (int)SsisDataType.DT_I1;
                case DbType.Single: return (int)SsisDataType.DT_R4;
                case DbType.Time: return (int)SsisDataType.DT_DBTIME;
                case DbType.UInt16: return (int)SsisDataType.DT_UI2;
                case DbType.UInt32: return (int)SsisDataType.DT_UI4;
                case DbType.UInt64: return (int)SsisDataType.DT_UI8;
                case DbType.VarNumeric: return 139;
                // DbType.Int32 has no case of its own and lands here as DT_I4 (3), as does every
                // other DbType the table does not list.
                default: return (int)SsisDataType.DT_I4;
            }
        }
    }
}

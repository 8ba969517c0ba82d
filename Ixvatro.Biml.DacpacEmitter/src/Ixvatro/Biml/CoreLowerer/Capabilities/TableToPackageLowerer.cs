/*
 * Builds a table's T-SQL in three separate pieces. EmitTableCreationScript gives CREATE TABLE with
 * columns, key constraints and each index. EmitTableConstraintScript gives the foreign keys, and
 * GetStaticSourceInsertStatements gives row INSERTs. A foreign key needs its referenced table, so
 * the constraint script has to run after the creation scripts of both tables. GetColumnDefinition
 * and GetForeignColumn let a reference column copy the type of the column it points at. GetSqlType
 * and Literal are internal so the other lowerers in this namespace reuse them.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using Ixvatro.Languages.Biml.Platform;
using Ixvatro.Languages.Biml.Table;

namespace Ixvatro.Biml.CoreLowerer.Capabilities
{
    /// <summary>
    /// T-SQL for a table: its creation (columns, primary and unique keys, indexes), its constraints
    /// that need other tables (foreign keys), and the INSERTs of its static rows. Each statement is
    /// guarded so that a script can be run again on a database that already has the objects.
    /// </summary>
    public static class TableToPackageLowerer
    {
        public static string EmitTableCreationScript(AstTableNode table, SqlServerVersion sqlServerVersion)
        {
            var name = table.SchemaQualifiedName;
            // Column definitions come first, followed by one CONSTRAINT line per key. A primary
            // key node gives PRIMARY KEY and any other key gives UNIQUE, each CLUSTERED or
            // NONCLUSTERED with its ASC/DESC column list.
            var lines = table.Columns.Select(i => "    " + GetColumnDefinition(i, sqlServerVersion))
                .Concat(table.Keys.Select(i => string.Format(CultureInfo.InvariantCulture, "    CONSTRAINT {0} {1} {2} ({3})", AstSchemaNode.Bracket(i.Name), i is AstTablePrimaryKeyNode ? "PRIMARY KEY" : "UNIQUE", i.Clustered ? "CLUSTERED" : "NONCLUSTERED", GetColumnList(i.Columns))));
            var script = new StringBuilder();
            // The guard checks object type U, so only an existing user table of that name skips
            // the CREATE. Lines are joined by a comma and a newline, so each column or constraint
            // sits on its own indented line between the parentheses.
            script.AppendFormat(CultureInfo.InvariantCulture, "IF OBJECT_ID(N'{0}', N'U') IS NULL{1}CREATE TABLE {2}{1}({1}{3}{1});{1}", Literal(name), Environment.NewLine, name, string.Join("," + Environment.NewLine, lines));
            foreach (var index in table.Indexes)
            {
                // Each index has its own guard on index name plus table object_id. An index added
                // to the model later is therefore created even when the table already exists.
                script.AppendFormat(CultureInfo.InvariantCulture, "IF NOT EXISTS (SELECT * FROM sys.indexes WHERE name = N'{0}' AND object_id = OBJECT_ID(N'{1}')){2}CREATE {3}{4} INDEX {5} ON {6} ({7});{2}", Literal(index.Name), Literal(name), Environment.NewLine, index.Unique ? "UNIQUE " : string.Empty, index.Clustered ? "CLUSTERED" : "NONCLUSTERED", AstSchemaNode.Bracket(index.Name), name, GetColumnList(index.Columns));
            }

            return script.ToString();
        }

        /// <summary>The foreign keys of the table's reference columns, to the preferred key of the table each names.</summary>
        public static string EmitTableConstraintScript(AstTableNode table, SqlServerVersion sqlServerVersion)
        {
            var script = new StringBuilder();
            foreach (var column in table.Columns)
            {
                // Plain columns, and references whose target cannot be resolved, give null and
                // produce no foreign key.
                var foreignColumn = GetForeignColumn(column);
                if (foreignColumn == null)
                {
                    continue;
                }

                var foreignTable = foreignColumn.FirstParent<AstTableNode>();
                // The constraint name is FK_, the table name, an underscore and the column name;
                // table Order with column CustomerId gives [FK_Order_CustomerId]. The guard looks
                // up that name under the table's schema with object type F.
                var constraintName = AstSchemaNode.Bracket("FK_" + table.Name + "_" + column.Name);
                script.AppendFormat(CultureInfo.InvariantCulture, "IF OBJECT_ID(N'{0}', N'F') IS NULL{1}ALTER TABLE {2} ADD CONSTRAINT {3} FOREIGN KEY ({4}) REFERENCES {5} ({6});{1}", Literal(AstSchemaNode.Bracket(table.SchemaName) + "." + constraintName), Environment.NewLine, table.SchemaQualifiedName, constraintName, AstSchemaNode.Bracket(column.Name), foreignTable.SchemaQualifiedName, AstSchemaNode.Bracket(foreignColumn.Name));
            }

            return script.ToString();
        }

        /// <summary>One INSERT per row, inside IDENTITY_INSERT ON/OFF when the table has an identity column.</summary>
        public static string GetStaticSourceInsertStatements(string schemaQualifiedName, bool hasIdentity, AstTableStaticSourceNode staticSource)
        {
            var script = new StringBuilder();
            if (hasIdentity)
            {
                // IDENTITY_INSERT ON lets each row supply explicit values for the identity column.
                script.AppendLine("SET IDENTITY_INSERT " + schemaQualifiedName + " ON;");
            }

            foreach (var row in staticSource.Rows)
            {
                // Each row lists only the columns it holds values for. A null or empty value
                // becomes NULL, and any other value is written unquoted, so values must already be
                // T-SQL literals; values 1 and empty give VALUES (1, NULL).
                script.AppendFormat(CultureInfo.InvariantCulture, "INSERT INTO {0} ({1}) VALUES ({2});{3}", schemaQualifiedName, string.Join(", ", row.ColumnValues.Select(i => AstSchemaNode.Bracket(i.Column?.Name))), string.Join(", ", row.ColumnValues.Select(i => string.IsNullOrEmpty(i.Value) ? "NULL" : i.Value)), Environment.NewLine);
            }

            // SQL Server allows IDENTITY_INSERT ON for one table per session at a time, so it is
            // switched off after the last row.
            if (hasIdentity)
            {
                script.AppendLine("SET IDENTITY_INSERT " + schemaQualifiedName + " OFF;");
            }

            return script.ToString();
        }

        /// <summary>[name] type [IDENTITY(seed,increment)] [NOT] NULL [DEFAULT (expression)].</summary>
        private static string GetColumnDefinition(AstTableColumnBaseNode column, SqlServerVersion sqlServerVersion)
        {
            // A reference column copies the type, length, precision and scale of the column it
            // references, so both sides of the foreign key match. Name, nullability and default
            // stay its own.
            var typed = GetForeignColumn(column) ?? column;
            // Only AstTableColumnNode has identity settings, and an increment of 0 means no
            // IDENTITY clause. Seed 1 with increment 1 gives IDENTITY(1,1).
            var identity = column as AstTableColumnNode;
            return AstSchemaNode.Bracket(column.Name) + " " + GetSqlType(typed.DataType, typed.Length, typed.Precision, typed.Scale, sqlServerVersion)
                + (identity != null && identity.IdentityIncrement != 0 ? string.Format(CultureInfo.InvariantCulture, " IDENTITY({0},{1})", identity.IdentitySeed, identity.IdentityIncrement) : string.Empty)
                + (column.IsNullable ? " NULL" : " NOT NULL")
                + (string.IsNullOrEmpty(column.Default) ? string.Empty : " DEFAULT (" + column.Default + ")");
        }

        /// <summary>The column a reference column points at: the first column of the foreign table's preferred key, or the named foreign column.</summary>
        private static AstTableColumnBaseNode GetForeignColumn(AstTableColumnBaseNode column)
        {
            var tableReference = column as AstTableColumnTableReferenceNode;
            if (tableReference != null)
            {
                // For a single-table reference this is the first column of the foreign table's
                // preferred key; a null anywhere along the chain gives null.
                return tableReference.ForeignTable?.PreferredKey?.Columns.FirstOrDefault()?.Column;
            }

            // A multiple-column reference gives its named foreign column, and every other column
            // type gives null.
            return (column as AstMultipleColumnTableReferenceNode)?.ForeignColumn;
        }

        private static string GetColumnList(System.Collections.Generic.IEnumerable<AstTableKeyColumnNode> columns)
        {
            // Only Desc writes DESC; every other sort order is written ASC.
            return string.Join(", ", columns.Select(i => AstSchemaNode.Bracket(i.Column?.Name) + (i.SortOrder == SortOrder.Desc ? " DESC" : " ASC")));
        }

        /// <summary>The T-SQL type of a column; dates and times before SQL Server 2008 become datetime.</summary>
        internal static string GetSqlType(DbType dataType, int length, int precision, int scale, SqlServerVersion sqlServerVersion)
        {
            // A length of 0 or less means max for variable-length types: String with 50 gives
            // nvarchar(50), and with 0 gives nvarchar(max).
            var variableLength = length > 0 ? length.ToString(CultureInfo.InvariantCulture) : "max";
            var hasNewDateTypes = sqlServerVersion >= SqlServerVersion.V2008;
            switch (dataType)
            {
                case DbType.AnsiString: return "varchar(" + variableLength + ")";
                case DbType.String: return "nvarchar(" + variableLength + ")";
                // A fixed-length type with no length drops the size entirely rather than using
                // max, so 0 gives plain char.
                case DbType.AnsiStringFixedLength: return length > 0 ? "char(" + variableLength + ")" : "char";
                case DbType.StringFixedLength: return length > 0 ? "nchar(" + variableLength + ")" : "nchar";
                case DbType.Binary: return "varbinary(" + variableLength + ")";
                case DbType.Boolean: return "bit";
                case DbType.Byte: return "tinyint";
                // Unsigned types move up one size so their full range fits: SByte shares smallint
                // with Int16, UInt16 uses int, UInt32 uses bigint and UInt64 uses decimal(20,0).
                case DbType.SByte:
                case DbType.Int16: return "smallint";
                case DbType.UInt16:
                case DbType.Int32: return "int";
                case DbType.UInt32:
                case DbType.Int64: return "bigint";
                case DbType.UInt64: return "decimal(20,0)";
                case DbType.Currency: return "money";
                case DbType.Decimal:
                // Precision and scale pass straight through, so 10 and 2 give decimal(10,2).
                case DbType.VarNumeric: return string.Format(CultureInfo.InvariantCulture, "decimal({0},{1})", precision, scale);
                case DbType.Double: return "float";
                case DbType.Single: return "real";
                // Below V2008 the date, time, datetime2 and datetimeoffset types all fall back to
                // datetime.
                case DbType.Date: return hasNewDateTypes ? "date" : "datetime";
                case DbType.Time: return hasNewDateTypes ? "time" : "datetime";
                case DbType.DateTime2: return hasNewDateTypes ? "datetime2" : "datetime";
                case DbType.DateTimeOffset: return hasNewDateTypes ? "datetimeoffset" : "datetime";
                case DbType.Guid: return "uniqueidentifier";
                case DbType.Xml: return "xml";
                case DbType.Object: return "sql_variant";
                // Every other DbType, DateTime included, becomes datetime.
                default: return "datetime";
            }
        }

        /// <summary>Text for inside an N'...' literal.</summary>
        internal static string Literal(string text)
        {
            // Null becomes empty and each single quote is doubled, so a'b gives a''b. The caller
            // adds the surrounding N'...'.
            return (text ?? string.Empty).Replace("'", "''");
        }
    }
}

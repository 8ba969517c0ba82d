/*
 * Builds T-SQL that creates a database, a partition function and a partition scheme. Each is one
 * IF-guarded CREATE statement, skipped when DB_ID or the sys catalog shows an object of that name
 * already exists. Names in the N'...' checks go through TableToPackageLowerer.Literal, and
 * identifiers go through AstSchemaNode.Bracket. The partition function's parameter type comes from
 * TableToPackageLowerer.GetSqlType. A scheme names its function, so the function's script has to
 * run before the scheme's. No state is kept between calls.
 */
using System;
using System.Globalization;
using System.Linq;
using Ixvatro.Languages.Biml.Platform;
using Ixvatro.Languages.Biml.Table;

namespace Ixvatro.Biml.CoreLowerer.Capabilities
{
    /// <summary>T-SQL for a database and its partition functions and schemes, each guarded by an existence check.</summary>
    public static class DatabaseToPackageLowerer
    {
        public static string EmitDatabaseScript(AstDatabaseNode database, SqlServerVersion sqlServerVersion)
        {
            // Example: a database named Sales'Q gives IF DB_ID(N'Sales''Q') IS NULL, then a
            // newline, then CREATE DATABASE with the bracketed name.
            return string.Format(CultureInfo.InvariantCulture, "IF DB_ID(N'{0}') IS NULL{1}CREATE DATABASE {2};", TableToPackageLowerer.Literal(database.Name), Environment.NewLine, AstSchemaNode.Bracket(database.Name));
        }

        public static string EmitPartitionFunctionScript(AstPartitionFunctionNode partitionFunction, SqlServerVersion sqlServerVersion)
        {
            // GetSqlType is always given precision 18 and scale 0, so a decimal parameter type
            // becomes decimal(18,0). Left gives RANGE LEFT and every other boundary gives RANGE
            // RIGHT. Values are joined with ", " exactly as stored, so each must already be T-SQL
            // literal text.
            return string.Format(CultureInfo.InvariantCulture, "IF NOT EXISTS (SELECT * FROM sys.partition_functions WHERE name = N'{0}'){1}CREATE PARTITION FUNCTION {2} ({3}) AS RANGE {4} FOR VALUES ({5});", TableToPackageLowerer.Literal(partitionFunction.Name), Environment.NewLine, AstSchemaNode.Bracket(partitionFunction.Name), TableToPackageLowerer.GetSqlType(partitionFunction.DataType, partitionFunction.Length, 18, 0, sqlServerVersion), partitionFunction.Boundary == PartitionFunctionBoundary.Left ? "LEFT" : "RIGHT", string.Join(", ", partitionFunction.Values));
        }

        /// <summary>One file group maps every partition (ALL TO); several map one partition each.</summary>
        public static string EmitPartitionSchemeScript(AstPartitionSchemeNode partitionScheme, SqlServerVersion sqlServerVersion)
        {
            // With no file groups the scheme maps to PRIMARY. A single group gives ALL TO ([g]),
            // and groups A and B give TO ([A], [B]).
            var fileGroups = partitionScheme.FileGroups.Count == 0 ? new[] { "PRIMARY" } : partitionScheme.FileGroups.ToArray();
            // The ?. means a missing PartitionFunction passes null to Bracket instead of throwing
            // here.
            return string.Format(CultureInfo.InvariantCulture, "IF NOT EXISTS (SELECT * FROM sys.partition_schemes WHERE name = N'{0}'){1}CREATE PARTITION SCHEME {2} AS PARTITION {3} {4}({5});", TableToPackageLowerer.Literal(partitionScheme.Name), Environment.NewLine, AstSchemaNode.Bracket(partitionScheme.Name), AstSchemaNode.Bracket(partitionScheme.PartitionFunction?.Name), fileGroups.Length == 1 ? "ALL TO " : "TO ", string.Join(", ", fileGroups.Select(AstSchemaNode.Bracket)));
        }
    }
}

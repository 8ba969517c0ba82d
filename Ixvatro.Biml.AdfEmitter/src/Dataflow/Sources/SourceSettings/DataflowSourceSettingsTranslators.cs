/*
 * Converts dataflow source settings nodes into script lines that the inline source translators
 * place inside a source definition. File-based settings share DocumentSourceSettingsTranslator for
 * wildcard paths, file handling and the modified-time window, and the delimited, JSON and XML
 * translators append their own options to its output. Database settings share
 * DatabaseSourceSettingsBaseTranslator for batchSize, staged and isolation-level naming. Table,
 * query and stored-procedure translators then add isolation, query or procedure details and a
 * closing format line. Snowflake and Cosmos DB settings are built from scratch. Everything is
 * static and stateless.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow.Sources.SourceSettings
{
    using System;
    using System.Text;
    using Ixvatro.Languages.Biml.DataFactory;

    /// <summary>
    /// Produces the lines common to file-based sources, and the delimited, JSON and XML settings
    /// translators seed their output with it.
    /// </summary>
    public static class DocumentSourceSettingsTranslator
    {
        public static string GetScript(AstAdfDataflowDocumentSourceSettingsNode settingsNode)
        {
            var builder = new StringBuilder();

            // An empty path collection writes no wildcardPaths line at all.
            if (settingsNode.WildcardPaths.Count > 0)
            {
                builder.Append("wildcardPaths:[");

                var first = true;

                foreach (var path in settingsNode.WildcardPaths)
                {
                    if (!first)
                        builder.Append(",");

                    // Each path is wrapped in single quotes as-is, with no escaping of quotes
                    // inside the path.
                    builder.Append($"'{path}'");

                    first = false;
                }

                builder.AppendLine("],");
            }

            DataflowExtensions.AddScriptProperty(builder, "ignoreNoFilesFound", settingsNode.AllowNoFilesFound,
                AstAdfDataflowDocumentSourceSettingsNode.AllowNoFilesFoundDefaultValue,
                AstAdfDataflowDocumentSourceSettingsNode.AllowNoFilesFoundDataflowOverrideTypeDefaultValue, true, false);

            var afterCompletion = settingsNode.AfterCompletion;

            // AfterCompletion is compared with enum member names. Move writes moveFiles, Delete
            // writes purgeFiles, and any other value writes neither.
            if (afterCompletion == AdfDataflowAfterCompletionBehavior.Move.ToString())
            {
                builder.Append("moveFiles: [");

                // With an empty MoveFrom the list holds only the target, ['to']; otherwise it is
                // ['from','to'].
                if (!string.IsNullOrEmpty(settingsNode.MoveFrom))
                    builder.Append($"'{settingsNode.MoveFrom}',");

                builder.AppendLine($"'{settingsNode.MoveTo}'],");
            }
            else if (afterCompletion == AdfDataflowAfterCompletionBehavior.Delete.ToString())
            {
                builder.AppendLine("purgeFiles:true,");
            }

            // fileList passes only five arguments, so its last parameter takes the helper's
            // default.
            DataflowExtensions.AddScriptProperty(builder, "fileList", settingsNode.ListOfFiles, AstAdfDataflowDocumentSourceSettingsNode.ListOfFilesDefaultValue, AstAdfDataflowDocumentSourceSettingsNode.ListOfFilesDataflowOverrideTypeDefaultValue, true);
            DataflowExtensions.AddScriptProperty(builder, "rowUrlColumn", settingsNode.FileNameColumn, AstAdfDataflowDocumentSourceSettingsNode.FileNameColumnDefaultValue, null, false, true);

            // The start is written only when it differs from the override default and parses as a
            // DateTime; an unparsable value is dropped with no error.
            if (settingsNode.LastModifiedStart != AstAdfDataflowDocumentSourceSettingsNode.LastModifiedStartDataflowOverrideTypeDefaultValue &&
                DateTime.TryParse(settingsNode.LastModifiedStart, out var lastModifiedStart))
            {
                // A parsed value of Unspecified or Local kind gets the machine's local offset
                // here, so the Unix seconds depend on the local time zone.
                var date = new DateTimeOffset(lastModifiedStart);
                var val = date.ToUnixTimeSeconds();
                // The value is written as whole Unix seconds inside toTimestamp, for example
                // modifiedAfter:(toTimestamp(1700000000)),.
                builder.AppendLine(string.Format("modifiedAfter:(toTimestamp({0})),", val));
            }

            // The end bound follows the same rules as the start and becomes modifiedBefore.
            if (settingsNode.LastModifiedEnd != AstAdfDataflowDocumentSourceSettingsNode.LastModifiedEndDataflowOverrideTypeDefaultValue &&
                DateTime.TryParse(settingsNode.LastModifiedEnd, out var lastModifiedEnd))
            {
                var date = new DateTimeOffset(lastModifiedEnd);
                var val = date.ToUnixTimeSeconds();
                builder.AppendLine(string.Format("modifiedBefore:(toTimestamp({0})),", val));
            }

            // partitionRootPath is added only for a non-empty path, before AddScriptProperty's own
            // default check.
            if (!string.IsNullOrEmpty(settingsNode.PartitionRootPath))
            {
                DataflowExtensions.AddScriptProperty(builder, "partitionRootPath", settingsNode.PartitionRootPath, AstAdfDataflowDocumentSourceSettingsNode.PartitionRootPathDefaultValue, null, false, true);
            }

            return builder.ToString();
        }
    }

    /// <summary>
    /// Adds multiLineRow after the shared document-source lines for delimited text.
    /// </summary>
    public static class DelimitedTextSourceSettingsTranslator
    {
        public static string GetScript(AstAdfDataflowDelimitedSourceSettingsNode settingsNode)
        {
            var builder = new StringBuilder(DocumentSourceSettingsTranslator.GetScript(settingsNode));

            DataflowExtensions.AddScriptProperty(builder, "multiLineRow", settingsNode.EnableMultiLineRows,
                AstAdfDataflowDelimitedSourceSettingsNode.EnableMultiLineRowsDefaultValue,
                AstAdfDataflowDelimitedSourceSettingsNode.EnableMultiLineRowsDataflowOverrideTypeDefaultValue, true, false);

            return builder.ToString();
        }
    }

    /// <summary>
    /// Adds the JSON parsing options after the shared document-source lines.
    /// </summary>
    public static class JsonSourceSettingsTranslator
    {
        public static string GetScript(AstAdfDataflowJsonSourceSettingsNode settingsNode)
        {
            var buffer = new StringBuilder(DocumentSourceSettingsTranslator.GetScript(settingsNode));

            // documentForm passes null for both defaults, so it is compared with no default and is
            // written in its mapped camel-case form.
            DataflowExtensions.AddScriptProperty(buffer, "documentForm", GetDocumentForm(settingsNode.DocumentForm), null, null, true, true);
            DataflowExtensions.AddScriptProperty(buffer, "unquotedColumnNames", settingsNode.UseUnquotedColumnNames, AstAdfDataflowJsonSourceSettingsNode.UseUnquotedColumnNamesDefaultValue, AstAdfDataflowJsonSourceSettingsNode.UseUnquotedColumnNamesDataflowOverrideTypeDefaultValue, true, false);
            DataflowExtensions.AddScriptProperty(buffer, "hasComments", settingsNode.HasComments, AstAdfDataflowJsonSourceSettingsNode.HasCommentsDefaultValue, AstAdfDataflowJsonSourceSettingsNode.HasCommentsDataflowOverrideTypeDefaultValue, true, false);
            DataflowExtensions.AddScriptProperty(buffer, "singleQuoted", settingsNode.IsSingleQuoted, AstAdfDataflowJsonSourceSettingsNode.IsSingleQuotedDefaultValue, AstAdfDataflowJsonSourceSettingsNode.IsSingleQuotedDataflowOverrideTypeDefaultValue, true, false);
            DataflowExtensions.AddScriptProperty(buffer, "backslashEscape", settingsNode.BackslashEscaped, AstAdfDataflowJsonSourceSettingsNode.BackslashEscapedDefaultValue, AstAdfDataflowJsonSourceSettingsNode.BackslashEscapedDataflowOverrideTypeDefaultValue, true, false);
            DataflowExtensions.AddScriptProperty(buffer, "multiLineRow", settingsNode.EnableMultiLineRows, AstAdfDataflowJsonSourceSettingsNode.EnableMultiLineRowsDefaultValue, AstAdfDataflowJsonSourceSettingsNode.EnableMultiLineRowsDataflowOverrideTypeDefaultValue, true, false);

            return buffer.ToString();
        }

        /// <summary>
        /// Lowercases the first letter of known forms, for example "DocumentPerLine" to
        /// "documentPerLine"; unmatched values pass through unchanged.
        /// </summary>
        private static string GetDocumentForm(string documentForm)
        {
            switch (documentForm)
            {
                case "ArrayOfDocuments":
                    return "arrayOfDocuments";
                case "DocumentPerLine":
                    return "documentPerLine";
                case "SingleDocument":
                    return "singleDocument";
                default:
                    return documentForm;
            }
        }
    }

    /// <summary>
    /// Table settings extend the database base lines with the isolation level and fixed lines.
    /// </summary>
    public static class TableSourceSettingsTranslator
    {
        public static string GetScript(AstAdfDataflowTableSourceSettingsNode settingsNode)
        {
            var buffer = new StringBuilder(DatabaseSourceSettingsBaseTranslator.GetScript(settingsNode));
            var isol = DatabaseSourceSettingsBaseTranslator.GetIsolationLevel(settingsNode.IsolationLevel);

            buffer.AppendLine($"isolationLevel: '{isol}',");
            // The format line has no trailing comma, so it is the last entry of this settings
            // block.
            buffer.AppendLine("ignoreNoFilesFound: false,");
            buffer.AppendLine("format: 'table'");

            return buffer.ToString();
        }
    }

    /// <summary>
    /// Query settings extend the database base lines with the isolation level and the query text.
    /// </summary>
    public static class QuerySourceSettingsTranslator
    {
        public static string GetScript(AstAdfDataflowQuerySourceSettingsNode settingsNode)
        {
            var buffer = new StringBuilder(DatabaseSourceSettingsBaseTranslator.GetScript(settingsNode));
            var isol = DatabaseSourceSettingsBaseTranslator.GetIsolationLevel(settingsNode.IsolationLevel);

            buffer.AppendLine($"isolationLevel: '{isol}',");
            buffer.AppendLine("ignoreNoFilesFound: false,");

            // A plain query is wrapped in quotes, while an expression query is wrapped in
            // parentheses so the script evaluates it; only the plain query has its single
            // quotes backslash-escaped.
            if (!settingsNode.QueryContainsAdfExpressions.ToBoolean())
            {
                // Quotes are escaped before trimming, so the query " it's " is written as query:
                // 'it\'s',.
                buffer.AppendLine($"query: '{settingsNode.Query.Replace("'", "\\'").Trim()}',");
            }
            else
            {
                buffer.AppendLine($"query: ({settingsNode.Query.Trim()}),");
            }

            // As with tables, the format line closes the block without a comma.
            buffer.AppendLine("format: 'query'");

            return buffer.ToString();
        }
    }

    /// <summary>
    /// Adds validation mode, namespace use and prefix mappings after the shared document-source
    /// lines.
    /// </summary>
    public static class XmlSourceSettingsTranslator
    {
        public static string GetScript(AstAdfDataflowXmlSourceSettingsNode settingsNode)
        {
            var buffer = new StringBuilder(DocumentSourceSettingsTranslator.GetScript(settingsNode));

            // validationMode is always written, unlike the optional properties, so a value must be
            // present.
            buffer.AppendLine($"validationMode: '{GetValidationMode(settingsNode.ValidationMode)}',");
            DataflowExtensions.AddScriptProperty(buffer, "UseNamespaces", settingsNode.UseNamespaces, AstAdfDataflowXmlSourceSettingsNode.UseNamespacesDefaultValue, AstAdfDataflowXmlSourceSettingsNode.UseNamespacesDataflowOverrideTypeDefaultValue, true, false);

            // Prefix pairs are checked for null as well as count; either case writes no
            // namespacePrefixes line.
            if (settingsNode.PrefixPairs != null && settingsNode.PrefixPairs.Count > 0)
            {
                var namespacesScript = "namespacePrefixes: [";
                var first = true;

                foreach (var pp in settingsNode.PrefixPairs)
                {
                    if (!first)
                    {
                        namespacesScript += ", ";
                    }

                    // Each pair is written URL first, then an arrow, then the prefix: two pairs
                    // give ['u1' -> 'a', 'u2' -> 'b'].
                    namespacesScript += @"'" + pp.Url + "' -> '" + pp.Prefix + "'";
                    first = false;
                }

                // The closing bracket has no trailing comma, unlike the other list lines in this
                // file.
                namespacesScript += "]";
                buffer.AppendLine(namespacesScript);
            }

            return buffer.ToString();
        }

        /// <summary>
        /// Values starting with "@" are kept as written; any other value is lowercased, for example
        /// "Xsd" to "xsd".
        /// </summary>
        private static string GetValidationMode(string validationMode)
        {
            if (validationMode.StartsWith("@"))
            {
                // Expression
                return validationMode;
            }

            return validationMode.ToLowerInvariant();
        }
    }

    /// <summary>
    /// Holds the batchSize and staged lines shared by table, query and stored-procedure settings,
    /// plus the isolation-level name mapping they all use.
    /// </summary>
    public static class DatabaseSourceSettingsBaseTranslator
    {
        public static string GetScript(AstAdfDataflowDatabaseSourceSettingsBaseNode settingsNode)
        {
            var builder = new StringBuilder();

            DataflowExtensions.AddScriptProperty(builder, "batchSize", settingsNode.BatchSize, AstAdfDataflowDatabaseSourceSettingsBaseNode.BatchSizeDefaultValue, AstAdfDataflowDatabaseSourceSettingsBaseNode.BatchSizeDataflowOverrideTypeDefaultValue, false, false);
            DataflowExtensions.AddScriptProperty(builder, "staged", settingsNode.EnableStaging, AstAdfDataflowDatabaseSourceSettingsBaseNode.EnableStagingDefaultValue, AstAdfDataflowDatabaseSourceSettingsBaseNode.EnableStagingDataflowOverrideTypeDefaultValue, true, false);

            return builder.ToString();
        }

        /// <summary>
        /// Converts PascalCase names to upper snake case, for example "RepeatableRead" to
        /// "REPEATABLE_READ"; unmatched values, including expressions, pass through unchanged.
        /// </summary>
        public static string GetIsolationLevel(string isolationLevel)
        {
            switch (isolationLevel)
            {
                case "None":
                    return "NONE";
                case "ReadUncommitted":
                    return "READ_UNCOMMITTED";
                case "ReadCommitted":
                    return "READ_COMMITTED";
                case "RepeatableRead":
                    return "REPEATABLE_READ";
                case "Serializable":
                    return "SERIALIZABLE";
                default:
                    return isolationLevel;
            }
        }
    }

    /// <summary>
    /// Stored-procedure settings add procedure and schema names, parameter inputs, isolation level
    /// and fixed result-set and format lines.
    /// </summary>
    public static class StoredProcSourceSettingsTranslator
    {
        public static string GetScript(AstAdfDataflowStoredProcSourceSettingsNode settingsNode)
        {
            var buffer = new StringBuilder(DatabaseSourceSettingsBaseTranslator.GetScript(settingsNode));

            DataflowExtensions.AddScriptProperty(buffer, "procedureName", settingsNode.StoredProcedureName, AstAdfDataflowStoredProcSourceSettingsNode.StoredProcedureNameDefaultValue, null, false, true);
            DataflowExtensions.AddScriptProperty(buffer, "schemaName", settingsNode.StoredProcedureSchemaName, AstAdfDataflowStoredProcSourceSettingsNode.StoredProcedureSchemaNameDefaultValue, null, false, true);

            // Parameters become name-to-value pairs, for example inputs:['p1'-> '5', 'p2'-> 'x'],;
            // names and values are quoted without escaping.
            if (settingsNode.StoredProcedureParameters.Count > 0)
            {
                buffer.Append("inputs:[");

                var first = true;

                foreach (var p in settingsNode.StoredProcedureParameters)
                {
                    if (!first)
                        buffer.Append(", ");

                    buffer.Append($"'{p.Name}'-> '{p.Value}'");

                    first = false;
                }

                buffer.AppendLine("],");
            }

            var isol = DatabaseSourceSettingsBaseTranslator.GetIsolationLevel(settingsNode.IsolationLevel);
            buffer.AppendLine($"isolationLevel: '{isol}',");
            // resultSet and ignoreNoFilesFound are fixed literals, not read from the node.
            buffer.AppendLine("resultSet: true,");
            buffer.AppendLine("ignoreNoFilesFound: false,");
            buffer.AppendLine("format: 'procedure',");

            return buffer.ToString();
        }
    }

    /// <summary>
    /// Snowflake settings choose between query and table format from the Query text alone, with no
    /// batch or isolation lines.
    /// </summary>
    public static class SnowflakeSourceSettingsTranslator
    {
        public static string GetScript(AstAdfDataflowSnowflakeSourceSettingsNode settingsNode)
        {
            var buffer = new StringBuilder();

            // A null, empty or whitespace-only query falls back to table format; otherwise single
            // quotes are backslash-escaped, but the query is not trimmed.
            if (!string.IsNullOrWhiteSpace(settingsNode.Query))
            {
                buffer.AppendLine($"query: '{settingsNode.Query.Replace("'", "\\'")}',");
                buffer.AppendLine("format: 'query'");
            }
            else
            {
                buffer.AppendLine("format: 'table'");
            }

            return buffer.ToString();
        }
    }

    /// <summary>
    /// Cosmos DB settings write the system-column, batch and throughput options, then choose a
    /// document query or a plain document read.
    /// </summary>
    public static class CosmosDbSourceSettingsTranslator
    {
        public static string GetScript(AstAdfDataflowCosmosDbSourceSettingsNode settingsNode)
        {
            var buffer = new StringBuilder();

            DataflowExtensions.AddScriptProperty(buffer, "systemColumns", settingsNode.IncludeSystemColumns, AstAdfDataflowCosmosDbSourceSettingsNode.IncludeSystemColumnsDefaultValue, AstAdfDataflowCosmosDbSourceSettingsNode.IncludeSystemColumnsDataflowOverrideTypeDefaultValue, true, false);
            DataflowExtensions.AddScriptProperty(buffer, "batchSize", settingsNode.BatchSize, AstAdfDataflowCosmosDbSourceSettingsNode.BatchSizeDefaultValue, AstAdfDataflowCosmosDbSourceSettingsNode.BatchSizeDataflowOverrideTypeDefaultValue, false, false);
            DataflowExtensions.AddScriptProperty(buffer, "throughput", settingsNode.Throughput, AstAdfDataflowCosmosDbSourceSettingsNode.ThroughputDefaultValue, AstAdfDataflowCosmosDbSourceSettingsNode.ThroughputDataflowOverrideTypeDefaultValue, false, false);

            // A non-blank query selects documentQuery with its single quotes escaped; otherwise
            // the format is document.
            if (!string.IsNullOrWhiteSpace(settingsNode.Query))
            {
                buffer.AppendLine($"query: '{settingsNode.Query.Replace("'", "\\'")}',");
                buffer.AppendLine("format: 'documentQuery'");
            }
            else
            {
                buffer.AppendLine("format: 'document'");
            }

            return buffer.ToString();
        }
    }
}

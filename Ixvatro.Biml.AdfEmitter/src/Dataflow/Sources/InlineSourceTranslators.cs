/*
 * Builds the script text for inline data flow sources, with one translator per source kind. Each
 * translator starts from a shared prefix: either DataflowSourceTranslator.GetScript directly, or
 * one of the two base translators that add location properties on top of it. It then appends its
 * own options, a format or store line, in most cases the source settings, then the partition
 * settings, and finally AddOutputPostfix with the node's name. The file-based kinds share the
 * container, folder and file properties and the compression-name mapping in
 * InlineDocumentSourceBaseTranslator.
 */
using System;
using System.ComponentModel;
using System.Text;
using Ixvatro.Biml.AdfEmitter.Translators.Dataflow.Sources.SourceSettings;
using Ixvatro.Biml.Extensions;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.DataFactory.Extensions;

namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow.Sources
{
    public class InlineDocumentSourceBaseTranslator
    {
        /// <summary>
        /// Extends the common prefix with the file location: container, folderPath and fileName.
        /// Each value is compared against its own default and passed as an escaped value. No
        /// override-type default exists for these, so null is passed in that position.
        /// </summary>
        internal static string GetScript(AstAdfDataflowInlineDocumentSourceBaseNode astAdfDataflowInlineDocumentSourceNode)
        {
            StringBuilder strBuilder = new StringBuilder(DataflowSourceTranslator.GetScript(astAdfDataflowInlineDocumentSourceNode));

            strBuilder.AddScriptProperty("container", astAdfDataflowInlineDocumentSourceNode.Container, AstAdfDataflowInlineDocumentSourceBaseNode.ContainerDefaultValue, null, hasEscapedValue: true);
            strBuilder.AddScriptProperty("folderPath", astAdfDataflowInlineDocumentSourceNode.Folder, AstAdfDataflowInlineDocumentSourceBaseNode.FolderDefaultValue, null, hasEscapedValue: true);
            strBuilder.AddScriptProperty("fileName", astAdfDataflowInlineDocumentSourceNode.File, AstAdfDataflowInlineDocumentSourceBaseNode.FileDefaultValue, null, hasEscapedValue: true);

            return strBuilder.ToString();
        }

        /// <summary>
        /// Maps a compression name to its script spelling by exact, case-sensitive match. For
        /// example, "Gzip" becomes "gzip", while "TarGZip" and "ZipDeflate" keep their mixed case.
        /// Any other string, including a differently cased "GZip", is returned unchanged rather
        /// than rejected. The enum-based version in InlineTableSchemaSourceBaseTranslator throws in
        /// that case instead.
        /// </summary>
        internal static string GetCompressionType(string compressionType)
        {
            switch (compressionType)
            {
                case "Bzip2":
                    return "bzip2";
                case "Deflate":
                    return "deflate";
                case "Gzip":
                    return "gzip";
                case "Lz4":
                    return "lz4";
                case "Snappy":
                    return "snappy";
                case "Tar":
                    return "tar";
                case "TarGZip":
                    return "TarGZip";
                case "ZipDeflate":
                    return "ZipDeflate";
                default:
                    return compressionType;
            }
        }
    }
    
    internal class InlineAvroSourceTranslator
    {
        internal static string GetScript(AstAdfDataflowInlineAvroSourceNode astAdfDataflowInlineAvroSourceNode)
        {
            StringBuilder strBuilder = new StringBuilder(InlineDocumentSourceBaseTranslator.GetScript(astAdfDataflowInlineAvroSourceNode));

           // The codec is held as a string and compared with the name of the None member, so the
           // line is skipped only for exactly "None". Any other value is lower-cased and written
           // directly between quotes, without going through AddScriptProperty.
           if (astAdfDataflowInlineAvroSourceNode.CompressionCodec != AdfDataflowGeneralCompressionCodec.None.ToString())
            {
                strBuilder.AppendLine("compressionCodec:'" + astAdfDataflowInlineAvroSourceNode.CompressionCodec.ToString().ToLowerInvariant() + "',");
            }
            
            strBuilder.AppendLine("format: 'avro',");
            // The settings text is added with AppendLine, so it is always followed by a line break
            // before the partition settings, even when that text is empty.
            strBuilder.AppendLine(DataflowSourceSettingsBaseTranslator.ConvertSettingsNode(astAdfDataflowInlineAvroSourceNode.SourceSettings));
            strBuilder.AddPartitionSettings(astAdfDataflowInlineAvroSourceNode.PartitionSettings, astAdfDataflowInlineAvroSourceNode.PartitionOption);
            // The output postfix is added last, after every property, and takes the node's name.
            strBuilder.AddOutputPostfix(astAdfDataflowInlineAvroSourceNode.Name);

            return strBuilder.ToString();
        }
    }

    internal class InlineAzureMySqlSourceTranslator
    {
        internal static string GetScript(AstAdfDataflowInlineAzureMySqlSourceNode astAdfDataflowInlineAzureMySqlSourceNode)
        {
            // Starts from DataflowSourceTranslator.GetScript rather than from the table-schema
            // base that the other database sources use. As a result, this source writes tableName
            // against its own default value and never writes schemaName.
            var strBuilder = new StringBuilder(DataflowSourceTranslator.GetScript(astAdfDataflowInlineAzureMySqlSourceNode));

            strBuilder.AddScriptProperty("tableName", astAdfDataflowInlineAzureMySqlSourceNode.Table, AstAdfDataflowInlineAzureMySqlSourceNode.TableDefaultValue, null, hasEscapedValue: true);
            strBuilder.AppendLine("store: 'sqlserver',");
            strBuilder.AppendLine(DataflowSourceSettingsBaseTranslator.ConvertSettingsNode(astAdfDataflowInlineAzureMySqlSourceNode.SourceSettings));
            strBuilder.AddPartitionSettings(astAdfDataflowInlineAzureMySqlSourceNode.PartitionSettings, astAdfDataflowInlineAzureMySqlSourceNode.PartitionOption);
            strBuilder.AddOutputPostfix(astAdfDataflowInlineAzureMySqlSourceNode.Name);

            return strBuilder.ToString();
        }
    }

    internal class InlineAzurePostgreSqlSourceTranslator
    {
        internal static string GetScript(AstAdfDataflowInlineAzurePostgreSqlSourceNode astAdfDataflowInlineAzurePostgreSqlSourceNode)
        {
            // The table-schema base supplies tableName and schemaName before the store line. The
            // managed-instance and Azure SQL translators below follow the same sequence and differ
            // from this one only in the store value.
            var strBuilder = new StringBuilder(InlineTableSchemaSourceBaseTranslator.GetScript(astAdfDataflowInlineAzurePostgreSqlSourceNode));

            strBuilder.AppendLine("store: 'postgres',");
            strBuilder.AppendLine(DataflowSourceSettingsBaseTranslator.ConvertSettingsNode(astAdfDataflowInlineAzurePostgreSqlSourceNode.SourceSettings));
            strBuilder.AddPartitionSettings(astAdfDataflowInlineAzurePostgreSqlSourceNode.PartitionSettings, astAdfDataflowInlineAzurePostgreSqlSourceNode.PartitionOption);
            strBuilder.AddOutputPostfix(astAdfDataflowInlineAzurePostgreSqlSourceNode.Name);

            return strBuilder.ToString();
        }
    }

    internal class InlineAzureSqlMiSourceTranslator
    {
        internal static string GetScript(AstAdfDataflowInlineAzureSqlMiSourceNode astAdfDataflowInlineAzureSqlMiSourceNode)
        {
            var strBuilder = new StringBuilder(InlineTableSchemaSourceBaseTranslator.GetScript(astAdfDataflowInlineAzureSqlMiSourceNode));

            strBuilder.AppendLine("store: 'sqlserver',");
            strBuilder.AppendLine(DataflowSourceSettingsBaseTranslator.ConvertSettingsNode(astAdfDataflowInlineAzureSqlMiSourceNode.SourceSettings));
            strBuilder.AddPartitionSettings(astAdfDataflowInlineAzureSqlMiSourceNode.PartitionSettings, astAdfDataflowInlineAzureSqlMiSourceNode.PartitionOption);
            strBuilder.AddOutputPostfix(astAdfDataflowInlineAzureSqlMiSourceNode.Name);

            return strBuilder.ToString();
        }
    }

    internal class InlineAzureSqlSourceTranslator
    {
        internal static string GetScript(AstAdfDataflowInlineAzureSqlSourceNode astAdfDataflowInlineAzureSqlSourceNode)
        {
            var strBuilder = new StringBuilder(InlineTableSchemaSourceBaseTranslator.GetScript(astAdfDataflowInlineAzureSqlSourceNode));

            strBuilder.AppendLine("store: 'sqlserver',");
            strBuilder.AppendLine(DataflowSourceSettingsBaseTranslator.ConvertSettingsNode(astAdfDataflowInlineAzureSqlSourceNode.SourceSettings));
            strBuilder.AddPartitionSettings(astAdfDataflowInlineAzureSqlSourceNode.PartitionSettings, astAdfDataflowInlineAzureSqlSourceNode.PartitionOption);
            strBuilder.AddOutputPostfix(astAdfDataflowInlineAzureSqlSourceNode.Name);

            return strBuilder.ToString();
        }
    }

    internal class InlineDelimitedTextSourceTranslator
    {
        internal static string GetScript(AstAdfDataflowInlineDelimitedSourceNode astAdfDataflowInlineDelimitedSourceNode)
        {
            StringBuilder strBuilder = new StringBuilder(InlineDocumentSourceBaseTranslator.GetScript(astAdfDataflowInlineDelimitedSourceNode));

            // Compression lines are written only when the type is not "None". The type is passed
            // through GetCompressionType and the level is written as its ToString text, both
            // quoted by hand rather than through AddScriptProperty. For example, a type of "Bzip2"
            // is written as compressionType:'bzip2'.
            if (astAdfDataflowInlineDelimitedSourceNode.CompressionType != AdfDelimitedTextCompressionCodec.None.ToString())
            {
                string compressionType = InlineDocumentSourceBaseTranslator.GetCompressionType(astAdfDataflowInlineDelimitedSourceNode.CompressionType);
                strBuilder.AppendLine("compressionType:'" + compressionType + "',");
                strBuilder.AppendLine("compressionLevel:'" + astAdfDataflowInlineDelimitedSourceNode.CompressionLevel.ToString() + "',");
            }

            // The delimiter, escape, quote, encoding and null-value options are compared against
            // defaults taken from AstAdfDataflowInlineDelimitedSinkNode. All of them are passed as
            // escaped values.
            strBuilder.AddScriptProperty("rowDelimiter", astAdfDataflowInlineDelimitedSourceNode.RowDelimiter, AstAdfDataflowInlineDelimitedSinkNode.RowDelimiterDefaultValue, null, hasEscapedValue: true);
            strBuilder.AddScriptProperty("columnDelimiter", astAdfDataflowInlineDelimitedSourceNode.ColumnDelimiter, AstAdfDataflowInlineDelimitedSinkNode.ColumnDelimiterDefaultValue, null, hasEscapedValue: true);
            strBuilder.AddScriptProperty("escapeChar", astAdfDataflowInlineDelimitedSourceNode.EscapeChar, AstAdfDataflowInlineDelimitedSinkNode.EscapeCharDefaultValue, null, hasEscapedValue: true);
            strBuilder.AddScriptProperty("quoteChar", astAdfDataflowInlineDelimitedSourceNode.QuoteChar, AstAdfDataflowInlineDelimitedSinkNode.QuoteCharDefaultValue, null, hasEscapedValue:true);
            strBuilder.AddScriptProperty("encodingName", astAdfDataflowInlineDelimitedSourceNode.Encoding, AstAdfDataflowInlineDelimitedSinkNode.EncodingDefaultValue, null, hasEscapedValue: true);
            strBuilder.AddScriptProperty("nullValue", astAdfDataflowInlineDelimitedSourceNode.NullValue, AstAdfDataflowInlineDelimitedSinkNode.NullValueDefaultValue, null, hasEscapedValue:true);
            // columnNamesAsHeader is the only property here with an override-type default, and it
            // leaves hasEscapedValue unset.
            strBuilder.AddScriptProperty("columnNamesAsHeader", astAdfDataflowInlineDelimitedSourceNode.ColumnNamesAsHeader, AstAdfDataflowInlineDelimitedSinkNode.ColumnNamesAsHeaderDefaultValue, AstAdfDataflowInlineDelimitedSinkNode.ColumnNamesAsHeaderDataflowOverrideTypeDefaultValue);
            
            strBuilder.AppendLine("format: 'delimited',");
            strBuilder.AppendLine(DataflowSourceSettingsBaseTranslator.ConvertSettingsNode(astAdfDataflowInlineDelimitedSourceNode.SourceSettings));
            strBuilder.AddPartitionSettings(astAdfDataflowInlineDelimitedSourceNode.PartitionSettings, astAdfDataflowInlineDelimitedSourceNode.PartitionOption);
            strBuilder.AddOutputPostfix(astAdfDataflowInlineDelimitedSourceNode.Name);

            return strBuilder.ToString();
        }
    }

    internal class InlineDeltaSourceTranslator
    {
        internal static string GetScript(AstAdfDataflowInlineDeltaSourceNode astAdfDataflowInlineDeltaSourceNode)
        {
            var strBuilder = new StringBuilder(DataflowSourceTranslator.GetScript(astAdfDataflowInlineDeltaSourceNode));

            // When the linked service is a Data Lake Gen1 or Gen2 node, the location is written as
            // fileSystem. For any other linked service type, and for a null one (an is-test fails
            // on null), it is written as container.
            if (astAdfDataflowInlineDeltaSourceNode.LinkedService is AstAdfAzureDataLakeStoreGen1LinkedServiceNode || astAdfDataflowInlineDeltaSourceNode.LinkedService is AstAdfAzureDataLakeStoreGen2LinkedServiceNode)
            {
                strBuilder.AddScriptProperty("fileSystem", astAdfDataflowInlineDeltaSourceNode.FileSystem, AstAdfDataflowInlineDeltaSourceNode.FileSystemDefaultValue, null, hasEscapedValue: true);
            }
            else
            {
                strBuilder.AddScriptProperty("container", astAdfDataflowInlineDeltaSourceNode.Container, AstAdfDataflowInlineDeltaSourceNode.ContainerDefaultValue, null, hasEscapedValue: true);
            }

            strBuilder.AddScriptProperty("folderPath", astAdfDataflowInlineDeltaSourceNode.Folder, AstAdfDataflowInlineDeltaSourceNode.FolderDefaultValue, null, hasEscapedValue: true);

            if (astAdfDataflowInlineDeltaSourceNode.CompressionType != AdfDelimitedTextCompressionCodec.None.ToString())
            {
                var compressionType = InlineDocumentSourceBaseTranslator.GetCompressionType(astAdfDataflowInlineDeltaSourceNode.CompressionType);
                // Compression goes through AddScriptProperty with null for both defaults, so the
                // mapped type and the level's ToString text are handed over whatever their values.
                strBuilder.AddScriptProperty("compressionType", compressionType, null, null, true, true);
                strBuilder.AddScriptProperty("compressionLevel", astAdfDataflowInlineDeltaSourceNode.CompressionLevel.ToString(), null, null, true, true);
            }

            strBuilder.AddScriptProperty("versionAsOf", astAdfDataflowInlineDeltaSourceNode.VersionAsOf, AstAdfDataflowInlineDeltaSourceNode.VersionAsOfDefaultValue, null, hasEscapedValue: true);
            
            var timestampAsOfValue = astAdfDataflowInlineDeltaSourceNode.TimestampAsOf;
            // timestampAsOf is written only when the value differs from the override-type default
            // and parses as a date and time; an unparseable string is dropped silently. Parsing
            // uses the current culture, and a string without an offset is read as local time by
            // the DateTimeOffset constructor. The emitted Unix seconds therefore depend on the
            // machine's time zone: on a machine one hour further east, the same text yields a
            // value 3600 smaller.
            if (timestampAsOfValue != AstAdfDataflowInlineDeltaSourceNode.TimestampAsOfDataflowOverrideTypeDefaultValue && DateTime.TryParse(timestampAsOfValue, out var value))
            {
                var timeStamp = new DateTimeOffset(value).ToUnixTimeSeconds();
                // The seconds value is wrapped in toTimestamp(...) and written directly, unquoted,
                // rather than through AddScriptProperty.
                strBuilder.AppendLine($"timestampAsOf:(toTimestamp({timeStamp})),");
            }

            // The node's AllowNoFilesFound value is written under the script name
            // ignoreNoFilesFound, checked against both its plain default and its override-type
            // default.
            strBuilder.AddScriptProperty("ignoreNoFilesFound", astAdfDataflowInlineDeltaSourceNode.AllowNoFilesFound, AstAdfDataflowInlineDeltaSourceNode.AllowNoFilesFoundDefaultValue, AstAdfDataflowInlineDeltaSourceNode.AllowNoFilesFoundDataflowOverrideTypeDefaultValue);

            strBuilder.AppendLine("format: 'delta',");
            strBuilder.AddPartitionSettings(astAdfDataflowInlineDeltaSourceNode.PartitionSettings, astAdfDataflowInlineDeltaSourceNode.PartitionOption);
            strBuilder.AddOutputPostfix(astAdfDataflowInlineDeltaSourceNode.Name);

            return strBuilder.ToString();
        }
    }
}

/*
 * Turns inline dataflow source nodes into fragments of data flow script text, with one static
 * translator per source kind. Each GetScript seeds a StringBuilder with shared base output. File
 * formats use InlineDocumentSourceBaseTranslator and database stores use
 * InlineTableSchemaSourceBaseTranslator. It then appends its own property lines, a format or store
 * line, the source settings script, the partition settings and, last, the output postfix built
 * from the node name. Compression lines are written only when the node's compression value differs
 * from the name of the None codec. The methods keep no state, so they can be called in any order.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow.Sources
{
    using System.Text;
    using Ixvatro.Languages.Biml.DataFactory;

    /// <summary>
    /// Builds the script for an inline Excel source, and has its own compression-name mapping
    /// instead of the shared one.
    /// </summary>
    internal class InlineExcelSourceTranslator
    {
        internal static string GetScript(AstAdfDataflowInlineExcelSourceNode astAdfDataflowInlineExcelSourceNode)
        {
            // The base document output comes first, so the Excel-specific lines below are appended
            // after it in the same fragment.
            var buffer = new StringBuilder(InlineDocumentSourceBaseTranslator.GetScript(astAdfDataflowInlineExcelSourceNode));

            // The compression setting is a string compared with the enum member's name, so "None"
            // skips both compression lines, and any other value, including one the mapping does
            // not know, emits them.
            if (astAdfDataflowInlineExcelSourceNode.CompressionType !=
                AdfExcelCompressionCodec.None.ToString())
            {
                var compressType =
                    GetCompressionType(astAdfDataflowInlineExcelSourceNode.CompressionType);
                // compressionType and compressionLevel are written together, so a level is emitted
                // even when only a type was chosen.
                buffer.AppendLine($"compressionType:'{compressType}',");
                buffer.AppendLine(
                    $"compressionLevel:'{astAdfDataflowInlineExcelSourceNode.CompressionLevel}',");
            }

            // Each property goes through AddScriptProperty with its default value, so the helper
            // decides from the value and the flags whether a line appears.
            DataflowExtensions.AddScriptProperty(buffer, "sheetName", astAdfDataflowInlineExcelSourceNode.Sheet,
                AstAdfDataflowInlineExcelSourceNode.SheetDefaultValue, null, false, true);
            // sheetIndex is the only Excel property here that passes an override-type default,
            // next to sheetName, which is passed before it.
            DataflowExtensions.AddScriptProperty(buffer, "sheetIndex", astAdfDataflowInlineExcelSourceNode.Index,
                AstAdfDataflowInlineExcelSourceNode.IndexDefaultValue,
                AstAdfDataflowInlineExcelSourceNode.IndexDataflowOverrideTypeDefaultValue, false, false);
            DataflowExtensions.AddScriptProperty(buffer, "range", astAdfDataflowInlineExcelSourceNode.Range,
                AstAdfDataflowInlineExcelSourceNode.RangeDefaultValue, null, false, true);
            DataflowExtensions.AddScriptProperty(buffer, "nullValue", astAdfDataflowInlineExcelSourceNode.NullValue,
                AstAdfDataflowInlineExcelSourceNode.NullValueDefaultValue, null, false, true);
            // firstRowAsHeader passes true for the first flag, like the boolean-style settings in
            // the other translators, while the string properties pass false, true.
            DataflowExtensions.AddScriptProperty(buffer, "firstRowAsHeader",
                astAdfDataflowInlineExcelSourceNode.FirstRowAsHeader,
                AstAdfDataflowInlineExcelSourceNode.FirstRowAsHeaderDefaultValue, null, true, false);

            // The format line follows the Excel properties and precedes the settings block, so the
            // settings script lands after it.
            buffer.AppendLine("format: 'excel',");
            // The node's SourceSettings are turned into script by ConvertSettingsNode, and the
            // result is appended as its own line.
            buffer.AppendLine(
                SourceSettings.DataflowSourceSettingsBaseTranslator.ConvertSettingsNode(
                    astAdfDataflowInlineExcelSourceNode.SourceSettings));
            DataflowExtensions.AddPartitionSettings(buffer,
                astAdfDataflowInlineExcelSourceNode.PartitionSettings,
                astAdfDataflowInlineExcelSourceNode.PartitionOption);
            // The output postfix is appended last here and in every translator in this file, after
            // all properties and settings.
            DataflowExtensions.AddOutputPostfix(buffer, astAdfDataflowInlineExcelSourceNode.Name);

            return buffer.ToString();
        }

        /// <summary>
        /// Maps compression names to the spelling written into the script, for example "Gzip" to
        /// "gzip".
        /// </summary>
        private static string GetCompressionType(string compressionType)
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
                // ZipDeflate keeps its mixed case, unlike the other names, which are lowercased.
                case "ZipDeflate":
                    return "ZipDeflate";
                // Unmatched values, including expressions or null, are returned unchanged and
                // written as given.
                default:
                    return compressionType;
            }
        }
    }

    /// <summary>
    /// Builds the script for an inline JSON source: compression, encoding, the format line, then
    /// settings, partitions and postfix.
    /// </summary>
    internal class InlineJsonSourceTranslator
    {
        internal static string GetScript(AstAdfDataflowInlineJsonSourceNode astAdfDataflowInlineJsonSourceNode)
        {
            var buffer = new StringBuilder(InlineDocumentSourceBaseTranslator.GetScript(astAdfDataflowInlineJsonSourceNode));

            // The check compares against the None name of AdfDelimitedTextCompressionCodec rather
            // than a JSON-specific enum, so only the literal "None" suppresses compression output.
            if (astAdfDataflowInlineJsonSourceNode.CompressionType != AdfDelimitedTextCompressionCodec.None.ToString())
            {
                // The name mapping here comes from the shared base translator, not from the
                // private Excel mapping above.
                var compressType = InlineDocumentSourceBaseTranslator.GetCompressionType(astAdfDataflowInlineJsonSourceNode.CompressionType);
                buffer.AppendLine($"compressionType:'{compressType}',");
                buffer.AppendLine($"compressionLevel:'{astAdfDataflowInlineJsonSourceNode.CompressionLevel}',");
            }

            // encodingName is emitted through AddScriptProperty, so its presence depends on the
            // node value and EncodingDefaultValue.
            DataflowExtensions.AddScriptProperty(buffer, "encodingName", astAdfDataflowInlineJsonSourceNode.Encoding, AstAdfDataflowInlineJsonSourceNode.EncodingDefaultValue, null, false, true);

            buffer.AppendLine("format: 'json',");
            buffer.AppendLine(SourceSettings.DataflowSourceSettingsBaseTranslator.ConvertSettingsNode(astAdfDataflowInlineJsonSourceNode.SourceSettings));
            DataflowExtensions.AddPartitionSettings(buffer, astAdfDataflowInlineJsonSourceNode.PartitionSettings, astAdfDataflowInlineJsonSourceNode.PartitionOption);
            DataflowExtensions.AddOutputPostfix(buffer, astAdfDataflowInlineJsonSourceNode.Name);

            return buffer.ToString();
        }
    }

    /// <summary>
    /// Builds the script for an inline ORC source, which has a codec but no compression level.
    /// </summary>
    internal class InlineOrcSourceTranslator
    {
        internal static string GetScript(
            AstAdfDataflowInlineOrcSourceNode astAdfDataflowInlineOrcSourceNode)
        {
            var buffer = new StringBuilder(InlineDocumentSourceBaseTranslator.GetScript(astAdfDataflowInlineOrcSourceNode));

            if (astAdfDataflowInlineOrcSourceNode.CompressionCodec !=
                AdfOrcCompressionCodec.None.ToString())
            {
                // The codec is written by lowercasing its text, for example "Snappy" becomes
                // 'snappy'; calling ToString on the string does not change it.
                buffer.AppendLine(
                    $"compressionCodec:'{astAdfDataflowInlineOrcSourceNode.CompressionCodec.ToString().ToLowerInvariant()}',");
            }

            buffer.AppendLine("format: 'orc',");
            buffer.AppendLine(
                SourceSettings.DataflowSourceSettingsBaseTranslator.ConvertSettingsNode(
                    astAdfDataflowInlineOrcSourceNode.SourceSettings));
            DataflowExtensions.AddPartitionSettings(buffer,
                astAdfDataflowInlineOrcSourceNode.PartitionSettings,
                astAdfDataflowInlineOrcSourceNode.PartitionOption);
            DataflowExtensions.AddOutputPostfix(buffer, astAdfDataflowInlineOrcSourceNode.Name);

            return buffer.ToString();
        }
    }

    /// <summary>
    /// Database-store sources start from the table-schema base and write a store line where file
    /// formats write a format line.
    /// </summary>
    internal class InlineSnowflakeSourceTranslator
    {
        internal static string GetScript(AstAdfDataflowInlineSnowflakeSourceNode astAdfDataflowInlineSnowflakeSourceNode)
        {
            var buffer = new StringBuilder(InlineTableSchemaSourceBaseTranslator.GetScript(astAdfDataflowInlineSnowflakeSourceNode));
            // The store name is a fixed literal, and the settings script follows it.
            buffer.AppendLine("store: 'snowflake',");
            buffer.AppendLine(SourceSettings.DataflowSourceSettingsBaseTranslator.ConvertSettingsNode(astAdfDataflowInlineSnowflakeSourceNode.SourceSettings));
            DataflowExtensions.AddPartitionSettings(buffer, astAdfDataflowInlineSnowflakeSourceNode.PartitionSettings, astAdfDataflowInlineSnowflakeSourceNode.PartitionOption);
            DataflowExtensions.AddOutputPostfix(buffer, astAdfDataflowInlineSnowflakeSourceNode.Name);

            return buffer.ToString();
        }
    }

    /// <summary>
    /// Same layout as the Snowflake translator, differing only in the store literal and node type.
    /// </summary>
    internal class InlineSqlServerSourceTranslator
    {
        internal static string GetScript(AstAdfDataflowInlineSqlServerSourceNode astAdfDataflowInlineSqlServerSourceNode)
        {
            var buffer = new StringBuilder(InlineTableSchemaSourceBaseTranslator.GetScript(astAdfDataflowInlineSqlServerSourceNode));
            buffer.AppendLine("store: 'sqlserver',");
            buffer.AppendLine(SourceSettings.DataflowSourceSettingsBaseTranslator.ConvertSettingsNode(astAdfDataflowInlineSqlServerSourceNode.SourceSettings));
            DataflowExtensions.AddPartitionSettings(buffer, astAdfDataflowInlineSqlServerSourceNode.PartitionSettings, astAdfDataflowInlineSqlServerSourceNode.PartitionOption);
            DataflowExtensions.AddOutputPostfix(buffer, astAdfDataflowInlineSqlServerSourceNode.Name);

            return buffer.ToString();
        }
    }

    /// <summary>
    /// Same layout again, with the store written as 'synapseanalytics'.
    /// </summary>
    internal class InlineSynapseSourceTranslator
    {
        internal static string GetScript(AstAdfDataflowInlineSynapseSourceNode astAdfDataflowInlineSynapseSourceNode)
        {
            var buffer = new StringBuilder(InlineTableSchemaSourceBaseTranslator.GetScript(astAdfDataflowInlineSynapseSourceNode));
            buffer.AppendLine("store: 'synapseanalytics',");
            buffer.AppendLine(SourceSettings.DataflowSourceSettingsBaseTranslator.ConvertSettingsNode(astAdfDataflowInlineSynapseSourceNode.SourceSettings));
            DataflowExtensions.AddPartitionSettings(buffer, astAdfDataflowInlineSynapseSourceNode.PartitionSettings, astAdfDataflowInlineSynapseSourceNode.PartitionOption);
            DataflowExtensions.AddOutputPostfix(buffer, astAdfDataflowInlineSynapseSourceNode.Name);

            return buffer.ToString();
        }
    }

    /// <summary>
    /// Builds the script for an inline XML source, like JSON plus a nullValue property.
    /// </summary>
    internal class InlineXmlSourceTranslator
    {
        internal static string GetScript(AstAdfDataflowInlineXmlSourceNode astAdfDataflowInlineXmlSourceNode)
        {
            var buffer = new StringBuilder(InlineDocumentSourceBaseTranslator.GetScript(astAdfDataflowInlineXmlSourceNode));

            // As in the JSON translator, the None check uses the delimited-text codec's name.
            if (astAdfDataflowInlineXmlSourceNode.CompressionType != AdfDelimitedTextCompressionCodec.None.ToString())
            {
                var compressType = InlineDocumentSourceBaseTranslator.GetCompressionType(astAdfDataflowInlineXmlSourceNode.CompressionType);
                buffer.AppendLine($"compressionType:'{compressType}',");
                buffer.AppendLine($"compressionLevel:'{astAdfDataflowInlineXmlSourceNode.CompressionLevel}',");
            }

            DataflowExtensions.AddScriptProperty(buffer, "encodingName", astAdfDataflowInlineXmlSourceNode.Encoding, AstAdfDataflowInlineXmlSourceNode.EncodingDefaultValue, null, false, true);
            // nullValue follows encodingName, so the property lines keep this fixed order in the
            // output.
            DataflowExtensions.AddScriptProperty(buffer, "nullValue", astAdfDataflowInlineXmlSourceNode.NullValue, AstAdfDataflowInlineXmlSourceNode.NullValueDefaultValue, null, false, true);

            buffer.AppendLine("format: 'xml',");
            buffer.AppendLine(SourceSettings.DataflowSourceSettingsBaseTranslator.ConvertSettingsNode(astAdfDataflowInlineXmlSourceNode.SourceSettings));
            DataflowExtensions.AddPartitionSettings(buffer, astAdfDataflowInlineXmlSourceNode.PartitionSettings, astAdfDataflowInlineXmlSourceNode.PartitionOption);
            DataflowExtensions.AddOutputPostfix(buffer, astAdfDataflowInlineXmlSourceNode.Name);

            return buffer.ToString();
        }
    }
}

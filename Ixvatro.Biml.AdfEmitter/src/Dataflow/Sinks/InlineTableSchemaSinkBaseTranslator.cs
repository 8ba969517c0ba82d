/*
 * Holds the shared header for table-based inline sinks and an enum-based codec mapping. GetScript
 * seeds a builder with the common sink header and adds tableName, schemaName and the table format
 * line. It returns plain text so the PostgreSQL, SQL, Snowflake and Synapse translators can add
 * their store line and settings before closing. The codec mapping gives the same results as the
 * string-based one in InlineDocumentSinkBaseTranslator, but throws on unlisted values instead of
 * passing them through.
 */
using System.ComponentModel;

using Ixvatro.Biml.Extensions.ExtensionPointExecution.Adf.Signatures;

using Ixvatro.Languages.Biml.Transformation.Translator;
using Ixvatro.Languages.Biml.Transformation.Transformer;

using Ixvatro.Biml.AdfEmitter.Translators.Dataflow;
using Ixvatro.Biml.AdfEmitter.Translators.Dataflow.Sinks.SinkSettings;
using System.Text;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Biml.CoreLowerer.SchemaManagement;

namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow.Sinks
{
    public class InlineTableSchemaSinkBaseTranslator
    {
        internal static string GetScript(AstAdfDataflowInlineTableSchemaSinkBaseNode astAdfDataflowInlineTableSchemaSinkBaseNode)
        {
            var scriptBuilder = new StringBuilder(DataflowSinkTranslator.GetScript(astAdfDataflowInlineTableSchemaSinkBaseNode));

            scriptBuilder.AddScriptProperty("tableName", astAdfDataflowInlineTableSchemaSinkBaseNode.Table, AstAdfDataflowInlineTableSchemaSinkBaseNode.TableDefaultValue);
            scriptBuilder.AddScriptProperty("schemaName", astAdfDataflowInlineTableSchemaSinkBaseNode.Schema, AstAdfDataflowInlineTableSchemaSinkBaseNode.SchemaDefaultValue);
            scriptBuilder.AppendLine("format: 'table',");

            // There is no closing step here. Each caller finishes through GetSinkScriptEnd after
            // adding its own lines.
            return scriptBuilder.ToString();
        }

        /// <summary>
        /// Maps a codec enum value to its script text: Gzip gives gzip, and TarGZip and ZipDeflate
        /// keep their mixed case. None or any other unlisted value throws
        /// InvalidEnumArgumentException, so callers must filter out None first.
        /// </summary>
        internal static string GetCompressionType(AdfDelimitedTextCompressionCodec compressionType)
        {
            switch (compressionType)
            {
                case AdfDelimitedTextCompressionCodec.Bzip2:
                    return "bzip2";

                case AdfDelimitedTextCompressionCodec.Deflate:
                    return "deflate";

                case AdfDelimitedTextCompressionCodec.Gzip:
                    return "gzip";

                case AdfDelimitedTextCompressionCodec.Lz4:
                    return "lz4";

                case AdfDelimitedTextCompressionCodec.Snappy:
                    return "snappy";

                case AdfDelimitedTextCompressionCodec.Tar:
                    return "tar";

                case AdfDelimitedTextCompressionCodec.TarGZip:
                    return "TarGZip";

                case AdfDelimitedTextCompressionCodec.ZipDeflate:
                    return "ZipDeflate";

                default:
                    throw new InvalidEnumArgumentException("This is not a valid value of AdfDelimitedTextCompressionCodec enum type");
            }
        }
    }
}

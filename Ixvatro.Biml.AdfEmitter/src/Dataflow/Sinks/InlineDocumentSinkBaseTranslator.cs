/*
 * Holds two helpers shared by the file-based inline sinks. The first seeds a builder with the
 * common sink header, appends container, folderPath and fileName, and returns plain text that the
 * Avro, JSON, ORC and delimited translators wrap in their own builders. The second turns a
 * compression codec name into the string written to the script.
 */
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
    public class InlineDocumentSinkBaseTranslator
    {
        internal static string GetScript(AstAdfDataflowInlineDocumentSinkBaseNode astAdfDataflowInlineDocumentSinkBaseNode)
        {
            var scriptBuilder = new StringBuilder(DataflowSinkTranslator.GetScript(astAdfDataflowInlineDocumentSinkBaseNode));

            scriptBuilder.AddScriptProperty("container", astAdfDataflowInlineDocumentSinkBaseNode.Container, AstAdfDataflowInlineDocumentSinkBaseNode.ContainerDefaultValue);
            scriptBuilder.AddScriptProperty("folderPath", astAdfDataflowInlineDocumentSinkBaseNode.Folder, AstAdfDataflowInlineDocumentSinkBaseNode.FolderDefaultValue);
            scriptBuilder.AddScriptProperty("fileName", astAdfDataflowInlineDocumentSinkBaseNode.File, AstAdfDataflowInlineDocumentSinkBaseNode.FileDefaultValue);

            // Returns without calling GetSinkScriptEnd, because callers append format-specific
            // lines and then close the sink themselves.
            return scriptBuilder.ToString();
        }

        /// <summary>
        /// Switches on enum member names through nameof, so matching is exact and case-sensitive.
        /// Gzip gives gzip, and TarGZip and ZipDeflate keep their mixed case. Any other string,
        /// including None, an unlisted name or lowercase gzip, is returned unchanged, and null
        /// returns null.
        /// </summary>
        internal static string GetCompressionType(string compressionType)
        {
            switch (compressionType)
            {
                case nameof(AdfDelimitedTextCompressionCodec.Bzip2):
                    return "bzip2";

                case nameof(AdfDelimitedTextCompressionCodec.Deflate):
                    return "deflate";

                case nameof(AdfDelimitedTextCompressionCodec.Gzip):
                    return "gzip";

                case nameof(AdfDelimitedTextCompressionCodec.Lz4):
                    return "lz4";

                case nameof(AdfDelimitedTextCompressionCodec.Snappy):
                    return "snappy";

                case nameof(AdfDelimitedTextCompressionCodec.Tar):
                    return "tar";

                case nameof(AdfDelimitedTextCompressionCodec.TarGZip):
                    return "TarGZip";

                case nameof(AdfDelimitedTextCompressionCodec.ZipDeflate):
                    return "ZipDeflate";

                default:
                    return compressionType;
            }
        }
    }
}

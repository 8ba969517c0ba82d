/*
 * Builds the script for an inline JSON sink from the shared document-sink header. It adds
 * compression lines when the codec string is not None, then an encodingName property passed with
 * its default constant, the fixed json format line and optional document settings, and closes
 * through GetSinkScriptEnd.
 */
using System.Linq;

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
    internal class InlineJsonSinkTranslator
    {
        public static string GetScript(AstAdfDataflowInlineJsonSinkNode sinkNode)
        {
            var scriptBuilder = new StringBuilder(InlineDocumentSinkBaseTranslator.GetScript(sinkNode));
            // A codec such as Deflate is mapped to deflate by the shared helper, and
            // compressionLevel is written beside it from CompressionLevel.ToString(). Both calls
            // pass required: true.
            if (sinkNode.CompressionType != AdfDelimitedTextCompressionCodec.None.ToString())
            {
                var compressionCodec = InlineDocumentSinkBaseTranslator.GetCompressionType(sinkNode.CompressionType);
                scriptBuilder.AddScriptProperty("compressionType", compressionCodec, required: true, quoteText: true);
                scriptBuilder.AddScriptProperty("compressionLevel", sinkNode.CompressionLevel.ToString(), required: true, quoteText: true);
            }

            scriptBuilder.AddScriptProperty("encodingName", sinkNode.Encoding, AstAdfDataflowInlineJsonSinkNode.EncodingDefaultValue);
            scriptBuilder.AppendLine("format: 'json',");
            if (sinkNode.SinkSettings != null)
            {
                scriptBuilder.Append(DocumentSinkSettingsTranslator.GetScript(sinkNode.SinkSettings));
            }

            return DataflowSinkTranslator.GetSinkScriptEnd(sinkNode, scriptBuilder);
        }
    }
}

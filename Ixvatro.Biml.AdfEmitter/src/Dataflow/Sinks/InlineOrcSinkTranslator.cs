/*
 * Builds the script for an inline ORC sink. It writes the document-sink header, a compressionCodec
 * line when the codec is not None, the fixed orc format line and optional document settings, then
 * closes with GetSinkScriptEnd.
 */
using System;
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
    internal class InlineOrcSinkTranslator
    {
        public static string GetScript(AstAdfDataflowInlineOrcSinkNode sinkNode)
        {
            var scriptBuilder = new StringBuilder(InlineDocumentSinkBaseTranslator.GetScript(sinkNode));

            // The codec is compared with the None member of AdfOrcCompressionCodec. Any other
            // value is lowercased with ToLowerInvariant instead of going through the shared codec
            // mapping, so a value Snappy would give compressionCodec:'snappy',.
            if (sinkNode.CompressionCodec != AdfOrcCompressionCodec.None.ToString())
            {
                scriptBuilder.AppendLine("compressionCodec:'" + sinkNode.CompressionCodec.ToString().ToLowerInvariant() + "',");
            }

            scriptBuilder.AppendLine("format: 'orc',");
            if (sinkNode.SinkSettings != null)
            {
                scriptBuilder.Append(DocumentSinkSettingsTranslator.GetScript(sinkNode.SinkSettings));
            }

            return DataflowSinkTranslator.GetSinkScriptEnd(sinkNode, scriptBuilder);
        }
    }
}

/*
 * Produces the script for an inline Avro sink by adding Avro lines to the shared document-sink
 * header (container, folderPath, fileName) from InlineDocumentSinkBaseTranslator, then closing
 * through DataflowSinkTranslator.GetSinkScriptEnd. The format line is always written, while the
 * codec line and the document settings appear only when set.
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
    internal class InlineAvroSinkTranslator
    {
        public static string GetScript(AstAdfDataflowInlineAvroSinkNode sinkNode)
        {
            var scriptBuilder = new StringBuilder(InlineDocumentSinkBaseTranslator.GetScript(sinkNode));
            // The codec is held as a string and compared with the name of the None member. Any
            // other value is lowercased into a line such as compressionCodec:'snappy',.
            if (sinkNode.CompressionCodec != AdfDataflowGeneralCompressionCodec.None.ToString())
            {
                scriptBuilder.AppendLine("compressionCodec:'" + sinkNode.CompressionCodec.ToString().ToLowerInvariant() + "',");
            }

            scriptBuilder.AppendLine("format: 'avro',");
            if (sinkNode.SinkSettings != null)
            {
                scriptBuilder.Append(DocumentSinkSettingsTranslator.GetScript(sinkNode.SinkSettings));
            }

            return DataflowSinkTranslator.GetSinkScriptEnd(sinkNode, scriptBuilder);
        }
    }
}

/*
 * Builds the script text for a sink bound to a defined dataset. The common sink header from
 * DataflowSinkTranslator.GetScript seeds a StringBuilder, optional settings are appended, and
 * GetSinkScriptEnd receives the builder to produce the returned string.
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
    internal class DefinedDataflowDatasetSinkTranslator
    {
        public static string GetScript(AstAdfDataflowDefinedDatasetSinkNode sinkNode)
        {
            var scriptBuilder = new StringBuilder(DataflowSinkTranslator.GetScript(sinkNode));
            // Settings are optional. When none are set, the header goes straight to the closing
            // step.
            if (sinkNode.SinkSettings != null)
            {
                scriptBuilder.Append(DataflowSinkSettingsBaseTranslator.ConvertSettingsNode(sinkNode.SinkSettings));
            }

            return DataflowSinkTranslator.GetSinkScriptEnd(sinkNode, scriptBuilder);
        }
    }
}

/*
 * Emits the script for an inline Synapse sink in this order: the table-schema header lines, the
 * synapseanalytics store line, SQL script settings when present, and finally the closing step from
 * GetSinkScriptEnd.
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
    internal class InlineSynapseSinkTranslator
    {
        internal static string GetScript(AstAdfDataflowInlineSynapseSinkNode astAdfDataflowInlineSynapseSinkNode)
        {
            var scriptBuilder = new StringBuilder(InlineTableSchemaSinkBaseTranslator.GetScript(astAdfDataflowInlineSynapseSinkNode));

            scriptBuilder.AppendLine("store: 'synapseanalytics',");

            if (astAdfDataflowInlineSynapseSinkNode.SinkSettings != null)
            {
                // Settings go through the same SQL script translator as the SQL Server sinks, and
                // AppendLine adds a line break after them. A null SinkSettings skips this step.
                scriptBuilder.AppendLine(SqlScriptSinkSettingsTranslator.GetScript(astAdfDataflowInlineSynapseSinkNode.SinkSettings));
            }

            return DataflowSinkTranslator.GetSinkScriptEnd(astAdfDataflowInlineSynapseSinkNode, scriptBuilder);
        }
    }
}

/*
 * Emits the script for an AzureSqlMi inline sink in this order: the table-schema header lines from
 * InlineTableSchemaSinkBaseTranslator, the sqlserver store line, optional SQL script settings,
 * then the closing step from GetSinkScriptEnd.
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
    internal class InlineAzureSqlMiSinkTranslator
    {
        internal static string GetScript(AstAdfDataflowInlineAzureSqlMiSinkNode astAdfDataflowInlineAzureSqlMiSinkNode)
        {
            var scriptBuilder = new StringBuilder(InlineTableSchemaSinkBaseTranslator.GetScript(astAdfDataflowInlineAzureSqlMiSinkNode));

            scriptBuilder.AppendLine("store: 'sqlserver',");

            // A null SinkSettings skips the settings text entirely.
            if (astAdfDataflowInlineAzureSqlMiSinkNode.SinkSettings != null)
            {
                // AppendLine puts a line break after the settings text before the builder goes to
                // the closing step.
                scriptBuilder.AppendLine(SqlScriptSinkSettingsTranslator.GetScript(astAdfDataflowInlineAzureSqlMiSinkNode.SinkSettings));
            }

            return DataflowSinkTranslator.GetSinkScriptEnd(astAdfDataflowInlineAzureSqlMiSinkNode, scriptBuilder);
        }
    }
}

/*
 * Emits the script for an inline Azure SQL sink. It takes the table-schema header (tableName,
 * schemaName, format 'table'), adds the sqlserver store line and any SQL script settings, and
 * hands the builder to GetSinkScriptEnd for the final string.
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
    internal class InlineAzureSqlSinkTranslator
    {
        internal static string GetScript(AstAdfDataflowInlineAzureSqlSinkNode astAdfDataflowInlineAzureSqlSinkNode)
        {
            var scriptBuilder = new StringBuilder(InlineTableSchemaSinkBaseTranslator.GetScript(astAdfDataflowInlineAzureSqlSinkNode));

            scriptBuilder.AppendLine("store: 'sqlserver',");

            if (astAdfDataflowInlineAzureSqlSinkNode.SinkSettings != null)
            {
                // AppendLine follows the settings text with a line break. A null SinkSettings adds
                // nothing here.
                scriptBuilder.AppendLine(SqlScriptSinkSettingsTranslator.GetScript(astAdfDataflowInlineAzureSqlSinkNode.SinkSettings));
            }

            return DataflowSinkTranslator.GetSinkScriptEnd(astAdfDataflowInlineAzureSqlSinkNode, scriptBuilder);
        }
    }
}

/*
 * Emits the script for an inline Azure PostgreSQL sink. The table-schema base supplies the header
 * plus the tableName, schemaName and format lines, optional SQL script settings follow, and the
 * store line is written last before GetSinkScriptEnd closes the builder.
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
    internal class InlineAzurePostgreSqlSinkTranslator
    {
        internal static string GetScript(AstAdfDataflowInlineAzurePostgreSqlSinkNode astAdfDataflowInlineAzurePostgreSqlSinkNode)
        {
            var scriptBuilder = new StringBuilder(InlineTableSchemaSinkBaseTranslator.GetScript(astAdfDataflowInlineAzurePostgreSqlSinkNode));
            if (astAdfDataflowInlineAzurePostgreSqlSinkNode.SinkSettings != null)
            {
                scriptBuilder.Append(SqlScriptSinkSettingsTranslator.GetScript(astAdfDataflowInlineAzurePostgreSqlSinkNode.SinkSettings));
            }

            // The store line is appended after the settings, so in the output it follows any
            // settings lines instead of preceding them.
            scriptBuilder.AppendLine("store: 'postgres',");
            return DataflowSinkTranslator.GetSinkScriptEnd(astAdfDataflowInlineAzurePostgreSqlSinkNode, scriptBuilder);
        }
    }
}

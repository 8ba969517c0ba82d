/*
 * Emits the script for an inline Snowflake sink. The table-schema base writes the header,
 * tableName, schemaName and table format lines, the snowflake store line follows, then
 * Snowflake-specific settings if any are set, and GetSinkScriptEnd produces the final string.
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
    internal class InlineSnowflakeSinkTranslator
    {
        internal static string GetScript(AstAdfDataflowInlineSnowflakeSinkNode astAdfDataflowInlineSnowflakeSinkNode)
        {
            var scriptBuilder = new StringBuilder(InlineTableSchemaSinkBaseTranslator.GetScript(astAdfDataflowInlineSnowflakeSinkNode));
            scriptBuilder.AppendLine("store: 'snowflake',");
            // This sink uses SnowflakeSinkSettingsTranslator rather than the SQL script settings
            // translator used by the SQL Server family. Null settings add nothing.
            if (astAdfDataflowInlineSnowflakeSinkNode.SinkSettings != null)
            {
                scriptBuilder.Append(SnowflakeSinkSettingsTranslator.GetScript(astAdfDataflowInlineSnowflakeSinkNode.SinkSettings));
            }

            return DataflowSinkTranslator.GetSinkScriptEnd(astAdfDataflowInlineSnowflakeSinkNode, scriptBuilder);
        }
    }
}

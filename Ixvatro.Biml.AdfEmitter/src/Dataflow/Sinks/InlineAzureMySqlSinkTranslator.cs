/*
 * Emits the script for an inline Azure MySQL sink on the common sink header directly, not through
 * the table-schema base. So only a tableName line is added, followed by the store line, optional
 * SQL script settings and the closing step.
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
    internal class InlineAzureMySqlSinkTranslator
    {
        public static string GetScript(AstAdfDataflowInlineAzureMySqlSinkNode sinkNode)
        {
            var scriptBuilder = new StringBuilder(DataflowSinkTranslator.GetScript(sinkNode));
            scriptBuilder.AddScriptProperty("tableName", sinkNode.Table, AstAdfDataflowInlineAzureMySqlSinkNode.TableDefaultValue);
            scriptBuilder.AppendLine("store: 'sqlserver',");
            // SinkSettings may be null, in which case no settings lines are added before the
            // closing step.
            if (sinkNode.SinkSettings != null)
            {
                scriptBuilder.Append(SqlScriptSinkSettingsTranslator.GetScript(sinkNode.SinkSettings));
            }

            return DataflowSinkTranslator.GetSinkScriptEnd(sinkNode, scriptBuilder);
        }
    }
}

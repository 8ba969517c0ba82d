/*
 * Emits the script for an inline SQL Server sink in this order: the table-schema header lines, the
 * sqlserver store line, optional SQL script settings appended without a trailing line break, and
 * the closing step from GetSinkScriptEnd.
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
    internal class InlineSqlServerSinkTranslator
    {
        internal static string GetScript(AstAdfDataflowInlineSqlServerSinkNode astAdfDataflowInlineSqlServerSinkNode)
        {
            var scriptBuilder = new StringBuilder(InlineTableSchemaSinkBaseTranslator.GetScript(astAdfDataflowInlineSqlServerSinkNode));

            // The store line is written before the settings, so it precedes any settings lines in
            // the output.
            scriptBuilder.AppendLine("store: 'sqlserver',");

            if (astAdfDataflowInlineSqlServerSinkNode.SinkSettings != null)
            {
                scriptBuilder.Append(SqlScriptSinkSettingsTranslator.GetScript(astAdfDataflowInlineSqlServerSinkNode.SinkSettings));
            }

            return DataflowSinkTranslator.GetSinkScriptEnd(astAdfDataflowInlineSqlServerSinkNode, scriptBuilder);
        }
    }
}

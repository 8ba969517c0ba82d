/*
 * Chooses the script text for a sink settings node by its runtime type and hands the node to the
 * matching settings translator. The base GetScript, and any unmatched or null node, yield an empty
 * string.
 */
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow.Sinks.SinkSettings
{
    public static class DataflowSinkSettingsBaseTranslator
    {
        public static string GetScript(AstAdfDataflowSinkSettingsBaseNode settingsNode)
        {
            // Always empty, whatever the node; the type-specific output comes from
            // ConvertSettingsNode.
            return string.Empty;
        }

        public static string ConvertSettingsNode(AstAdfDataflowSinkSettingsBaseNode settingsNode)
        {
            switch (settingsNode)
            {
                case AstAdfDataflowCosmosDbSinkSettingsNode cosmosDbSinkSettingsNode:
                    return CosmosDbSinkSettingsTranslator.GetScript(cosmosDbSinkSettingsNode);

                case AstAdfDataflowSnowflakeSinkSettingsNode snowflakeSinkSettingsNode:
                    return SnowflakeSinkSettingsTranslator.GetScript(snowflakeSinkSettingsNode);

                // Error-handling settings are passed to the SQL script translator, so they are a
                // kind of SQL script settings. This case must stay above the SQL script case,
                // which would otherwise catch these nodes and leave this case unreachable,
                // something the compiler rejects.
                case AstAdfDataflowErrorHandlingSinkSettingsNode errorHandlingSinkSettingsNode:
                    return ErrorHandlingSinkSettingsTranslator.GetScript(errorHandlingSinkSettingsNode);

                case AstAdfDataflowSqlScriptSinkSettingsNode sqlScriptSinkSettingsNode:
                    return SqlScriptSinkSettingsTranslator.GetScript(sqlScriptSinkSettingsNode);

                case AstAdfDataflowDelimitedSinkSettingsNode delimitedSinkSettingsNode:
                    return DelimitedTextSinkSettingsTranslator.GetScript(delimitedSinkSettingsNode);

                case AstAdfDataflowDocumentSinkSettingsNode documentSinkSettingsNode:
                    return DocumentSinkSettingsTranslator.GetScript(documentSinkSettingsNode);

                default:
                    // Null nodes land here too, because type patterns never match null.
                    return string.Empty;
            }
        }
    }
}

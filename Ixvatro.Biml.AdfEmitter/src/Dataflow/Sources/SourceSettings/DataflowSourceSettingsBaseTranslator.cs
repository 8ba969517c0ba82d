/*
 * Dispatches a dataflow source settings node to the translator for its concrete type and returns
 * that translator's script text. ConvertSettingsNode tests nine settings types in a fixed order
 * with pattern matching and returns on the first match. A node that is an instance of more than
 * one listed type therefore goes to the earlier translator. A null node or an unlisted type yields
 * an empty string, and GetScript returns an empty string for any input.
 */
using Ixvatro.Biml.Extensions.ExtensionPointExecution.Adf.Signatures;

using Ixvatro.Languages.Biml.Transformation.Translator;
using Ixvatro.Languages.Biml.Transformation.Transformer;

using Ixvatro.Biml.CoreLowerer.SchemaManagement;

using Ixvatro.Biml.AdfEmitter.Translators.Dataflow;
using Ixvatro.Biml.AdfEmitter.Translators.Dataflow.Sources.SourceSettings;
using Ixvatro.Languages.Biml.DataFactory;


namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow.Sources.SourceSettings
{
    public static class DataflowSourceSettingsBaseTranslator
    {

        public static string GetScript(AstAdfDataflowSourceSettingsBaseNode settingsNode)
        {

            return string.Empty;

        }

        /// <summary>
        /// The checks run top to bottom and the first type the node matches wins, so reordering
        /// them can change which translator handles a derived settings type. A null node fails
        /// every is test and falls through to the empty result.
        /// </summary>
        public static string ConvertSettingsNode(AstAdfDataflowSourceSettingsBaseNode settingsNode)
        {
            if (settingsNode is AstAdfDataflowCosmosDbSourceSettingsNode cosmosDbSettingsNode)
            {
                return CosmosDbSourceSettingsTranslator.GetScript(cosmosDbSettingsNode);
            }

            if (settingsNode is AstAdfDataflowSnowflakeSourceSettingsNode snowflakeSettingsNode)
            {
                return SnowflakeSourceSettingsTranslator.GetScript(snowflakeSettingsNode);
            }

            if (settingsNode is AstAdfDataflowStoredProcSourceSettingsNode storedProcSourceSettingsNode)
            {
                return StoredProcSourceSettingsTranslator.GetScript(storedProcSourceSettingsNode);
            }

            if (settingsNode is AstAdfDataflowXmlSourceSettingsNode xmlSourceSettingsNode)
            {
                return XmlSourceSettingsTranslator.GetScript(xmlSourceSettingsNode);
            }

            if (settingsNode is AstAdfDataflowJsonSourceSettingsNode jsonSourceSettingsNode)
            {
                return JsonSourceSettingsTranslator.GetScript(jsonSourceSettingsNode);
            }

            if (settingsNode is AstAdfDataflowDelimitedSourceSettingsNode delimitedTextSettingsNode)
            {
                return DelimitedTextSourceSettingsTranslator.GetScript(delimitedTextSettingsNode);
            }

            if (settingsNode is AstAdfDataflowDocumentSourceSettingsNode documentSourceSettingsNode)
            {
                return DocumentSourceSettingsTranslator.GetScript(documentSourceSettingsNode);
            }

            if (settingsNode is AstAdfDataflowQuerySourceSettingsNode querySourceSettingsNode)
            {
                return QuerySourceSettingsTranslator.GetScript(querySourceSettingsNode);
            }

            if (settingsNode is AstAdfDataflowTableSourceSettingsNode tableSourceSettingsNode)
            {
                return TableSourceSettingsTranslator.GetScript(tableSourceSettingsNode);
            }

            // This line is reached for null or for any settings type not listed above. No text is
            // produced and no exception is thrown.
            return string.Empty;
        }

    }
}

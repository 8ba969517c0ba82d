/*
 * Builds the settings text for a delimited-text sink by starting from the document settings script
 * and appending the delimited-only properties, with the header expression last when one is set.
 */
using System.Text;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow.Sinks.SinkSettings
{
    internal class DelimitedTextSinkSettingsTranslator
    {
        /// <summary>
        /// Delimited-text settings reuse all document settings and append the delimited-only
        /// properties.
        /// </summary>
        internal static string GetScript(AstAdfDataflowDelimitedSinkSettingsNode sinkSettingsNode)
        {
            // The builder starts with the document settings text, so the shared properties come
            // first and the delimited ones are appended after them.
            StringBuilder stringWriter = new StringBuilder(DocumentSinkSettingsTranslator.GetScript(sinkSettingsNode));

            // quoteAll
            stringWriter.AddScriptProperty("quoteAll", 
                sinkSettingsNode.QuoteAll, 
                AstAdfDataflowDelimitedSinkSettingsNode.QuoteAllDefaultValue, 
                AstAdfDataflowDelimitedSinkSettingsNode.QuoteAllDataflowOverrideTypeDefaultValue);

            // skipLineCount
            stringWriter.AddScriptProperty("emptyLinesAsHeader", 
                sinkSettingsNode.SkipLineCount, 
                AstAdfDataflowDelimitedSinkSettingsNode.SkipLineCountDefaultValue, 
                AstAdfDataflowDelimitedSinkSettingsNode.SkipLineCountDataflowOverrideTypeDefaultValue);

            // HeaderExpression
            if (!string.IsNullOrEmpty(sinkSettingsNode.HeaderExpression))
                stringWriter.AppendLine($"header:({sinkSettingsNode.HeaderExpression}),");

            // When the header expression is null or empty, no header entry is written, so the text
            // ends with whatever the last property helper wrote.
            return stringWriter.ToString();
        }
    }
}

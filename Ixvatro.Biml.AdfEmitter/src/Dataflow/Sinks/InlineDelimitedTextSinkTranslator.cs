/*
 * Builds a delimited-text sink script on top of the document-sink header from
 * InlineDocumentSinkBaseTranslator. Compression lines depend on the codec string. Each text-format
 * property is passed to AddScriptProperty with the node's default constant, and
 * columnNamesAsHeader also carries an override-type default with required: true and quoteText:
 * false. The format line is fixed and delimited settings are optional. The order of the calls sets
 * the order of lines in the output, so moving a call moves its line.
 */
using System.Linq;

using Ixvatro.Biml.Extensions.ExtensionPointExecution.Adf.Signatures;

using Ixvatro.Languages.Biml.Transformation.Translator;
using Ixvatro.Languages.Biml.Transformation.Transformer;

using Ixvatro.Biml.AdfEmitter.Translators.Dataflow;
using Ixvatro.Biml.AdfEmitter.Translators.Dataflow.Sinks.SinkSettings;
using System.Text;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow.Sinks
{
    /// <summary>
    /// Emits an inline delimited-text sink, closed by GetSinkScriptEnd as the other sinks are.
    /// </summary>
    internal class InlineDelimitedTextSinkTranslator
    {
        internal static string GetScript(AstAdfDataflowInlineDelimitedSinkNode astAdfDataflowInlineDelimitedSinkNode)
        {
            var scriptBuilder = new StringBuilder(InlineDocumentSinkBaseTranslator.GetScript(astAdfDataflowInlineDelimitedSinkNode));
            // A codec of None writes neither compression line. Any other codec string is mapped
            // through the shared helper (for example, Gzip becomes gzip), and compressionLevel is
            // written beside it from CompressionLevel.ToString(). Both lines pass required: true.
            if (astAdfDataflowInlineDelimitedSinkNode.CompressionType != AdfDelimitedTextCompressionCodec.None.ToString())
            {
                var compressionCodec = InlineDocumentSinkBaseTranslator.GetCompressionType(astAdfDataflowInlineDelimitedSinkNode.CompressionType);
                scriptBuilder.AddScriptProperty("compressionType", compressionCodec, required: true, quoteText: true);
                scriptBuilder.AddScriptProperty("compressionLevel", astAdfDataflowInlineDelimitedSinkNode.CompressionLevel.ToString(), required: true, quoteText: true);
            }

            scriptBuilder.AddScriptProperty("rowDelimiter", astAdfDataflowInlineDelimitedSinkNode.RowDelimiter, AstAdfDataflowInlineDelimitedSinkNode.RowDelimiterDefaultValue);
            scriptBuilder.AddScriptProperty("columnDelimiter", astAdfDataflowInlineDelimitedSinkNode.ColumnDelimiter, AstAdfDataflowInlineDelimitedSinkNode.ColumnDelimiterDefaultValue);
            scriptBuilder.AddScriptProperty("escapeChar", astAdfDataflowInlineDelimitedSinkNode.EscapeChar, AstAdfDataflowInlineDelimitedSinkNode.EscapeCharDefaultValue);
            scriptBuilder.AddScriptProperty("quoteChar", astAdfDataflowInlineDelimitedSinkNode.QuoteChar, AstAdfDataflowInlineDelimitedSinkNode.QuoteCharDefaultValue);
            scriptBuilder.AddScriptProperty("encodingName", astAdfDataflowInlineDelimitedSinkNode.Encoding, AstAdfDataflowInlineDelimitedSinkNode.EncodingDefaultValue);
            scriptBuilder.AddScriptProperty("nullValue", astAdfDataflowInlineDelimitedSinkNode.NullValue, AstAdfDataflowInlineDelimitedSinkNode.NullValueDefaultValue);
            // This property uses the longer overload, with an override-type default, required:
            // true and quoteText: false. The string properties above use the three-argument form.
            scriptBuilder.AddScriptProperty("columnNamesAsHeader", astAdfDataflowInlineDelimitedSinkNode.ColumnNamesAsHeader, AstAdfDataflowInlineDelimitedSinkNode.ColumnNamesAsHeaderDefaultValue, AstAdfDataflowInlineDelimitedSinkNode.ColumnNamesAsHeaderDataflowOverrideTypeDefaultValue, required: true, quoteText: false);
            scriptBuilder.AppendLine("format: 'delimited',");
            // Delimited-specific settings are appended only when SinkSettings is set.
            if (astAdfDataflowInlineDelimitedSinkNode.SinkSettings != null)
            {
                scriptBuilder.Append(DelimitedTextSinkSettingsTranslator.GetScript(astAdfDataflowInlineDelimitedSinkNode.SinkSettings));
            }

            return DataflowSinkTranslator.GetSinkScriptEnd(astAdfDataflowInlineDelimitedSinkNode, scriptBuilder);
        }
    }
}

/*
 * Translates a delimited-text format source. It runs the additional-columns base, then appends a
 * formatSettings object of type DelimitedTextReadSettings. The resulting order on the source is
 * storeSettings, optional additionalColumns, then formatSettings.
 */
using Newtonsoft.Json.Linq;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Serialization;
using Ixvatro.Biml.AdfEmitter.Serialization.DataFactory;
using Ixvatro.Biml.Extensions.AzureDataFactory;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources.Formats
{
    internal class DelimitedTextFormatSourceTranslator
    {
        #region GetSource

        internal static NestedTypeProperty GetSourceFormat(Context context, IFrameworkItem parentItem, NestedTypeProperty sourceProperty, AstAdfFormatDatasetSourceBaseNode sourceNode, AstAdfDelimitedTextFormatSourceNode sourceFormatNode)
        {
            // Add base properties.
            sourceProperty = AdditionalColumnsFormatSourceBaseTranslator.GetSourceFormat(context, parentItem, sourceProperty, sourceFormatNode);

            var formatSettings = new NestedTypeProperty(sourceProperty)
            {
                Name = "formatSettings"
            };

            formatSettings.Properties.AddSimple(context, "type", "DelimitedTextReadSettings", null, true, typeof(string));

            // skipLineCount follows the type entry. Its declared default constant and member name
            // are passed to AddSimple along with the node's value and the false flag.
            formatSettings.Properties.AddSimple(context,
            "skipLineCount", sourceFormatNode.SkipLineCount,
                                        AstAdfDelimitedTextFormatSourceNode.SkipLineCountDefaultValue, false,
                                        sourceFormatNode?.GetType(), nameof(AstAdfDelimitedTextFormatSourceNode.SkipLineCount));
            // Called after skipLineCount, so any compressionProperties object lands at the end of
            // formatSettings.
            FormatSourceBaseTranslator.AddCompressionProperties(context, formatSettings, sourceNode);

            // Attached after the base call, so formatSettings comes after storeSettings and any
            // additionalColumns.
            sourceProperty.Properties.Add(formatSettings);

            return sourceProperty;
        }

        #endregion
    }
}

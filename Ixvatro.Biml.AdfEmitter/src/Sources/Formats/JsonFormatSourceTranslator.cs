/*
 * Translates a JSON format source. The additional-columns base supplies the type, storeSettings
 * and any additionalColumns, and this method appends a formatSettings object of type
 * JsonReadSettings that may carry ZIP compression settings.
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
    internal class JsonFormatSourceTranslator
    {
        #region GetSource

        internal static NestedTypeProperty GetSourceFormat(Context context, IFrameworkItem parentItem, NestedTypeProperty sourceProperty, AstAdfFormatDatasetSourceBaseNode sourceNode, AstAdfJsonFormatSourceNode sourceFormatNode)
        {
            // Add base properties.
            sourceProperty = AdditionalColumnsFormatSourceBaseTranslator.GetSourceFormat(context, parentItem, sourceProperty, sourceFormatNode);

            var formatSettings = new NestedTypeProperty(sourceProperty)
            {
                Name = "formatSettings"
            };

            formatSettings.Properties.AddSimple(context, "type", "JsonReadSettings", null, true, typeof(string));
            // Compression comes from the dataset referenced by sourceNode. Only a ZipDeflate codec
            // adds compressionProperties, so for any other codec formatSettings holds just its
            // type.
            FormatSourceBaseTranslator.AddCompressionProperties(context, formatSettings, sourceNode);

            sourceProperty.Properties.Add(formatSettings);

            return sourceProperty;
        }

        #endregion
    }
}

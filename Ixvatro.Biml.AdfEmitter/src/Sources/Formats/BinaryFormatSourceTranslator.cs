/*
 * Translates a binary format source. The format base sets the type and adds storeSettings, then
 * this method appends a formatSettings object of type BinaryReadSettings. Binary sources skip the
 * additional-columns layer, so no additionalColumns are emitted.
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
    internal class BinaryFormatSourceTranslator
    {
        #region GetSource

        internal static NestedTypeProperty GetSourceFormat(Context context, IFrameworkItem parentItem, NestedTypeProperty sourceProperty, AstAdfFormatDatasetSourceBaseNode sourceNode, AstAdfBinaryFormatSourceNode sourceFormatNode)
        {
            // Add base properties.
            sourceProperty = FormatSourceBaseTranslator.GetSourceFormat(context, parentItem, sourceProperty, sourceFormatNode);

            var formatSettings = new NestedTypeProperty(sourceProperty)
            {
                Name = "formatSettings"
            };

            formatSettings.Properties.AddSimple(context, "type", "BinaryReadSettings", null, true, typeof(string));
            // Compression is read from the dataset behind sourceNode, not from the format node.
            // Only a ZipDeflate codec adds compressionProperties inside formatSettings.
            FormatSourceBaseTranslator.AddCompressionProperties(context, formatSettings, sourceNode);

            sourceProperty.Properties.Add(formatSettings);

            return sourceProperty;
        }

        #endregion
    }
}

/*
 * Translates a TAR-GZip format source the same way as plain TAR, but with type TarGZipReadSettings
 * and no preserveCompressionFileNameAsFolder entry. The format base supplies the type and
 * storeSettings, and no additionalColumns are emitted.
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
    internal class TarGZipFormatSourceTranslator
    {
        #region GetSource

        internal static NestedTypeProperty GetSourceFormat(Context context, IFrameworkItem parentItem, NestedTypeProperty sourceProperty, AstAdfFormatDatasetSourceBaseNode sourceNode, AstAdfTarGZipFormatSourceNode sourceFormatNode)
        {
            // Add base properties.
            sourceProperty = FormatSourceBaseTranslator.GetSourceFormat(context, parentItem, sourceProperty, sourceFormatNode);

            var formatSettings = new NestedTypeProperty(sourceProperty)
            {
                Name = "formatSettings"
            };

            formatSettings.Properties.AddSimple(context, "type", "TarGZipReadSettings", null, true, typeof(string));
            // Only a ZipDeflate codec on the dataset behind sourceNode adds compressionProperties;
            // with any other codec, formatSettings keeps just its type.
            FormatSourceBaseTranslator.AddCompressionProperties(context, formatSettings, sourceNode);

            sourceProperty.Properties.Add(formatSettings);

            return sourceProperty;
        }

        #endregion
    }
}

/*
 * Translates a TAR format source. The format base sets the type and adds storeSettings, then this
 * method appends a formatSettings object of type TarReadSettings. That object holds
 * preserveCompressionFileNameAsFolder and optional ZIP compression settings. TAR sources bypass
 * the additional-columns layer.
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
    internal class TarFormatSourceTranslator
    {
        #region GetSource

        internal static NestedTypeProperty GetSourceFormat(Context context, IFrameworkItem parentItem, NestedTypeProperty sourceProperty, AstAdfFormatDatasetSourceBaseNode sourceNode, AstAdfTarFormatSourceNode sourceFormatNode)
        {
            // Add base properties.
            sourceProperty = FormatSourceBaseTranslator.GetSourceFormat(context, parentItem, sourceProperty, sourceFormatNode);

            var formatSettings = new NestedTypeProperty(sourceProperty)
            {
                Name = "formatSettings"
            };

            formatSettings.Properties.AddSimple(context, "type", "TarReadSettings", null, true, typeof(string));

            // This flag is read from the format node itself. The similar
            // preserveZipFileNameAsFolder added by AddCompressionProperties comes from the source
            // node instead.
            formatSettings.Properties.AddSimple(context,
            "preserveCompressionFileNameAsFolder", sourceFormatNode.PreserveCompressionFileNameAsFolder,
                                        AstAdfTarFormatSourceNode.PreserveCompressionFileNameAsFolderDefaultValue, false,
                                        sourceFormatNode?.GetType(), nameof(AstAdfTarFormatSourceNode.PreserveCompressionFileNameAsFolder));
            // With a ZipDeflate codec on the dataset, formatSettings ends up holding type,
            // preserveCompressionFileNameAsFolder and compressionProperties, in that order.
            FormatSourceBaseTranslator.AddCompressionProperties(context, formatSettings, sourceNode);

            sourceProperty.Properties.Add(formatSettings);

            return sourceProperty;
        }

        #endregion
    }
}

/*
 * Holds the shared steps for format-based copy sources: resolving the source's type string, adding
 * an empty storeSettings object, choosing the format-specific translator, and adding ZIP
 * compression settings. ConvertToFormatSource is the entry point and picks a translator from the
 * runtime type of the node's FormatSettings. Each translator calls back into GetSourceFormat here,
 * directly or through the additional-columns layer, before adding its own settings.
 * AddCompressionProperties relies on GetCompressionCodec, which reaches the dataset's format node
 * by reflection.
 */
using System.Linq;
using System.Text;
using System.Linq;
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
    internal class FormatSourceBaseTranslator
    {
        #region GetSource

        /// <summary>
        /// Must run before any format-specific additions, because it appends storeSettings and
        /// later steps append after it. The passed object is changed and returned, not copied.
        /// </summary>
        internal static NestedTypeProperty GetSourceFormat(Context context, IFrameworkItem parentItem, NestedTypeProperty sourceProperty, AstAdfFormatSourceBaseNode sourceFormatNode)
        {
            // Only an existing type property is updated; if sourceProperty has none, no type is
            // added. The key is the format node's runtime type name plus "_Type", for example
            // AstAdfParquetFormatSourceNode_Type.
            var typeProperty = sourceProperty.Properties.FirstOrDefault(x => x.Name == "type") as TypeProperty;
            if (typeProperty != null) { typeProperty.Value = context.VersionResource.GetString(sourceFormatNode.GetType().Name + "_Type"); }

            // Add storeSettings
            var storeSettingsProperty = new NestedTypeProperty(sourceProperty)
            {
                Name = "storeSettings"
            };

            // Every call adds a new, empty storeSettings object, so calling this twice on one
            // sourceProperty produces two storeSettings entries.
            sourceProperty.Properties.Add(storeSettingsProperty);

            return sourceProperty;
        }

        /// <summary>
        /// Dispatches on the runtime type of sourceNode.FormatSettings, tries each format in turn
        /// and returns the result of the first match. The format translators also receive
        /// sourceNode, so they can read compression from its dataset.
        /// </summary>
        internal static NestedTypeProperty ConvertToFormatSource(Context context, IFrameworkItem parentItem, NestedTypeProperty sourceProperty, AstAdfFormatDatasetSourceBaseNode sourceNode)
        {
            var sourceFormatNode = sourceNode.FormatSettings;

            var avroFormatSourceNode = sourceFormatNode as AstAdfAvroFormatSourceNode;
            if (avroFormatSourceNode != null) { return AvroFormatSourceTranslator.GetSourceFormat(context, parentItem, sourceProperty, sourceNode, avroFormatSourceNode); }

            var binaryFormatSourceNode = sourceFormatNode as AstAdfBinaryFormatSourceNode;
            if (binaryFormatSourceNode != null) { return BinaryFormatSourceTranslator.GetSourceFormat(context, parentItem, sourceProperty, sourceNode, binaryFormatSourceNode); }

            var delimitedTextFormatSourceNode = sourceFormatNode as AstAdfDelimitedTextFormatSourceNode;
            if (delimitedTextFormatSourceNode != null) { return DelimitedTextFormatSourceTranslator.GetSourceFormat(context, parentItem, sourceProperty, sourceNode, delimitedTextFormatSourceNode); }

            var excelFormatSourceNode = sourceFormatNode as AstAdfExcelFormatSourceNode;
            if (excelFormatSourceNode != null) { return ExcelFormatSourceTranslator.GetSourceFormat(context, parentItem, sourceProperty, sourceNode, excelFormatSourceNode); }

            var jsonFormatSourceNode = sourceFormatNode as AstAdfJsonFormatSourceNode;
            if (jsonFormatSourceNode != null) { return JsonFormatSourceTranslator.GetSourceFormat(context, parentItem, sourceProperty, sourceNode, jsonFormatSourceNode); }

            var orcFormatSourceNode = sourceFormatNode as AstAdfOrcFormatSourceNode;
            if (orcFormatSourceNode != null) { return OrcFormatSourceTranslator.GetSourceFormat(context, parentItem, sourceProperty, sourceNode, orcFormatSourceNode); }

            var parquetFormatSourceNode = sourceFormatNode as AstAdfParquetFormatSourceNode;
            if (parquetFormatSourceNode != null) { return ParquetFormatSourceTranslator.GetSourceFormat(context, parentItem, sourceProperty, sourceNode, parquetFormatSourceNode); }

            var tarFormatSourceNode = sourceFormatNode as AstAdfTarFormatSourceNode;
            if (tarFormatSourceNode != null) { return TarFormatSourceTranslator.GetSourceFormat(context, parentItem, sourceProperty, sourceNode, tarFormatSourceNode); }

            var tarGZipFormatSourceNode = sourceFormatNode as AstAdfTarGZipFormatSourceNode;
            if (tarGZipFormatSourceNode != null) { return TarGZipFormatSourceTranslator.GetSourceFormat(context, parentItem, sourceProperty, sourceNode, tarGZipFormatSourceNode); }

            var xmlFormatSourceNode = sourceFormatNode as AstAdfXmlFormatSourceNode;
            if (xmlFormatSourceNode != null) { return XmlFormatSourceTranslator.GetSourceFormat(context, parentItem, sourceProperty, sourceNode, xmlFormatSourceNode); }

            // Reached when FormatSettings is null or of a type not listed above; the caller then
            // gets null instead of a translated source.
            return null;
        }

        /// <summary>
        /// Adds compressionProperties to the given formatSettings object only when the source's
        /// dataset reports a ZipDeflate codec. For any other codec, or none, formatSettings is left
        /// as it was.
        /// </summary>
        internal static void AddCompressionProperties(Context context, NestedTypeProperty formatSettingsProperty,
                                                              AstAdfFormatDatasetSourceBaseNode sourceNode)
        {
            // String equality here is ordinal and case-sensitive, so "ZipDeflate" matches while
            // "zipdeflate" or a null codec does not.
            if (GetCompressionCodec(sourceNode) == "ZipDeflate")
            {
                var compressionProperties = new NestedTypeProperty(formatSettingsProperty)
                {
                    Name = "compressionProperties"
                };

                compressionProperties.Properties.AddSimple(context, "type", "ZipDeflateReadSettings", null, true, typeof(string));

                // preserveZipFileNameAsFolder is read from the source node, not from the format,
                // and unlike the other settings in these translators it is passed with the flag
                // set to true.
                compressionProperties.Properties.AddSimple(context,
                "preserveZipFileNameAsFolder", sourceNode.PreserveZipFileNameAsFolder,
                                            AstAdfFormatDatasetSourceBaseNode.PreserveZipFileNameAsFolderDefaultValue, true,
                                            sourceNode?.GetType(), nameof(AstAdfFormatDatasetSourceBaseNode.PreserveZipFileNameAsFolder));

                formatSettingsProperty.Properties.Add(compressionProperties);
            }
        }

        /// <summary>
        /// Attempts to get a compression codec string value.
        /// </summary>
        /// <param name="datasetSourceBaseNode">The dataset source node.</param>
        /// <returns>A compression codec string value.</returns>
        private static string GetCompressionCodec(AstAdfDatasetSourceBaseNode datasetSourceBaseNode)
        {
            // Dataset is looked up by name through reflection on the node's runtime type. If that
            // type has no Dataset property, or its value is not an AstAdfFormatDatasetBaseNode,
            // the method returns null.
            var astAdfFormatDatasetBaseNode = datasetSourceBaseNode.GetType().GetProperty("Dataset")?.GetValue(datasetSourceBaseNode) as AstAdfFormatDatasetBaseNode;
            if (astAdfFormatDatasetBaseNode != null) {
                var astAdfFormatBaseNode = astAdfFormatDatasetBaseNode.Format;
                var formatType = astAdfFormatBaseNode.GetType();

                // Attempt to get AstAdfFormatNode.CompressionCodec
                var formatNodeCompressionCodecProperty = formatType.GetProperty("CompressionCodec");
                // CompressionCodec wins whenever the property exists, even if its value is null,
                // and CompressionType is then not tried. A value that is not a string also becomes
                // null through the as cast.
                if (formatNodeCompressionCodecProperty != null) { return formatNodeCompressionCodecProperty.GetValue(astAdfFormatBaseNode) as string; }

                // Attempt to get AstAdfFormatNode.CompressionType
                var formatNodeCompressionTypeProperty = formatType.GetProperty("CompressionType");
                // Fallback for formats that expose CompressionType instead of CompressionCodec.
                if (formatNodeCompressionTypeProperty != null) { return formatNodeCompressionTypeProperty.GetValue(astAdfFormatBaseNode) as string; }
            }

            return null;
        }

        #endregion
    }
}

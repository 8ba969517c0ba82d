/*
 * Translates an XML format source. After the additional-columns base adds the type, storeSettings
 * and any additionalColumns, it builds a formatSettings object of type XmlReadSettings. That
 * object holds validation, type detection and namespace options, an optional namespacePrefixes map
 * and optional ZIP compression settings. Entries go into formatSettings in that order before it is
 * attached to the source.
 */
using System;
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
    internal class XmlFormatSourceTranslator
    {
        #region GetSource

        internal static NestedTypeProperty GetSourceFormat(Context context, IFrameworkItem parentItem, NestedTypeProperty sourceProperty, AstAdfFormatDatasetSourceBaseNode sourceNode, AstAdfXmlFormatSourceNode sourceFormatNode)
        {
            // Add base properties.
            sourceProperty = AdditionalColumnsFormatSourceBaseTranslator.GetSourceFormat(context, parentItem, sourceProperty, sourceFormatNode);

            var formatSettings = new NestedTypeProperty(sourceProperty)
            {
                Name = "formatSettings"
            };

            formatSettings.Properties.AddSimple(context, "type", "XmlReadSettings", null, true, typeof(string));

            formatSettings.Properties.AddSimple(context,
            "validationMode", sourceFormatNode.ValidationMode,
                                        AstAdfXmlFormatSourceNode.ValidationModeDefaultValue, false,
                                        sourceFormatNode?.GetType(), nameof(AstAdfXmlFormatSourceNode.ValidationMode));
            formatSettings.Properties.AddSimple(context,
            "detectDataType", sourceFormatNode.DetectDataType,
                                        AstAdfXmlFormatSourceNode.DetectDataTypeDefaultValue, false,
                                        sourceFormatNode?.GetType(), nameof(AstAdfXmlFormatSourceNode.DetectDataType));
            // The emitted key is namespaces, while the node member is EnableNamespaces.
            formatSettings.Properties.AddSimple(context,
            "namespaces", sourceFormatNode.EnableNamespaces,
                                        AstAdfXmlFormatSourceNode.EnableNamespacesDefaultValue, false,
                                        sourceFormatNode?.GetType(), nameof(AstAdfXmlFormatSourceNode.EnableNamespaces));

            // NamespaceMappings must be non-null here; an empty collection emits no
            // namespacePrefixes object.
            if (sourceFormatNode.NamespaceMappings.Count > 0)
            {
                // Built as one nested object rather than a list, so the prefixes become that
                // object's property names.
                var namespacePrefixes = new NestedTypeProperty(formatSettings)
                {
                    Name = "namespacePrefixes"
                };
                foreach (var nsMaping in sourceFormatNode.NamespaceMappings)
                {
                    // Each mapping becomes one entry keyed by its prefix with the namespace as
                    // value. For example, Prefix "x" with Namespace "urn:a" emits x set to urn:a,
                    // with String.Empty passed as the default.
                    namespacePrefixes.Properties.AddSimple(context, nsMaping.Prefix, nsMaping.Namespace, String.Empty,
                                              true, nsMaping?.GetType(), nameof(AstAdfXmlNamespaceMappingNode.Namespace));
                }
                formatSettings.Properties.Add(namespacePrefixes);
            }

            // Added last, so compressionProperties, when the dataset uses ZipDeflate, follows
            // namespacePrefixes inside formatSettings.
            FormatSourceBaseTranslator.AddCompressionProperties(context, formatSettings, sourceNode);

            sourceProperty.Properties.Add(formatSettings);

            return sourceProperty;
        }

        #endregion
    }
}

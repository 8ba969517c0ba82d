/*
 * Writes Avro sink format settings. The shared format base first sets the sink type and adds
 * storeSettings. A formatSettings child is then built with the AvroWriteSettings type, the
 * file-name prefix properties and the record name and namespace, and attached to the sink.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sinks.Formats
{
	internal class AvroFormatSinkTranslator
	{
		internal static NestedTypeProperty GetSinkFormat(Context context, IFrameworkItem parentItem, NestedTypeProperty sinkProperty, AstAdfAvroFormatSinkNode sinkFormatNode)
		{
			// Must run first, because it rewrites the sink's type entry and adds storeSettings
			// before formatSettings is appended.
			sinkProperty = FormatSinkBaseTranslator.GetSinkFormat(context, parentItem, sinkProperty, sinkFormatNode);
			// The child is constructed with the sink as its parent but only becomes part of it at
			// the Properties.Add call below.
			var f = new NestedTypeProperty(sinkProperty)
			{
				Name = "formatSettings"
			};

			f.Properties.AddSimple(context, "type", "AvroWriteSettings");
			// Shared helper that adds the file-name prefix settings to the formatSettings child.
			TranslatorExtensions.AddFileNamePrefixFormatSinkBaseProperties(context, f, sinkFormatNode);
			f.Properties.AddSimple(context, "recordName", sinkFormatNode.Record, AstAdfAvroFormatSinkNode.RecordDefaultValue, false, sinkFormatNode?.GetType(), nameof(AstAdfAvroFormatSinkNode.Record));
			f.Properties.AddSimple(context, "recordNamespace", sinkFormatNode.RecordNamespace, AstAdfAvroFormatSinkNode.RecordNamespaceDefaultValue, false, sinkFormatNode?.GetType(), nameof(AstAdfAvroFormatSinkNode.RecordNamespace));

			// Attaches formatSettings after storeSettings, so it follows it in the sink's property
			// list.
			sinkProperty.Properties.Add(f);
			return sinkProperty;
		}
	}
}

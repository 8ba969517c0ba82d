/*
 * Holds the step shared by every format sink translator, plus the dispatcher that picks one of
 * them. GetSinkFormat replaces the sink's type value with a string looked up by the node's runtime
 * type name, then adds an empty storeSettings child. ConvertToFormatSink tests the node against
 * each known format type and calls the matching translator. Each of those translators calls back
 * into GetSinkFormat before adding its own settings.
 */
using System.Linq;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sinks.Formats
{
	internal class FormatSinkBaseTranslator
	{
		internal static NestedTypeProperty GetSinkFormat(Context context, IFrameworkItem parentItem, NestedTypeProperty sinkProperty, AstAdfFormatSinkBaseNode sinkFormatNode)
		{
			// Only the first property named type is updated, and only if it is a TypeProperty;
			// otherwise nothing is overwritten.
			var f = sinkProperty.Properties.FirstOrDefault(x => x.Name == "type") as TypeProperty;
			if (f != null)
			{
				// The key uses the runtime type, so a Parquet node looks up
				// AstAdfParquetFormatSinkNode_Type even though this parameter is typed as the base
				// node.
				f.Value = context.VersionResource.GetString($"{sinkFormatNode.GetType().Name}_Type");
			}

			// Added empty here; nothing in these format translators fills storeSettings.
			var sinkStoreSettingsProperty = new NestedTypeProperty(sinkProperty)
			{
				Name = "storeSettings"
			};

			sinkProperty.Properties.Add(sinkStoreSettingsProperty);
			return sinkProperty;
		}

		/// <summary>
		/// Tests run in order Avro, Binary, DelimitedText, Json, Orc, Parquet, and the first match
		/// wins.
		/// </summary>
		internal static NestedTypeProperty ConvertToFormatSink(Context context, IFrameworkItem parentItem, NestedTypeProperty sinkProperty, AstAdfFormatSinkBaseNode sinkFormatNode)
		{
			if (sinkFormatNode is AstAdfAvroFormatSinkNode avroSink)
			{
				return AvroFormatSinkTranslator.GetSinkFormat(context, parentItem, sinkProperty, avroSink);
			}
			else if (sinkFormatNode is AstAdfBinaryFormatSinkNode binarySink)
			{
				return BinaryFormatSinkTranslator.GetSinkFormat(context, parentItem, sinkProperty, binarySink);
			}
			else if (sinkFormatNode is AstAdfDelimitedTextFormatSinkNode delimitedTextSink)
			{
				return DelimitedTextFormatSinkTranslator.GetSinkFormat(context, parentItem, sinkProperty, delimitedTextSink);
			}
			else if (sinkFormatNode is AstAdfJsonFormatSinkNode jsonSink)
			{
				return JsonFormatSinkTranslator.GetSinkFormat(context, parentItem, sinkProperty, jsonSink);
			}
			else if (sinkFormatNode is AstAdfOrcFormatSinkNode orcSink)
			{
				return OrcFormatSinkTranslator.GetSinkFormat(context, parentItem, sinkProperty, orcSink);
			}
			else if (sinkFormatNode is AstAdfParquetFormatSinkNode parquetSink)
			{
				return ParquetFormatSinkTranslator.GetSinkFormat(context, parentItem, sinkProperty, parquetSink);
			}

			// Any other format node type yields null.
			return null;
		}
	}
}

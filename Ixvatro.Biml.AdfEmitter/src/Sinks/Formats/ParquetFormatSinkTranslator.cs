/*
 * Writes Parquet sink format settings. After the shared base step, it appends a formatSettings
 * child with the ParquetWriteSettings type and the file-name prefix properties.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sinks.Formats
{
	internal class ParquetFormatSinkTranslator
	{
		internal static NestedTypeProperty GetSinkFormat(Context context, IFrameworkItem parentItem, NestedTypeProperty sinkProperty, AstAdfParquetFormatSinkNode sinkFormatNode)
		{
			sinkProperty = FormatSinkBaseTranslator.GetSinkFormat(context, parentItem, sinkProperty, sinkFormatNode);
			var f = new NestedTypeProperty(sinkProperty)
			{
				Name = "formatSettings"
			};

			f.Properties.AddSimple(context, "type", "ParquetWriteSettings");
			// Same shared prefix helper as the Avro, delimited-text and ORC translators; no
			// Parquet-specific options follow.
			TranslatorExtensions.AddFileNamePrefixFormatSinkBaseProperties(context, f, sinkFormatNode);

			sinkProperty.Properties.Add(f);
			return sinkProperty;
		}
	}
}

/*
 * Writes ORC sink format settings. After the shared base step, it adds a formatSettings child with
 * the OrcWriteSettings type and the file-name prefix properties.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sinks.Formats
{
	internal class OrcFormatSinkTranslator
	{
		internal static NestedTypeProperty GetSinkFormat(Context context, IFrameworkItem parentItem, NestedTypeProperty sinkProperty, AstAdfOrcFormatSinkNode sinkFormatNode)
		{
			sinkProperty = FormatSinkBaseTranslator.GetSinkFormat(context, parentItem, sinkProperty, sinkFormatNode);
			var f = new NestedTypeProperty(sinkProperty)
			{
				Name = "formatSettings"
			};

			f.Properties.AddSimple(context, "type", "OrcWriteSettings");
			// Only the shared prefix settings are added; ORC has no format-specific options here.
			TranslatorExtensions.AddFileNamePrefixFormatSinkBaseProperties(context, f, sinkFormatNode);

			sinkProperty.Properties.Add(f);
			return sinkProperty;
		}
	}
}

/*
 * Writes delimited-text sink format settings. After the shared base step, it builds a
 * formatSettings child with the DelimitedTextWriteSettings type, the file-name prefix properties,
 * quoteAllText and fileExtension, and appends it to the sink.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sinks.Formats
{
	internal class DelimitedTextFormatSinkTranslator
	{
		internal static NestedTypeProperty GetSinkFormat(Context context, IFrameworkItem parentItem, NestedTypeProperty sinkProperty, AstAdfDelimitedTextFormatSinkNode sinkFormatNode)
		{
			sinkProperty = FormatSinkBaseTranslator.GetSinkFormat(context, parentItem, sinkProperty, sinkFormatNode);
			var f = new NestedTypeProperty(sinkProperty)
			{
				Name = "formatSettings"
			};

			// The write-settings type name is a fixed literal, unlike the sink type, which comes
			// from the version resource.
			f.Properties.AddSimple(context, "type", "DelimitedTextWriteSettings");
			TranslatorExtensions.AddFileNamePrefixFormatSinkBaseProperties(context, f, sinkFormatNode);
			// quoteAllText and fileExtension pass their node default values with the flag argument
			// false.
			f.Properties.AddSimple(context, "quoteAllText", sinkFormatNode.QuoteAllText, AstAdfDelimitedTextFormatSinkNode.QuoteAllTextDefaultValue, false, sinkFormatNode?.GetType(), nameof(AstAdfDelimitedTextFormatSinkNode.QuoteAllText));
			f.Properties.AddSimple(context, "fileExtension", sinkFormatNode.FileExtension, AstAdfDelimitedTextFormatSinkNode.FileExtensionDefaultValue, false, sinkFormatNode?.GetType(), nameof(AstAdfDelimitedTextFormatSinkNode.FileExtension));
			
			// Appended after storeSettings, which the base step already added.
			sinkProperty.Properties.Add(f);
			return sinkProperty;
		}
	}
}

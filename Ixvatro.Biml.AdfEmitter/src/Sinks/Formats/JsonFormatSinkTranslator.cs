/*
 * Writes JSON sink format settings. After the shared base step, it adds a formatSettings child
 * whose type is JsonWriteSettings and whose filePattern is the node's pattern with the first
 * letter lowercased.
 */
using System;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sinks.Formats
{
	internal class JsonFormatSinkTranslator
	{
		internal static NestedTypeProperty GetSinkFormat(Context context, IFrameworkItem parentItem, NestedTypeProperty sinkProperty, AstAdfJsonFormatSinkNode sinkFormatNode)
		{
			sinkProperty = FormatSinkBaseTranslator.GetSinkFormat(context, parentItem, sinkProperty, sinkFormatNode);
			var f = new NestedTypeProperty(sinkProperty)
			{
				Name = "formatSettings"
			};

			f.Properties.AddSimple(context, "type", "JsonWriteSettings");
			// Stays empty when the pattern text is blank or whitespace.
			var filenamePattern = string.Empty;
			if (!string.IsNullOrWhiteSpace(sinkFormatNode.FilePattern.ToString()))
			{
				var input = sinkFormatNode.FilePattern.ToString();
				// Lowercases only the first character, so a pattern text of ArrayOfObjects becomes
				// arrayOfObjects.
				filenamePattern = char.ToLower(input[0]).ToString() + input.Substring(1);
			}
			// The default passed here is string.Empty, matching the blank-pattern case.
			f.Properties.AddSimple(context, "filePattern", filenamePattern, string.Empty);
			
			sinkProperty.Properties.Add(f);
			return sinkProperty;
		}
	}
}

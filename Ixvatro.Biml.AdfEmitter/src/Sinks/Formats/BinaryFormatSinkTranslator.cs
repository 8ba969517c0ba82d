/*
 * Emits a binary-format sink. It applies only the shared base step, which sets the type and adds
 * storeSettings.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sinks.Formats
{
	internal class BinaryFormatSinkTranslator
	{
		internal static NestedTypeProperty GetSinkFormat(Context context, IFrameworkItem parentItem, NestedTypeProperty sinkProperty, AstAdfBinaryFormatSinkNode sinkFormatNode)
		{
			// No formatSettings child is created for binary sinks.
			sinkProperty = FormatSinkBaseTranslator.GetSinkFormat(context, parentItem, sinkProperty, sinkFormatNode);
			return sinkProperty;
		}
	}
}

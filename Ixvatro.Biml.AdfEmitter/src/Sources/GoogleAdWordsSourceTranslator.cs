/*
 * Emits a Google AdWords copy source through the tabular-source path alone, so it gets a "query"
 * property, any additional columns and a queryTimeout, with nothing specific to this source.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
	internal class GoogleAdWordsSourceTranslator
	{
		internal static NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfGoogleAdWordsSourceNode sourceNode)
		{
			return TabularSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
		}
	}
}

/*
 * Oracle Service Cloud sources go through the tabular path with the query property name given
 * explicitly as "query". This yields the same result as the three-argument overload.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
	internal class OracleServiceCloudSourceTranslator
	{
		internal static NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfOracleServiceCloudSourceNode sourceNode)
		{
			return TabularSourceBaseTranslator.GetSource(context, parentItem, sourceNode, "query");
		}
	}
}

/*
 * Adds queryTimeout on top of the additional-columns path, so a tabular source is emitted as the
 * query property, then additional columns, then queryTimeout. The short overload fixes the query
 * property name to "query".
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
	internal class TabularSourceBaseTranslator
	{
		internal static NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfTabularSourceBaseNode sourceNode)
		{
			return GetSource(context, parentItem, sourceNode, "query");
		}

		internal static NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfTabularSourceBaseNode sourceNode, string queryPropertyName)
		{
			NestedTypeProperty nestedTypeProperty = AdditionalColumnsSourceBaseTranslator.GetSource(context, parentItem, sourceNode, queryPropertyName);
			// queryTimeout follows the additional-columns list because it is added after the
			// delegated call returns.
			nestedTypeProperty.Properties.AddSimple(context, "queryTimeout", sourceNode.QueryTimeout, AstAdfTabularSourceBaseNode.QueryTimeoutDefaultValue, false, sourceNode?.GetType(), "QueryTimeout");
			return nestedTypeProperty;
		}
	}
}

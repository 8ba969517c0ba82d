/*
 * MongoDB V2 copy sources share the MongoDB base translation entirely, so their filter, batch,
 * timeout, cursor and additional-column properties match the base type's.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
	internal class MongoDbV2SourceTranslator
	{
		internal static NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfMongoDbV2SourceNode sourceNode)
		{
			return MongoDbSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
		}
	}
}

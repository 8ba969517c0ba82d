/*
 * Builds the copy source for an Azure Cosmos DB MongoDB source node by handing it unchanged to the
 * shared MongoDB source translator, adding no settings of its own.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
    internal class AzureCosmosDbMongoDbSourceTranslator
    {
        internal static NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfAzureCosmosDbMongoDbSourceNode sourceNode)
        {
            return MongoDbSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
        }
    }
}

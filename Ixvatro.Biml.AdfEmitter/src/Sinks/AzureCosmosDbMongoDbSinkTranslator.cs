/*
 * Builds the sink object for an Azure Cosmos DB MongoDB sink. It takes the shared dataset-sink
 * properties from DatasetSinkBaseTranslator and adds one simple property, writeBehavior, to that
 * same object, which it then returns.
 */
using Newtonsoft.Json.Linq;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Serialization;
using Ixvatro.Biml.Extensions.AzureDataFactory;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sinks
{
    internal class AzureCosmosDbMongoDbSinkTranslator
    {
        #region GetSink 

        internal static NestedTypeProperty GetSink(Context context, IFrameworkItem parentItem, AstAdfAzureCosmosDbMongoDbSinkNode sinkNode)
        {
            var toBeReturned = DatasetSinkBaseTranslator.GetSink(context, parentItem, sinkNode);

            // The node's value, its declared default constant, the false flag and the node's
            // runtime type and member name are all handed to AddSimple together.
            toBeReturned.Properties.AddSimple(context, "writeBehavior", sinkNode.WriteBehavior,
                                                AstAdfAzureCosmosDbMongoDbSinkNode.WriteBehaviorDefaultValue, false,
                                                sinkNode?.GetType(), nameof(AstAdfAzureCosmosDbMongoDbSinkNode.WriteBehavior));

            return toBeReturned;
        }

        #endregion
    }
}

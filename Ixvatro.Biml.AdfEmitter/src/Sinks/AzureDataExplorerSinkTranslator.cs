/*
 * Builds the sink object for an Azure Data Explorer sink. It takes the common dataset-sink
 * properties from DatasetSinkBaseTranslator and appends three simple properties from the node:
 * ingestionMappingName, ingestionMappingAsJson and flushImmediately. The base result is changed in
 * place and returned, so these three follow whatever the base added, in this order.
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
    internal class AzureDataExplorerSinkTranslator
    {
        #region GetSink 

        internal static NestedTypeProperty GetSink(Context context, IFrameworkItem parentItem, AstAdfAzureDataExplorerSinkNode sinkNode)
        {
            var toBeReturned = DatasetSinkBaseTranslator.GetSink(context, parentItem, sinkNode);

            // The emitted key differs from the node member: IngestionMapping becomes
            // ingestionMappingName, and IngestionMappingJson becomes ingestionMappingAsJson, so
            // renaming either side means checking both names.
            toBeReturned.Properties.AddSimple(context, "ingestionMappingName", sinkNode.IngestionMapping,
                                                AstAdfAzureDataExplorerSinkNode.IngestionMappingDefaultValue, false,
                                                sinkNode?.GetType(), nameof(AstAdfAzureDataExplorerSinkNode.IngestionMapping));
            toBeReturned.Properties.AddSimple(context, "ingestionMappingAsJson", sinkNode.IngestionMappingJson,
                                                AstAdfAzureDataExplorerSinkNode.IngestionMappingJsonDefaultValue, false,
                                                sinkNode?.GetType(), nameof(AstAdfAzureDataExplorerSinkNode.IngestionMappingJson));
            toBeReturned.Properties.AddSimple(context, "flushImmediately", sinkNode.FlushImmediately,
                                                AstAdfAzureDataExplorerSinkNode.FlushImmediatelyDefaultValue, false,
                                                sinkNode?.GetType(), nameof(AstAdfAzureDataExplorerSinkNode.FlushImmediately));

            return toBeReturned;
        }

        #endregion
    }
}

/*
 * Builds the sink for an AstAdfAzureDataLakeGen2SinkNode from the format-dataset sink, then adds a
 * store type and a block size inside its storeSettings object.
 */
using System.Linq;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Context = Ixvatro.Biml.AdfEmitter.IR.Context;
using IFrameworkItem = Ixvatro.Flow.FlowFramework.Model.IFrameworkItem;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sinks
{
    internal class AzureDataLakeGen2SinkTranslator
    {
        internal static NestedTypeProperty GetSink(Context context, IFrameworkItem parentItem, AstAdfAzureDataLakeGen2SinkNode sinkNode)
        {
            var sinkBase = FormatDatasetSinkBaseTranslator.GetSink(context, parentItem, sinkNode);
            // Without a storeSettings entry of nested type, neither value is added and the base
            // sink is returned unchanged.
            if (sinkBase.Properties.FirstOrDefault(x => x.Name == "storeSettings") is NestedTypeProperty storeSettings)
            {
                // The resource key is the node's runtime type name plus "_Type".
                storeSettings.Properties.AddSimple(context, "type", context.VersionResource.GetString($"{sinkNode.GetType().Name}_Type"), null, true, typeof(string));
                storeSettings.Properties.AddSimple(context, "blockSizeInMB", sinkNode.BlockSize, AstAdfAzureBlobSinkNode.BlockSizeDefaultValue, false, sinkNode?.GetType(), nameof(sinkNode.BlockSize));
            }
            return sinkBase;
        }
    }
}

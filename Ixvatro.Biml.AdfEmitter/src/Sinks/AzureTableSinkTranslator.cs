/*
 * Builds the table sink from the generic dataset sink and appends four table-specific settings:
 * default partition key value, partition key name, row key name and insert type, each with the
 * node's own default constant.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Context = Ixvatro.Biml.AdfEmitter.IR.Context;
using IFrameworkItem = Ixvatro.Flow.FlowFramework.Model.IFrameworkItem;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sinks
{
    internal class AzureTableSinkTranslator
    {
        internal static NestedTypeProperty GetSink(Context context, IFrameworkItem parentItem, AstAdfAzureTableSinkNode sinkNode)
        {
            var sinkBase = DatasetSinkBaseTranslator.GetSink(context, parentItem, sinkNode);
            // The output names differ from the node's property names; for example, PartitionKey is
            // written as azureTablePartitionKeyName and RowKey as azureTableRowKeyName.
            sinkBase.Properties.AddSimple(context, "azureTableDefaultPartitionKeyValue", sinkNode.DefaultPartitionKeyValue, AstAdfAzureTableSinkNode.DefaultPartitionKeyValueDefaultValue, false, sinkNode?.GetType(), nameof(sinkNode.DefaultPartitionKeyValue));
            sinkBase.Properties.AddSimple(context, "azureTablePartitionKeyName", sinkNode.PartitionKey, AstAdfAzureTableSinkNode.PartitionKeyDefaultValue, false, sinkNode?.GetType(), nameof(sinkNode.PartitionKey));
            sinkBase.Properties.AddSimple(context, "azureTableRowKeyName", sinkNode.RowKey, AstAdfAzureTableSinkNode.RowKeyDefaultValue, false, sinkNode?.GetType(), nameof(sinkNode.RowKey));
            // InsertType is passed through as the node holds it, with no mapping of values here.
            sinkBase.Properties.AddSimple(context, "azureTableInsertType", sinkNode.InsertType, AstAdfAzureTableSinkNode.InsertTypeDefaultValue, false, sinkNode?.GetType(), nameof(sinkNode.InsertType));
            return sinkBase;
        }
    }
}

/*
 * Starts from the SAP tabular base translator's property, appends eight table-read settings from
 * the node, then adds a partition settings node with a maximum partition count when the node has
 * partition settings. The partition option is written as a plain value, but whether partition
 * settings are emitted depends only on whether the settings object is null, not on that option.
 * All additions land on the same property list, in the order written.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Model.PipelineItems.Data;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
    class SapTableSourceTranslator
    {
        internal static Ixvatro.Biml.AdfEmitter.Model.NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfSapTableSourceNode sourceNode)
        {
            var source = SapTabularSourceBaseTranslator.GetSource(context, parentItem, sourceNode);

            // Row count, row skips, table fields, table options and batch size are passed with the
            // node type's matching default constants.
            source.Properties.AddSimple(context, "rowCount", sourceNode.RowCount, AstAdfSapTableSourceNode.RowCountDefaultValue);
            source.Properties.AddSimple(context, "rowSkips", sourceNode.RowSkips, AstAdfSapTableSourceNode.RowSkipsDefaultValue);
            source.Properties.AddSimple(context, "rfcTableFields", sourceNode.RfcTableFields, AstAdfSapTableSourceNode.RfcTableFieldsDefaultValue);
            source.Properties.AddSimple(context, "rfcTableOptions", sourceNode.RfcTableOptions, AstAdfSapTableSourceNode.RfcTableOptionsDefaultValue);
            source.Properties.AddSimple(context, "batchSize", sourceNode.BatchSize, AstAdfSapTableSourceNode.BatchSizeDefaultValue);
            source.Properties.AddSimple(context, "customRfcReadTableFunctionModule", sourceNode.CustomRfcReadTableFunctionModule, AstAdfSapTableSourceNode.CustomRfcReadTableFunctionModuleDefaultValue);
            source.Properties.AddSimple(context, "sapDataColumnDelimiter", sourceNode.SapDataColumnDelimiter, AstAdfSapTableSourceNode.SapDataColumnDelimiterDefaultValue);
            // The partition option is always written here, even when no partition settings block
            // follows.
            source.Properties.AddSimple(context, "partitionOption", sourceNode.PartitionOption, AstAdfSapTableSourceNode.PartitionOptionDefaultValue);

            // A null settings object skips the block completely, so neither the settings node nor
            // the maximum partition count is emitted.
            if(sourceNode.PartitionSettings != null)
            {
                var node = sourceNode.PartitionSettings;

                var partitionSettings = source.Properties.GetPartitionSettingsBaseNode(context, node);
                // The maximum partition count is added inside the settings node, not on the
                // source, with its default taken from the partition settings node type.
                partitionSettings.Properties.AddSimple(context, "maxPartitionsNumber", node.MaxPartitions, AstAdfSapPartitionSettingsNode.MaxPartitionsDefaultValue);

                // The settings node joins the source only after its maximum partition count is in
                // place, so it is the last entry on the source's list.
                source.Properties.Add(partitionSettings);
            }

            return source;
        }
    }
}

/*
 * Builds SAP HANA source properties from the tabular base translator and adds the partition
 * option. For any option other than None, a partition settings object built from the node's
 * settings is appended as well.
 */
using Ixvatro.Biml.CoreLowerer;
using Ixvatro.Biml.CoreLowerer.SchemaManagement;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.DataTransformationModel;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Utility;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
    internal class SapHanaSourceTranslator
    {
        internal static NestedTypeProperty GetSource(Context context, Flow.FlowFramework.Model.IFrameworkItem parentItem, AstAdfSapHanaSourceNode sourceNode)
        {
            NestedTypeProperty source = TabularSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
            source.Properties.AddSimple(context, "partitionOption", sourceNode.PartitionOption, AstAdfSapHanaSourceNode.PartitionOptionDefaultValue, customType: sourceNode?.GetType(), propertyName: "PartitionOption");
            // This is an ordinal string comparison with the enum name None, so a null option also
            // takes this branch.
            if (sourceNode.PartitionOption != AdfSapHanaPartitionOption.None.ToString())
            {
                var partitionSettings = sourceNode.PartitionSettings;
                var partitionSettingsProperty = source.Properties.GetPartitionSettingsBaseNode(context, partitionSettings);

                // The settings object is appended after partitionOption, so it follows that entry
                // in the property list.
                source.Properties.Add(partitionSettingsProperty);
            }
            return source;
        }
    }
}

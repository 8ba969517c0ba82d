/*
 * Builds Oracle source properties from the additional-columns base translator with
 * oracleReaderQuery as the extra argument, then adds the query timeout and the partition option.
 * Any option other than None also emits a partition settings object, which carries a
 * partitionNames list when the node supplies names.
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
    internal class OracleSourceTranslator
    {
        internal static NestedTypeProperty GetSource(Context context, Flow.FlowFramework.Model.IFrameworkItem parentItem, AstAdfOracleSourceNode sourceNode)
        {
            NestedTypeProperty source = AdditionalColumnsSourceBaseTranslator.GetSource(context, parentItem, sourceNode, "oracleReaderQuery");
            source.Properties.AddSimple(context, "queryTimeout", sourceNode.QueryTimeout, AstAdfOracleSourceNode.QueryTimeoutDefaultValue, customType: sourceNode?.GetType(), propertyName: "QueryTimeout");
            source.Properties.AddSimple(context, "partitionOption", sourceNode.PartitionOption, AstAdfOracleSourceNode.PartitionOptionDefaultValue, customType: sourceNode?.GetType(), propertyName: "PartitionOption");
            // This compares strings against the enum name None using ordinal, case-sensitive
            // equality, so a null option counts as partitioned and takes this branch.
            if (sourceNode.PartitionOption != AdfOraclePartitionOption.None.ToString())
            {
                // PartitionSettings must be non-null here, since its PartitionNames is read
                // directly below.
                var partitionSettings = sourceNode.PartitionSettings;
                var partitionSettingsProperty = source.Properties.GetPartitionSettingsBaseNode(context, partitionSettings);

                if(partitionSettings.PartitionNames != null)
                {
                    // Each name becomes an unnamed value entry in order, e.g. P1 and P2 give a
                    // two-item list; an empty collection still emits an empty list.
                    TypePropertyList partitionNames = new TypePropertyList(partitionSettingsProperty) { Name = "partitionNames" };
                    foreach (string s in partitionSettings.PartitionNames)
                    {
                        TypeProperty typeProp = new TypeProperty(partitionNames) { Value = s };
                        partitionNames.Properties.Add(typeProp);
                    }
                    partitionSettingsProperty.Properties.Add(partitionNames); 
                }
                // The settings object is attached after partitionNames has been added to it.
                source.Properties.Add(partitionSettingsProperty);
            }
            return source;
        }
    }
}

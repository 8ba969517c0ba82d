/*
 * Builds a tabular source property and then adds a partition option, plus a partition settings
 * node unless that option is the None member. The common tabular properties come first, and both
 * additions are appended after them.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Model.PipelineItems.Data;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
    class TeradataSourceTranslator
    {
         internal static Ixvatro.Biml.AdfEmitter.Model.NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfTeradataSourceNode sourceNode)
        {
            var source = TabularSourceBaseTranslator.GetSource(context, parentItem, sourceNode);

            // The partition option is written first, whatever its value, with the node's declared
            // default constant.
            source.Properties.AddSimple(context, "partitionOption", sourceNode.PartitionOption, AstAdfTeradataSourceNode.PartitionOptionDefaultValue);

            // The option is compared as text with the enum member's name, so a value of "None"
            // skips partition settings and any other value, null included, adds them.
            if(sourceNode.PartitionOption != AdfTeradataPartitionOption.None.ToString())
            {
                var node = sourceNode.PartitionSettings;

                // The settings node is built from the node's partition settings and becomes part
                // of the output only when it is added on the next line.
                var partitionSettingsNode = source.Properties.GetPartitionSettingsBaseNode(context, node);
                source.Properties.Add(partitionSettingsNode);
            }

            return source;
        }
    }
}

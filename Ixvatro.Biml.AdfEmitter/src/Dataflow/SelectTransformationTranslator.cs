/*
 * Writes a select transformation as script text: an optional rule-based column mapping, the two
 * skip-duplicate flags, the partition settings and the output postfix with the node's name, each
 * appended in that order to one StringBuilder.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow
{
    using System.Text;
    using Ixvatro.Languages.Biml.DataFactory;

    internal class SelectTransformationTranslator
    {
        internal static string GetScript(AstAdfDataflowSelectTransformationNode transformationNode)
        {
            var inputSchemaName = transformationNode.InputStream.StreamName;
            var outputSchemaName = transformationNode.Name;

            StringBuilder sb = new StringBuilder();

            sb.Append(inputSchemaName + " select(");

            // A null or empty Columns list writes no mapping, so the flags follow select(
            // directly.
            if (transformationNode.Columns != null && transformationNode.Columns.Count > 0)
            {
                DataflowExtensions.AddRuleBaseMapping(sb, transformationNode.Columns);
            }

            // Each flag is passed with its default and its dataflow override default, and then two
            // explicit false arguments.
            DataflowExtensions.AddScriptProperty(sb, "skipDuplicateMapInputs", transformationNode.SkipDuplicateInputColumns, AstAdfDataflowSelectTransformationNode.SkipDuplicateInputColumnsDefaultValue, AstAdfDataflowSelectTransformationNode.SkipDuplicateInputColumnsDataflowOverrideTypeDefaultValue, false, false);
            DataflowExtensions.AddScriptProperty(sb, "skipDuplicateMapOutputs", transformationNode.SkipDuplicateOutputColumns, AstAdfDataflowSelectTransformationNode.SkipDuplicateOutputColumnsDefaultValue, AstAdfDataflowSelectTransformationNode.SkipDuplicateOutputColumnsDataflowOverrideTypeDefaultValue, false, false);
            DataflowExtensions.AddPartitionSettings(sb, transformationNode.PartitionSettings, transformationNode.PartitionOption);
            
            DataflowExtensions.AddOutputPostfix(sb, outputSchemaName);

            return sb.ToString();
        }
    }
}

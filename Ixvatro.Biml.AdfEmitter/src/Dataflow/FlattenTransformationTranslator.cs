/*
 * Writes a flatten transformation as script text. foldDown(unroll(...)) names what to unroll and
 * an optional root, followed by a rule-based mapping of the input columns, two skip-duplicate
 * flags, the partition settings and the output postfix with the node's name. Each flag goes
 * through AddScriptProperty together with its default value and its dataflow override default.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow
{
    using System.Text;
    using Ixvatro.Languages.Biml.DataFactory;

    internal class FlattenTransformationTranslator
    {
        internal static string GetScript(AstAdfDataflowFlattenTransformationNode transformationNode)
        {
            var inputSchemaName = transformationNode.InputStream.StreamName;
            var outputSchemaName = transformationNode.Name;

            StringBuilder sb = new StringBuilder();
            sb.Append(inputSchemaName + " foldDown(unroll(" + transformationNode.UnrollBy);

            // With UnrollBy items and UnrollRoot orders, this writes unroll(items, orders),. A
            // null or empty root gives unroll(items),.
            if (!string.IsNullOrEmpty(transformationNode.UnrollRoot))
            {
                sb.Append(", " + transformationNode.UnrollRoot);
            }

            sb.AppendLine("),");

            DataflowExtensions.AddRuleBaseMapping(sb, transformationNode.InputColumns);
            // The mapping gets its own separator line before the skip-duplicate flags.
            sb.AppendLine(",");

            DataflowExtensions.AddScriptProperty(sb, "skipDuplicateMapInputs", transformationNode.SkipDuplicateInputColumns, AstAdfDataflowFlattenTransformationNode.SkipDuplicateInputColumnsDefaultValue, AstAdfDataflowFlattenTransformationNode.SkipDuplicateInputColumnsDataflowOverrideTypeDefaultValue);
            DataflowExtensions.AddScriptProperty(sb, "skipDuplicateMapOutputs", transformationNode.SkipDuplicateOutputColumns, AstAdfDataflowFlattenTransformationNode.SkipDuplicateOutputColumnsDefaultValue, AstAdfDataflowFlattenTransformationNode.SkipDuplicateOutputColumnsDataflowOverrideTypeDefaultValue);
            DataflowExtensions.AddPartitionSettings(sb, transformationNode.PartitionSettings, transformationNode.PartitionOption);
            
            DataflowExtensions.AddOutputPostfix(sb, outputSchemaName);

            return sb.ToString();
        }
    }
}

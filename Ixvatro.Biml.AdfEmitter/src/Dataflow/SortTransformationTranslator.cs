/*
 * Writes a sort transformation as script text: the sort columns, the caseInsensitive and
 * partitionLevel flags, the partition settings and the output postfix with the node's name, in
 * that order.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow
{
    using System.Text;
    using Ixvatro.Languages.Biml.DataFactory;

    internal class SortTransformationTranslator
    {
        internal static string GetScript(AstAdfDataflowSortTransformationNode transformationNode)
        {
            var inputSchemaName = transformationNode.InputStream.StreamName;
            var outputSchemaName = transformationNode.Name;

            StringBuilder sb = new StringBuilder();

            sb.Append(inputSchemaName + " sort(");

            DataflowExtensions.AddSortColumns(sb, transformationNode.Columns, null);

            // Both flags pass their default and their dataflow override default, followed by a
            // trailing true argument.
            DataflowExtensions.AddScriptProperty(sb, "caseInsensitive", transformationNode.CaseInsensitive, AstAdfDataflowSortTransformationNode.CaseInsensitiveDefaultValue, AstAdfDataflowSortTransformationNode.CaseInsensitiveDataflowOverrideTypeDefaultValue, true);
            // The script property partitionLevel takes its value from SortOnlyWithinPartition, so
            // the script name differs from the node's property name.
            DataflowExtensions.AddScriptProperty(sb, "partitionLevel", transformationNode.SortOnlyWithinPartition, AstAdfDataflowSortTransformationNode.SortOnlyWithinPartitionDefaultValue, AstAdfDataflowSortTransformationNode.SortOnlyWithinPartitionDataflowOverrideTypeDefaultValue, true);

            DataflowExtensions.AddPartitionSettings(sb, transformationNode.PartitionSettings, transformationNode.PartitionOption);
            
            DataflowExtensions.AddOutputPostfix(sb, outputSchemaName);

            return sb.ToString();
        }
    }
}

/*
 * Writes an aggregate transformation as script text in one StringBuilder, in this order: the input
 * stream name, aggregate(, an optional groupBy clause, the aggregate column patterns, the
 * partition settings, and then the output postfix with the node's name.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow
{
    using System.Text;
    using Ixvatro.Languages.Biml.DataFactory;

    internal class AggregateTransformationTranslator
    {
        internal static string GetScript(AstAdfDataflowAggregateTransformationNode transformationNode)
        {
            var inputSchemaName = transformationNode.InputStream.StreamName;
            var outputSchemaName = transformationNode.Name;

            StringBuilder sb = new StringBuilder();

            sb.Append(inputSchemaName + " aggregate(");
            // A null or empty GroupBy list leaves out the whole groupBy(...) clause instead of
            // writing an empty one.
            if (transformationNode.GroupBy != null && transformationNode.GroupBy.Count > 0)
            {
                sb.Append("groupBy(");
                DataflowExtensions.AddNameAsColumns(sb, transformationNode.GroupBy);
                sb.AppendLine("),");
            }

            DataflowExtensions.AddColumnMatchingPatterns(sb, transformationNode.AggregateColumns);
            DataflowExtensions.AddPartitionSettings(sb, transformationNode.PartitionSettings, transformationNode.PartitionOption);
            
            DataflowExtensions.AddOutputPostfix(sb, outputSchemaName);

            return sb.ToString();
        }
    }
}

/*
 * Writes a derived-column transformation as script text: the input stream name, derive(, the
 * column patterns from AddColumnMatchingPatterns, the partition settings, and then the output
 * postfix with the node's name, each appended in that order.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow
{
    using System.Text;
    using Ixvatro.Languages.Biml.DataFactory;

    internal class DerivedColumnsTransformationTranslator
    {
        internal static string GetScript(AstAdfDataflowDerivedColumnsTransformationNode transformationNode)
        {
            var inputSchemaName = transformationNode.InputStream.StreamName;
            var outputSchemaName = transformationNode.Name;

            StringBuilder sb = new StringBuilder();

            sb.Append(inputSchemaName + " derive(");
            // Columns is passed as it is, with no null or empty check here, unlike the optional
            // groupBy in aggregate.
            DataflowExtensions.AddColumnMatchingPatterns(sb, transformationNode.Columns);
            
            DataflowExtensions.AddPartitionSettings(sb, transformationNode.PartitionSettings, transformationNode.PartitionOption);
            
            DataflowExtensions.AddOutputPostfix(sb, outputSchemaName);

            return sb.ToString();
        }
    }
}

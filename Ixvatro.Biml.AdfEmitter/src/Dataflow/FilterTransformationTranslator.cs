/*
 * Writes a filter transformation as script text: the input stream name, filter( and the condition,
 * then the partition settings and the output postfix with the node's name.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow
{
    using System.Text;
    using Ixvatro.Languages.Biml.DataFactory;

    internal class FilterTransformationTranslator
    {
        internal static string GetScript(AstAdfDataflowFilterTransformationNode transformationNode)
        {
            var inputSchemaName = transformationNode.InputStream.StreamName;
            var outputSchemaName = transformationNode.Name;

            StringBuilder sb = new StringBuilder();
            // FilterOn is written verbatim, with no escaping or column wrapping, so it must
            // already be valid script.
            sb.Append(inputSchemaName + " filter(" + transformationNode.FilterOn);

            DataflowExtensions.AddPartitionSettings(sb, transformationNode.PartitionSettings, transformationNode.PartitionOption);
            
            DataflowExtensions.AddOutputPostfix(sb, outputSchemaName);

            return sb.ToString();
        }
    }
}

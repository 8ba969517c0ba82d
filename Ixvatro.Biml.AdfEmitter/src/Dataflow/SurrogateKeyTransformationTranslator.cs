/*
 * Writes a surrogate key transformation as script text: keyGenerate with the key column typed as
 * long and its start value, and then the partition settings and the output postfix with the node's
 * name.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow
{
    using System.Text;
    using Ixvatro.Languages.Biml.DataFactory;

    internal class SurrogateKeyTransformationTranslator
    {
        internal static string GetScript(AstAdfDataflowSurrogateKeyTransformationNode transformationNode)
        {
            var inputSchemaName = transformationNode.InputStream.StreamName;
            var outputSchemaName = transformationNode.Name;

            StringBuilder sb = new StringBuilder();
            // The L suffix makes the start value a long literal, so StartValue 1 writes startAt:
            // 1L.
            sb.Append(inputSchemaName + " keyGenerate(output(" + transformationNode.KeyColumn.WrapColumnsContainingSpaces() + " as long), startAt: " + transformationNode.StartValue + "L");
            DataflowExtensions.AddPartitionSettings(sb, transformationNode.PartitionSettings, transformationNode.PartitionOption);
            
            DataflowExtensions.AddOutputPostfix(sb, outputSchemaName);

            return sb.ToString();
        }
    }
}

/*
 * Writes a conditional split as script text: the non-default conditions joined by commas, a
 * disjoint flag, and then an output list that names each non-default stream followed by the
 * default stream. Conditions and names are both filtered on IsDefault in the same list order, so
 * the n-th condition lines up with the n-th output name.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow
{
    using System.Linq;
    using System.Text;
    using Ixvatro.Languages.Biml.DataFactory;

    internal class ConditionalSplitTransformationTranslator
    {
        internal static string GetScript(AstAdfDataflowConditionalSplitTransformationNode transformationNode)
        {
            var inputSchemaName = transformationNode.InputStream.StreamName;
            var outputSchemaName = transformationNode.Name;

            StringBuilder sb = new StringBuilder();

            sb.Append(inputSchemaName + " split(");

            sb.AppendLine(string.Join(",\n", transformationNode.SplitConditions
                .Where(sc => !sc.IsDefault.ToBoolean())
                .Select(sc => sc.Condition)) + ",");
            
            // The flag is lowercased, so a value that prints as True is written as true.
            sb.Append("disjoint: " + transformationNode.Disjoint.ToString().ToLowerInvariant());
            
            DataflowExtensions.AddOutputPostfix(sb, outputSchemaName + "@(" + string.Join(", ", transformationNode.SplitConditions
                .Where(sc => !sc.IsDefault.ToBoolean())
                .Select(sc => sc.Name)));

            // With conditions A and B and default D, the list reads name@(A, B, D. With only D it
            // reads name@(D.
            var defaultOutput = transformationNode.SplitConditions.FirstOrDefault(sc => sc.IsDefault.ToBoolean());
            if (defaultOutput != null)
            {
                var addComma = (transformationNode.SplitConditions.Any(sc => !sc.IsDefault.ToBoolean())) ? ", " : "";
                sb.Append(addComma + defaultOutput.Name);
            }

            // The list of output names closes after the default stream, when there is one.
            sb.Append(")");

            return sb.ToString();
        }
    }
}

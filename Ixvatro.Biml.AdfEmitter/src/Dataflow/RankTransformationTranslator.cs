/*
 * Writes a rank transformation as script text: one sort call per condition, the caseInsensitive
 * flag, the rank output column typed as long, the dense flag, and then the partition settings and
 * the output postfix with the node's name. The columns in the sort conditions and the rank column
 * all pass through WrapColumnsContainingSpaces.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow
{
    using System.Text;
    using Ixvatro.Languages.Biml.DataFactory;

    internal class RankTransformationTranslator
    {
        internal static string GetScript(AstAdfDataflowRankTransformationNode transformationNode)
        {
            var inputSchemaName = transformationNode.InputStream.StreamName;
            var outputSchemaName = transformationNode.Name;

            StringBuilder sb = new StringBuilder();

            sb.Append(inputSchemaName + " rank(");
            // A null or empty list writes no sort calls. Otherwise each call ends with a comma and
            // a space, for example asc(Price, true), .
            if (transformationNode.SortConditions != null && transformationNode.SortConditions.Count > 0)
            {
                foreach(var sc in transformationNode.SortConditions)
                {
                    // Only an exact Ascending match gives asc. Any other Direction, including
                    // null, gives desc.
                    string direction = (sc.Direction == AdfDataflowWindowSortDirection.Ascending.ToString()) ? "asc" : "desc";
                    sb.AppendLine(direction + "(" + sc.Column.WrapColumnsContainingSpaces() + ", true), ");
                }
            }

            DataflowExtensions.AddScriptProperty(sb, "caseInsensitive", transformationNode.CaseInsensitive, AstAdfDataflowRankTransformationNode.CaseInsensitiveDefaultValue, AstAdfDataflowRankTransformationNode.CaseInsensitiveDataflowOverrideTypeDefaultValue, true);

            sb.AppendLine("output(" + transformationNode.RankColumn.WrapColumnsContainingSpaces() + " as long),");
            
            DataflowExtensions.AddScriptProperty(sb, "dense", transformationNode.Dense, AstAdfDataflowRankTransformationNode.DenseDefaultValue, AstAdfDataflowRankTransformationNode.DenseDataflowOverrideTypeDefaultValue, true);

            DataflowExtensions.AddPartitionSettings(sb, transformationNode.PartitionSettings, transformationNode.PartitionOption);
            
            DataflowExtensions.AddOutputPostfix(sb, outputSchemaName);

            return sb.ToString();
        }
    }
}

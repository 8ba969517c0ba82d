/*
 * Writes a pivot transformation as script text: an optional groupBy clause, pivotBy with the key
 * and its list of values, one aggregation per output prefix, a columnNaming pattern, a lateral
 * flag, and then the partition settings and the output postfix with the node's name.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow
{
    using System.Text;
    using Ixvatro.Languages.Biml.DataFactory;

    internal class PivotTransformationTranslator
    {
        internal static string GetScript(AstAdfDataflowPivotTransformationNode transformationNode)
        {
            var inputSchemaName = transformationNode.InputStream.StreamName;
            var outputSchemaName = transformationNode.Name;

            StringBuilder sb = new StringBuilder();

            sb.Append(inputSchemaName + " pivot(");

            if (transformationNode.GroupBy != null && transformationNode.GroupBy.Count > 0)
            {
                sb.Append("groupBy(");
                DataflowExtensions.AddNameAsColumns(sb, transformationNode.GroupBy);
                sb.AppendLine("),");
            }

            sb.Append("pivotBy(" + transformationNode.PivotKey + ",[");

            // Values are written verbatim and separated by bare commas, so key k with values 'a'
            // and 'b' gives pivotBy(k,['a','b']),. No values give pivotBy(k,[]),.
            var isFirst = true;
            foreach(var pivotValue in transformationNode.PivotValues)
            {
                if (!isFirst)
                {
                    sb.Append(",");
                }

                sb.Append(pivotValue);
                isFirst = false;
            }

            sb.AppendLine("]),");

            foreach(var agg in transformationNode.Aggregations)
            {
                sb.AppendLine(agg.Prefix + " = " + agg.Expression + ",");
            }

            // By default the name placeholder $N comes before the value placeholder $V, and
            // ValueFirst swaps them. So Prefix p_, Middle _ and an empty Suffix give 'p_$N_$V', or
            // 'p_$V_$N' with ValueFirst.
            var namePatternConst = "$N";
            var valuePatternConst = "$V";
            if (transformationNode.NamePattern == AdfDataflowPivotColumnNamePattern.ValueFirst.ToString())
            {
                namePatternConst = "$V";
                valuePatternConst = "$N";
            }

            sb.AppendLine("columnNaming: '" + transformationNode.Prefix + namePatternConst + transformationNode.Middle + valuePatternConst + transformationNode.Suffix + "',");
            // The flag is the bool's ToString, True or False. It is True only when
            // ColumnArrangement exactly equals the enum name Lateral.
            DataflowExtensions.AddScriptProperty(sb, "lateral", (transformationNode.ColumnArrangement == AdfDataflowPivotColumnArrangement.Lateral.ToString()).ToString());

            DataflowExtensions.AddPartitionSettings(sb, transformationNode.PartitionSettings, transformationNode.PartitionOption);
            
            DataflowExtensions.AddOutputPostfix(sb, outputSchemaName);

            return sb.ToString();
        }
    }
}

/*
 * Writes the dataflow script text for an unpivot transformation on a single input stream. The
 * output-columns, ungroup-by and pivot-values blocks are each written only when their list is
 * non-null and non-empty. The null-pivot and lateral settings, partitioning and the output postfix
 * then follow.
 */
using System.Text;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow
{
    internal class UnpivotTransformationTranslator
    {
        internal static string GetScript(AstAdfDataflowUnpivotTransformationNode transformationNode)
        {
            string inputStreamName = transformationNode.InputStream.StreamName;
            string transformationName = transformationNode.Name;

            StringBuilder dataflow = new StringBuilder();

            //input name
            dataflow.Append($"{inputStreamName} unpivot(");

            //Add unpivot columns to output
            if (transformationNode.UnpivotColumns != null && transformationNode.UnpivotColumns.Count > 0)
            {
                // The key column is written first, and a comma and line break come before each
                // unpivot column. For example, key Month of type string with a single column Sales
                // of type integer gives output(, then Month as string,, then Sales as integer),.
                dataflow.AppendLine("output(");
                dataflow.Append($"{transformationNode.UnpivotKeyName} as {transformationNode.UnpivotDataType}");
                foreach (var column in transformationNode.UnpivotColumns)
                {
                    dataflow.AppendLine(",");
                    dataflow.Append($"{column.Name} as {column.DataType}");
                }
                dataflow.AppendLine("),");
            }

            //Add ungroup by
            if (transformationNode.UngroupBy != null && transformationNode.UngroupBy.Count > 0)
            {
                dataflow.Append("ungroupBy(");
                dataflow.AddNameAsColumns(transformationNode.UngroupBy);
                dataflow.AppendLine("),");
            }

            //Add pivot values
            if (transformationNode.UnpivotValues != null && transformationNode.UnpivotValues.Count > 0)
            {
                // Values are appended exactly as stored, separated by commas, with no quoting
                // added here. For example, stored values x and y give pivotValues: [x, y],.
                dataflow.Append($"pivotValues: [");
                var isFirst = true;
                foreach (var value in transformationNode.UnpivotValues)
                {
                    if (!isFirst)
                    {
                        dataflow.Append(", ");
                    }
                    dataflow.Append(value);
                    isFirst = false;
                }
                dataflow.AppendLine("],");
            }

            //handle drop rows with null
            dataflow.AddScriptProperty("ignoreNullPivots", transformationNode.DropRowsWithNull, AstAdfDataflowUnpivotTransformationNode.DropRowsWithNullDefaultValue, AstAdfDataflowUnpivotTransformationNode.DropRowsWithNullDataflowOverrideTypeDefaultValue);

            //hande column arrangement
            bool lateral = transformationNode.ColumnArrangement == AdfDataflowPivotColumnArrangement.Lateral.ToString();
            // lateral is true only when ColumnArrangement equals the Lateral enum name; any other
            // value, including null, writes false.
            dataflow.AppendLine($"lateral: {lateral.ToString().ToLowerInvariant()}");

            //handle partitioning
            dataflow.AddPartitionSettings(transformationNode.PartitionSettings, transformationNode.PartitionOption);

            //output stream postfix
            dataflow.AddOutputPostfix(transformationName);

            return dataflow.ToString();
        }
    }
}

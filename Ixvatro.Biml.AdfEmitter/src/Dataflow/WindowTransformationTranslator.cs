/*
 * Writes the dataflow script text for a window transformation over one input stream. The over and
 * sort blocks appear only when their column lists are non-empty. The start and end frame lines
 * appear only when the offsets differ from their defaults. Window columns, partitioning and the
 * output postfix follow.
 */
using System.Text;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow
{
    internal class WindowTransformationTranslator
    {
        internal static string GetScript(AstAdfDataflowWindowTransformationNode transformationNode)
        {
            string inputStreamName = transformationNode.InputStream.StreamName;
            string transformationName = transformationNode.Name;

            StringBuilder dataflow = new StringBuilder();

            //input
            dataflow.Append($"{inputStreamName} window(");

            //Add over 
            if (transformationNode.OverColumns != null && transformationNode.OverColumns.Count > 0)
            {
                dataflow.AppendLine("over(");
                dataflow.AddNameAsColumns(transformationNode.OverColumns);
                dataflow.AppendLine("),");
            }

            //Add sort by
            if (transformationNode.SortColumns != null && transformationNode.SortColumns.Count > 0)
            {
                dataflow.AddSortColumns(transformationNode.SortColumns);
            }

            //Handle start frame
            if (transformationNode.StartOffset != AstAdfDataflowWindowTransformationNode.StartOffsetDefaultValue)
            {
                // A RangeBy of Rows selects the row-offset keyword; any other value selects the
                // range keyword.
                var rangeType = transformationNode.RangeBy == AdfDataflowWindowRangeBy.Rows.ToString() ? "startRowOffset" : "startRange";
                // The start offset is always written as zero or negative, because a positive value
                // is negated. For example, StartOffset 3 with Rows gives startRowOffset: -3L,
                // while -2 stays -2.
                var startOffset = transformationNode.StartOffset.ToInt32() > 0 ? transformationNode.StartOffset.ToInt32() * -1 : transformationNode.StartOffset.ToInt32();
                dataflow.AppendLine($"{rangeType}: {startOffset}L,");
            }

            //Handle end frame
            if (transformationNode.EndOffset != AstAdfDataflowWindowTransformationNode.EndOffsetDefaultValue)
            {
                var rangeType = transformationNode.RangeBy == AdfDataflowWindowRangeBy.Rows.ToString() ? "endRowOffset" : "endRange";
                // The end offset is written as given, with an L suffix and no change of sign. For
                // example, EndOffset 5 with Rows gives endRowOffset: 5L.
                dataflow.AppendLine($"{rangeType}: {transformationNode.EndOffset}L,");
            }

            //handle window columns
            dataflow.AddColumnMatchingPatterns(transformationNode.WindowColumns);

            //handle partitioning
            dataflow.AddPartitionSettings(transformationNode.PartitionSettings, transformationNode.PartitionOption);

            //output stream postfix
            dataflow.AddOutputPostfix(transformationName);

            return dataflow.ToString();
        }
    }
}

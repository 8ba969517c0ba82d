/*
 * Writes the dataflow script text for a join between an input stream and a join stream. It follows
 * the same sequence as the other two-stream translators: a header with both stream names, the join
 * conditions, the join type, the broadcast choice, partitioning and finally the output postfix.
 */
using System.Text;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow
{
    internal class JoinTransformationTranslator
    {
        internal static string GetScript(AstAdfDataflowJoinTransformationNode transformationNode)
        {
            string inputStreamName = transformationNode.InputStream.StreamName;
            string transformationName = transformationNode.Name;
            string joinStreamName = transformationNode.JoinStream.StreamName;

            StringBuilder dataflow = new StringBuilder();

            //input and join names
            dataflow.Append($"{inputStreamName}, {joinStreamName} join(");

            //join conditions
            dataflow.AddTransformationConditions(transformationNode.JoinConditions, inputStreamName, joinStreamName);

            //handle join type
            var joinType = GetJoinType(transformationNode.JoinType);
            // The Biml join type is mapped to its script keyword before writing. For example,
            // LeftOuter writes joinType: 'left', and CustomCross writes joinType: 'cross'.
            dataflow.AppendLine($"joinType: '{joinType}',");

            //handle broadcast
            var broadcast = transformationNode.BroadcastInputStream.ToBoolean() && transformationNode.BroadcastJoinStream.ToBoolean() ? "both" : !transformationNode.BroadcastInputStream.ToBoolean() && !transformationNode.BroadcastJoinStream.ToBoolean() ? "none" : transformationNode.BroadcastInputStream.ToBoolean() ? "left" : "right";
            // Both broadcast flags set gives 'both' and neither gives 'none'. Only the input side
            // gives 'left', and only the join side gives 'right'.
            dataflow.AppendLine($"broadcast: '{broadcast}'");

            //handle partitioning
            dataflow.AddPartitionSettings(transformationNode.PartitionSettings, transformationNode.PartitionOption);

            //output stream postfix
            dataflow.AddOutputPostfix(transformationName);

            return dataflow.ToString();
        }

        /// <summary>
        /// Maps Biml join type names to script keywords. An unrecognised value, including null, is
        /// returned unchanged and is written into the script exactly as it came in.
        /// </summary>
        private static string GetJoinType(string joinType)
        {
            switch (joinType)
            {
                case "CustomCross":
                    return "cross";
                case "FullOuter":
                    return "outer";
                case "Inner":
                    return "inner";
                case "LeftOuter":
                    return "left";
                case "RightOuter":
                    return "right";
                default:
                    return joinType;
            }
        }
    }
}

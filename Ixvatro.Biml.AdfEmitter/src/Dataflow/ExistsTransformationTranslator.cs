/*
 * Writes the dataflow script text for an exists transformation, which checks each row of the input
 * stream for a match in a second stream. The header names both streams. The shared StringBuilder
 * extensions then add the conditions, and after those the negate and broadcast lines are written.
 * Partitioning and the output postfix come last.
 */
using System.Text;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow
{
    internal class ExistsTransformationTranslator
    {
        internal static string GetScript(AstAdfDataflowExistsTransformationNode transformationNode)
        {
            string inputStreamName = transformationNode.InputStream.StreamName;
            string transformationName = transformationNode.Name;
            string existsStreamName = transformationNode.ExistsStream.StreamName;

            StringBuilder dataflow = new StringBuilder();

            //input and exists names
            dataflow.Append($"{inputStreamName}, {existsStreamName} exists(");

            //exists conditions
            dataflow.AddTransformationConditions(transformationNode.ExistsConditions, inputStreamName, existsStreamName);

            //handle negation
            bool negate = transformationNode.ExistsType == AdfDataflowExistsType.DoesNotExist.ToString();

            //handle broadcast
            var broadcast = transformationNode.BroadcastInputStream.ToBoolean() && transformationNode.BroadcastExistsStream.ToBoolean() ? "both" : !transformationNode.BroadcastInputStream.ToBoolean() && !transformationNode.BroadcastExistsStream.ToBoolean() ? "none" : transformationNode.BroadcastInputStream.ToBoolean() ? "left" : "right";
            // negate is true only when ExistsType equals the DoesNotExist enum name; any other
            // value, including null, writes false.
            dataflow.AppendLine($"negate: {negate.ToString().ToLowerInvariant()},");
            // The broadcast value comes from the two side flags: both set gives 'both', neither
            // gives 'none', only the input stream gives 'left' and only the exists stream gives
            // 'right'.
            dataflow.AppendLine($"broadcast: '{broadcast}'");

            //handle partitioning
            dataflow.AddPartitionSettings(transformationNode.PartitionSettings, transformationNode.PartitionOption);

            //output stream postfix
            dataflow.AddOutputPostfix(transformationName);

            return dataflow.ToString();
        }
    }
}

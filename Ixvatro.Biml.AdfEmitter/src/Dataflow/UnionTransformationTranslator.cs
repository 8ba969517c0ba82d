/*
 * Writes the dataflow script text for a union transformation, which combines the input stream with
 * the listed union streams. The header names all the streams, and the byName setting, partitioning
 * and the output postfix follow it.
 */
using System.Text;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow
{
    internal class UnionTransformationTranslator
    {
        internal static string GetScript(AstAdfDataflowUnionTransformationNode transformationNode)
        {
            string inputStreamName = transformationNode.InputStream.StreamName;
            string transformationName = transformationNode.Name;

            StringBuilder dataflow = new StringBuilder();

            //input and union names
            dataflow.Append($"{inputStreamName}, ");

            //output streams to union
            var isFirst = true;
            // The input stream comes first, followed by each union stream with commas between
            // them. For example, input a with union streams b and c gives "a, b, c union(". With
            // no union streams the header reads "a,  union(".
            foreach (var stream in transformationNode.UnionStreams)
            {
                if (!isFirst)
                {
                    dataflow.Append(", ");
                }

                var currentStreamName = stream.DataflowStream.StreamName;
                dataflow.Append($"{currentStreamName}");
                isFirst = false;
            }

            dataflow.AppendLine(" union(");

            //handle union by name
            dataflow.AddScriptProperty("byName", transformationNode.UnionByName, AstAdfDataflowUnionTransformationNode.UnionByNameDefaultValue, AstAdfDataflowUnionTransformationNode.UnionByNameDataflowOverrideTypeDefaultValue);

            //handle partitioning
            dataflow.AddPartitionSettings(transformationNode.PartitionSettings, transformationNode.PartitionOption);

            //output stream postfix
            dataflow.AddOutputPostfix(transformationName);

            return dataflow.ToString();
        }
    }
}

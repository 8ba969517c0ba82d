/*
 * Writes the dataflow script text for a lookup that matches input stream rows against a lookup
 * stream. After the header and conditions it writes the multiple-rows setting. Only for single-row
 * matching does it add the pickup rule and the sort columns. The broadcast choice, partitioning
 * and output postfix follow.
 */
using System;
using System.Text;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow
{
    internal class LookupTransformationTranslator
    {
        internal static string GetScript(AstAdfDataflowLookupTransformationNode transformationNode)
        {
            string inputStreamName = transformationNode.InputStream.StreamName;
            string transformationName = transformationNode.Name;
            string lookupStreamName = transformationNode.LookupStream.StreamName;

            StringBuilder dataflow = new StringBuilder();

            //input and lookup names
            dataflow.Append($"{inputStreamName}, {lookupStreamName} lookup(");

            //lookup conditions
            dataflow.AddTransformationConditions(transformationNode.LookupConditions, inputStreamName, lookupStreamName);

            //handle matchMultipleRows
            dataflow.AppendLine($"multiple: {transformationNode.MatchMultipleRows.ToString().ToLowerInvariant()},");
            // MatchMultipleRows is a string. Only a value that lowercases to "false" adds the
            // pickup line and the sort columns, which are sorted against the lookup stream. Any
            // other value, such as "true" or "yes", skips both.
            if (transformationNode.MatchMultipleRows.ToLower() == "false")
            {
                dataflow.AppendLine($"pickup: '{GetMatchOnAction(transformationNode.MatchOn)}',");
                dataflow.AddSortColumns(transformationNode.SortConditions, lookupStreamName);
            }

            var broadcastValue = String.Empty;
            //handle broadcase
            if (transformationNode.BroadcastAction == AdfDataflowLookupBroadcastAction.Always.ToString())
            {
                // BroadcastAction takes precedence over the per-stream flags: Always writes 'auto'
                // and Never writes 'off', whatever the flags say.
                broadcastValue = "auto";
            }
            else if (transformationNode.BroadcastAction == AdfDataflowLookupBroadcastAction.Never.ToString())
            {
                broadcastValue = "off";
            }
            else
            {
                // Otherwise the per-stream flags decide, as in join and exists, except that
                // neither flag set gives 'auto' instead of 'none'. For example, only
                // BroadcastLookupStream set gives 'right'.
                broadcastValue = transformationNode.BroadcastInputStream.ToBoolean() && transformationNode.BroadcastLookupStream.ToBoolean() ? "both" : !transformationNode.BroadcastInputStream.ToBoolean() && !transformationNode.BroadcastLookupStream.ToBoolean() ? "auto" : transformationNode.BroadcastInputStream.ToBoolean() ? "left" : "right";
            }

            dataflow.AppendLine($"broadcast: '{broadcastValue}'");

            //handle partitioning
            dataflow.AddPartitionSettings(transformationNode.PartitionSettings, transformationNode.PartitionOption);

            //output stream postfix
            dataflow.AddOutputPostfix(transformationName);

            return dataflow.ToString();
        }

        /// <summary>
        /// Maps the Biml match-on value to its pickup keyword, e.g. FirstRow gives 'first'.
        /// Unrecognised values pass through unchanged.
        /// </summary>
        private static string GetMatchOnAction(string matchOnAction)
        {
            switch (matchOnAction)
            {
                case "AnyRow":
                    return "any";
                case "FirstRow":
                    return "first";
                case "LastRow":
                    return "last";
                default:
                    return matchOnAction;
            }
        }
    }
}

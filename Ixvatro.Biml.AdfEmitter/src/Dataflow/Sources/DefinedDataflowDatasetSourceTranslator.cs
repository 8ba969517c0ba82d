/*
 * Writes the script text for a source that uses a defined dataset. The text starts with the common
 * source text from DataflowSourceTranslator, then adds any source settings, then partitioning and
 * finally the output postfix, in that order.
 */
using System.Text;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow.Sources
{
    public static class DefinedDataflowDatasetSourceTranslator
    {
        public static string GetScript(AstAdfDataflowDefinedDatasetSourceNode sourceNode)
        {
            string sourceName = sourceNode.Name;
            StringBuilder dataflow = new StringBuilder(DataflowSourceTranslator.GetScript(sourceNode));

            // Settings are appended only when present; a null SourceSettings adds nothing to the
            // script.
            if (sourceNode.SourceSettings != null)
                dataflow.Append(SourceSettings.DataflowSourceSettingsBaseTranslator.ConvertSettingsNode(sourceNode.SourceSettings));

            dataflow.AddPartitionSettings(sourceNode.PartitionSettings, sourceNode.PartitionOption);
            dataflow.AddOutputPostfix(sourceName);

            return dataflow.ToString();
        }
    }
}

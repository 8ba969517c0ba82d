/*
 * Converts an imported SSIS CDC source component into an AstCdcSourceNode. Translate forwards to a
 * builder that runs the shared component translation and registers output and error paths. It then
 * resolves the ADO.NET connection and the state variable, and copies the CDC settings, passing the
 * node's defaults as fallbacks. It ends with ProcessColumnMappings on the node's existing Columns.
 */
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Languages.Biml.Transformation;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Sources
{
    internal static class CdcSourceTranslator
    {
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
        {
            return TranslateAdoNetSource(component, parentItem, context);
        }

        private static AstCdcSourceNode TranslateAdoNetSource(Component component, IFrameworkItem parentItem, Context context)
        {
            var astCdcSourceNode = new AstCdcSourceNode(parentItem)
            {
                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
            };

            ComponentTranslator.Translate(context, component, astCdcSourceNode);
            var outputPath = Utility.RegisterOutputPaths(component, context, astCdcSourceNode.OutputPath, astCdcSourceNode.ErrorPath);            

            // The last connection wins, and a reference that is not an AstAdoNetConnectionNode
            // becomes null through the as-cast.
            foreach (Connection connection in component.connections)
            {
                astCdcSourceNode.Connection = context.ConnectionManagerTranslator.TranslateReference(context, connection, astCdcSourceNode) as AstAdoNetConnectionNode;
            }

            // The StateVariable property name is read with null as its fallback before the lookup,
            // and the lookup result is kept only if it is an AstVariableNode; otherwise
            // StateVariable is null.
            astCdcSourceNode.StateVariable = Utility.LookupVariable(context, astCdcSourceNode, Utility.GetSsisPropertyValue<string>(component, "StateVariable", null)) as AstVariableNode;
            astCdcSourceNode.ProcessingMode = Utility.GetSsisPropertyValue(component, "CDCProcessingMode", AstCdcSourceNode.ProcessingModeDefaultValue);
            astCdcSourceNode.CaptureInstance = Utility.GetSsisPropertyValue(component, "CaptureInstance", AstCdcSourceNode.CaptureInstanceDefaultValue);
            astCdcSourceNode.Timeout = Utility.GetSsisPropertyValue(component, "CommandTimeout", AstCdcSourceNode.TimeoutDefaultValue);
            astCdcSourceNode.IncludeReprocessingIndicatorColumn = Utility.GetSsisPropertyValue(component,
                "ReprocessingIndication", AstCdcSourceNode.IncludeReprocessingIndicatorColumnDefaultValue);

            // No column mappings are built here, so only what Columns already holds at this point
            // reaches ProcessColumnMappings, together with the registered output path.
            ComponentTranslator.ProcessColumnMappings(context, astCdcSourceNode, outputPath, astCdcSourceNode.Columns);

            return astCdcSourceNode;
        }
    }
}

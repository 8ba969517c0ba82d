/*
 * Converts an SSIS percentage-sampling component into an AstPercentageSamplingNode. The public
 * Translate entry point hands off to a private builder. The builder creates the node, applies the
 * shared component translation and registers input paths. It then sends each output to the
 * selected or unselected path according to its "Selected" property, and finally copies the
 * sampling percentage and seed, using the node's defaults when a property is absent.
 */
#region Imports

    using Ixvatro.Biml.SsisEmitter.Model;
    using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
    using Ixvatro.Biml.SsisImporter.IR;
    using Ixvatro.Biml.SsisImporter.Translator.Components.Destinations;
    using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
    using Ixvatro.Biml.SsisImporter.Translator.Tasks;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Languages.Biml;
    using Ixvatro.Languages.Biml.Connection;
    using Ixvatro.Languages.Biml.Task;
using Ixvatro.Languages.Biml.Transformation;
    using Ixvatro.Utility.DataType;
    using Ixvatro.Utility.Logging;
    using Ixvatro.Languages.Biml.CustomSsisConversion;
#endregion

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Transforms
{
    internal static class PercentageSamplingTranslator
    {
        #region Transform
        /// <summary>
        /// Each attribute carries one component identifier. Translate returns the base
        /// AstTransformationNode type, while the private helper builds and returns the concrete
        /// sampling node.
        /// </summary>
        [ComponentTranslatorMapping("{481EA6F5-D9F0-4AF4-AA73-466D0390826B}")]
        [ComponentTranslatorMapping("{CEFEB125-5BB5-4F91-A349-94B8961C641B}")]
        [ComponentTranslatorMapping("{05322586-D434-4593-8BE4-8CFC766D9C8B}")]
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
        {
            return TranslatePercentageSampling(component, parentItem, context);
        }

        private static AstPercentageSamplingNode TranslatePercentageSampling(Component component, IFrameworkItem parentItem, Context context)
        {
            // The change-tracking flag comes from the shared Utility setting, and every node built
            // in this file copies it the same way.
            var astNode = new AstPercentageSamplingNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
            // The shared component settings are applied to the new node first; the input and
            // output registrations that follow then attach to that same node.
            ComponentTranslator.Translate(context, component, astNode);
            Utility.RegisterInputPaths(astNode, component, context);

            foreach (Output output in component.outputs)
            {
                // A missing "Selected" property reads as false. So an output that lacks it goes to
                // UnselectedPath, and if no output carries "Selected" = true, every output
                // registers to UnselectedPath and SelectedPath gets none.
                if (Utility.GetSsisPropertyValue(output, "Selected", false))
                {
                    context.DataflowIdManager.RegisterOutputPath(context, output, astNode.SelectedPath);
                }
                else
                {
                    context.DataflowIdManager.RegisterOutputPath(context, output, astNode.UnselectedPath);
                }
            }

            // SamplingValue maps to PercentageOfRows. Absent properties leave the node's own
            // default constants in place.
            astNode.PercentageOfRows = Utility.GetSsisPropertyValue(component, "SamplingValue", AstPercentageSamplingNode.PercentageOfRowsDefaultValue);
            astNode.SamplingSeed = Utility.GetSsisPropertyValue(component, "SamplingSeed", AstPercentageSamplingNode.SamplingSeedDefaultValue);

            return astNode; 
        }
        #endregion
    }
}

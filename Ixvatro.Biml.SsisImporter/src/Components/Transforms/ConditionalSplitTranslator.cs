/*
 * Converts an imported conditional split component into an AstConditionalSplitNode. Its outputs
 * are sorted into the default path, the error path, and one condition path for each remaining
 * output. Translate is chosen by any of the three mapping attributes and delegates to
 * TranslateConditionalSplit. That method runs the shared component translation, registers the
 * input paths and then classifies each output in turn. Default and error outputs are registered
 * with the DataflowIdManager against the node's existing paths, while condition outputs get new
 * path nodes translated by OutputPathTranslator.
 */
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Transformation;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Transforms
{
    internal static class ConditionalSplitTranslator
    {
        /// <summary>
        /// Translates the specified component.
        /// </summary>
        /// <param name="component">The component.</param>
        /// <param name="parentItem">The parent item.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        [ComponentTranslatorMapping("{53A228EE-EBFA-48D6-A1AC-5269E5824A2C}")]
        [ComponentTranslatorMapping("{3AE878C6-0D6C-4F48-8128-40E00E9C1B7D}")]
        [ComponentTranslatorMapping("{7F88F654-4E20-4D14-84F4-AF9C925D3087}")]
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, IR.Context context)
        {
            return TranslateConditionalSplit(component, parentItem, context);
        }

        /// <summary>
        /// Translates the conditional split.
        /// </summary>
        /// <param name="component">The component.</param>
        /// <param name="parentItem">The parent item.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        private static AstConditionalSplitNode TranslateConditionalSplit(Component component, IFrameworkItem parentItem, IR.Context context)
        {
            AstConditionalSplitNode astConditionalSplitNode = new(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            ComponentTranslator.Translate(context, component, astConditionalSplitNode);

            Utility.RegisterInputPaths(astConditionalSplitNode, component, context);

            // Outputs are checked in their stored order, and condition paths are added to
            // OutputPaths in that same order.
            foreach (var output in component.outputs)
            {
                // Default out logic.
                if (Utility.GetSsisPropertyValue(output, CustomPropertyNames.IsDefaultOut, false))
                {
                    context.DataflowIdManager.RegisterOutputPath(context, output, astConditionalSplitNode.DefaultOutputPath);
                    continue;
                }

                // Error out logic.
                if(output.IsErrorOut)
                {
                    // If more than one output is flagged as default, or more than one as error,
                    // each of them is registered against the same path node.
                    context.DataflowIdManager.RegisterOutputPath(context, output, astConditionalSplitNode.ErrorPath);
                    continue;
                }

                AstConditionalSplitOutputPathNode astConditionalSplitOutputPathNode = new(astConditionalSplitNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

                OutputPathTranslator.TranslateConditionalSplitOutputPath(output, astConditionalSplitOutputPathNode, context);
                astConditionalSplitNode.OutputPaths.Add(astConditionalSplitOutputPathNode);
            }

            return astConditionalSplitNode;
        }
    }
}

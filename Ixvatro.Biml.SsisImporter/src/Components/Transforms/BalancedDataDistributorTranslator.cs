/*
 * Converts an imported balanced data distributor component into its Biml node, with one dataflow
 * output path for each connected output. Translate is the entry point that the mapping attributes
 * select, and it only delegates to TranslateBalancedDataDistributor. That method builds the node,
 * runs the shared component translation on it, registers the inputs, and then walks the outputs.
 * Each output path it creates is added to the node and also registered with the context's
 * DataflowIdManager against its source output.
 */
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Transformation;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Transforms
{
    internal static class BalancedDataDistributorTranslator
    {
        /// <summary>
        /// Translates the specified component.
        /// </summary>
        /// <param name="component">The component.</param>
        /// <param name="parentItem">The parent item.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        [ComponentTranslatorMapping("{F06C606C-5980-460C-B2AF-B0ECA031B7A4}")]
        [ComponentTranslatorMapping("{487806FB-4C3B-4DCD-B91D-62CAAE06D460}")]
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, IR.Context context)
        {
            return TranslateBalancedDataDistributor(component, parentItem, context);
        }

        /// <summary>
        /// Translates the balanced data distributor.
        /// </summary>
        /// <param name="component">The component.</param>
        /// <param name="parentItem">The parent item.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        private static AstBalancedDataDistributorNode TranslateBalancedDataDistributor(Component component, IFrameworkItem parentItem, IR.Context context)
        {
            AstBalancedDataDistributorNode astBalancedDataDistributorNode = new(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            ComponentTranslator.Translate(context, component, astBalancedDataDistributorNode);

            Utility.RegisterInputPaths(astBalancedDataDistributorNode, component, context);

            // Outputs are handled in their stored order, so OutputPaths keeps that order. A
            // component whose outputs are all dangling yields a node with no output paths.
            foreach (var output in component.outputs)
            {
                // A dangling output gets no path node and is not registered with the
                // DataflowIdManager.
                if(output.Dangling)
                {
                    continue;
                }

                AstDataflowOutputPathNode astDataflowOutputPathNode = new(astBalancedDataDistributorNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                OutputPathTranslator.TranslateDataflowOutputPath(output, astDataflowOutputPathNode, context, true);

                astBalancedDataDistributorNode.OutputPaths.Add(astDataflowOutputPathNode);
                // The path is registered only after it has been translated and added, so the node
                // handed to the DataflowIdManager is already filled in.
                context.DataflowIdManager.RegisterOutputPath(context, output, astDataflowOutputPathNode);
            }

            return astBalancedDataDistributorNode;
        }
    }
}

/*
 * Converts an SSIS Merge component into an AstMergeNode. Input 0 becomes the left mapped input
 * path, input 1 the right, and the first output is registered as the node's output path. Unlike
 * the merge join translator, this one builds no join settings and no column mappings.
 */
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.Transformation;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Transforms
{
    static class MergeTranslator
    {
        [ComponentTranslatorMapping("{08AE886A-4124-499C-B332-16E3299D225A}")] //Merge - SQL Server 2008
        [ComponentTranslatorMapping("{D3FC84FA-748F-40B4-A967-F1574F917BE5}")]   //Merge - Microsoft SQL Server 2012
        [ComponentTranslatorMapping("{36E0E750-2510-4776-AA6E-17EAE84FD63E}")]   //Added to SsisToDag
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
        {
            return TranslateMerge(component, parentItem, context);
        }

        private static AstMergeNode TranslateMerge(Component component, IFrameworkItem parentItem, Context context)
        {
            AstMergeNode child = new AstMergeNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
            ComponentTranslator.Translate(context, component, child);

            child.LeftInputPath = new AstDataflowMappedInputPathNode(child) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
            // Each input goes through TranslateDataflowMappedInputPath, the mapped variant. The
            // component must have at least two inputs.
            InputPathTranslator.TranslateDataflowMappedInputPath(component.inputs[0], child.LeftInputPath, context);

            child.RightInputPath = new AstDataflowMappedInputPathNode(child) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
            InputPathTranslator.TranslateDataflowMappedInputPath(component.inputs[1], child.RightInputPath, context);

            // Only outputs[0] is registered, directly through the id manager rather than
            // Utility.RegisterOutputPaths.
            context.DataflowIdManager.RegisterOutputPath(context, component.outputs[0], child.OutputPath);

            return child;
        }
    }
}

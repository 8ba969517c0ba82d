/*
 * Builds a Union All node after the shared component translator has filled it. Each attached input
 * is turned into a mapped input path. Output paths are registered last, once every input has been
 * translated.
 */
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.Components.Destinations;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Transformation;
using SsisModel = Ixvatro.Biml.SsisEmitter.Model;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Transforms
{
    internal static class UnionAllTranslator
    {
        [ComponentTranslatorMapping("{C5E47A29-265C-4F93-82CA-D8462EE23278}")]
        [ComponentTranslatorMapping("{4D9F9B7C-84D9-4335-ADB0-2542A7E35422}")]
        [ComponentTranslatorMapping("{B594E9A8-4351-4939-891C-CFE1AB93E925}")]
        public static AstTransformationNode Translate(SsisModel.Dataflow.Component component, IFrameworkItem parentItem, Context context)
        {
            return TranslateUnionAll(component, parentItem, context);
        }

        private static AstUnionAllNode TranslateUnionAll(SsisModel.Dataflow.Component component, IFrameworkItem parentItem, Context context)
        {
            var unionAll = new AstUnionAllNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

            ComponentTranslator.Translate(context, component, unionAll);

            foreach (var input in component.inputs)
            {
                // Inputs flagged as dangling are skipped and produce no input path.
                if (!input.Dangling)
                {
                    var mappedInputPath = new AstDataflowMappedInputPathNode(unionAll) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };
                    // The path is added to the node before it is translated. Its columns go to the
                    // unused-column step only after translation has filled them.
                    unionAll.InputPaths.Add(mappedInputPath);

                    InputPathTranslator.TranslateDataflowMappedInputPath(input, mappedInputPath, context);
                    
                    DestinationUtility.ProcessUnusedColumns(unionAll, mappedInputPath.Columns, input, context);
                }
            }

            // Only the single output path is registered; no error path is passed.
            Utility.RegisterOutputPaths(component, context, unionAll.OutputPath);

            return unionAll;
        }
    }
}

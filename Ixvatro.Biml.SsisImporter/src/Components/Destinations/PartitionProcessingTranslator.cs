/*
 * Routes the listed partition-processing component class IDs to the generic custom-component
 * translation. No partition-specific settings are read, so the result is whatever node
 * CustomComponentTranslator builds for these components.
 */
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Languages.Biml.Transformation;
using Ixvatro.Flow.FlowFramework.Model;
using Component = Ixvatro.Biml.SsisEmitter.Model.Dataflow.Component;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Destinations
{
    internal static class PartitionProcessingTranslator
    {
        [ComponentTranslatorMapping("{B00E0E9A-7622-40A4-A7FE-D1095803614B}")]
        [ComponentTranslatorMapping("{DCDA2491-C4A4-4C84-9253-119AEF1A4CD7}")]
        [ComponentTranslatorMapping("{DA510FB7-E3A8-4D96-9F59-55E15E67FE3D}")]
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
        {
            // No special logic besides what's already in place for a custom component
            return CustomComponentTranslator.TranslateCustomComponent(component, parentItem, context);
        }
    }
}

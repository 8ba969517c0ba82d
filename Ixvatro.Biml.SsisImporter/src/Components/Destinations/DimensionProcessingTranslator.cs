/*
 * Sends the components listed on its method to the generic custom-component translation instead of
 * building a dedicated node here.
 */
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Transformation;
using IFrameworkItem = Ixvatro.Flow.FlowFramework.Model.IFrameworkItem;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Destinations
{
    internal static class DimensionProcessingTranslator
    {
        /// <summary>
        /// Each attribute adds one component identifier, and all three resolve to the same generic
        /// call.
        /// </summary>
        [ComponentTranslatorMapping("{21012F54-4A9A-4629-B674-A5C63D417AEF}")]
        [ComponentTranslatorMapping("{7D1B6DD6-C1A9-416E-9E7F-31400E3F7249}")]
        [ComponentTranslatorMapping("{2C2F0891-3AAA-4865-A676-D7476FE4CE90}")]
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
        {
            return CustomComponentTranslator.TranslateCustomComponent(component, parentItem, context);
        }
    }
}

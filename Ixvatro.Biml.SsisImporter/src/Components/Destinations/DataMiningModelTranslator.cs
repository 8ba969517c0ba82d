/*
 * Routes the components listed on its method to the generic custom-component translation; no
 * dedicated node is built and no component properties are read here.
 */
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Languages.Biml.Transformation;
using IFrameworkItem = Ixvatro.Flow.FlowFramework.Model.IFrameworkItem;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Destinations
{
    internal static class DataMiningModelTranslator
    {
        /// <summary>
        /// The three mapping attributes list the component identifiers this translation handles,
        /// and all of them lead to the same generic call.
        /// </summary>
        [ComponentTranslatorMapping("{253F1050-C529-4413-84D7-4726B9CF8560}")]
        [ComponentTranslatorMapping("{0183D6BA-8792-4602-A6AB-6DF19E7F9979}")]
        [ComponentTranslatorMapping("{3D9FFAE9-B89B-43D9-80C8-B97D2740C746}")]
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
        {
            return CustomComponentTranslator.TranslateCustomComponent(component, parentItem, context);
        }
    }
}

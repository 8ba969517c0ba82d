/*
 * Sends the component to the generic custom-component translation; no dedicated node is built and
 * no properties are read here.
 */
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Languages.Biml.Transformation;
using IFrameworkItem = Ixvatro.Flow.FlowFramework.Model.IFrameworkItem;

namespace Ixvatro.Biml.SsisImporter.Translator.Components.Destinations
{
    internal static class SqlServerCompactDestinationTranslator
    {
        /// <summary>
        /// Has no mapping attribute, unlike the attributed translators beside it.
        /// </summary>
        public static AstTransformationNode Translate(Component component, IFrameworkItem parentItem, Context context)
        {
            return CustomComponentTranslator.TranslateCustomComponent(component, parentItem, context);
        }

    }
}

/*
 * Builds the nested type property for this source node by delegating entirely to the shared
 * tabular source translator.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Model.PipelineItems.Data;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
    class MagentoSourceTranslator
    {
        /// <summary>
        /// Returns the tabular base result without change; this source type adds no further
        /// settings.
        /// </summary>
        internal static Ixvatro.Biml.AdfEmitter.Model.NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfMagentoSourceNode sourceNode)
        {
            var source = TabularSourceBaseTranslator.GetSource(context, parentItem, sourceNode);

            return source;
        }
    }
}

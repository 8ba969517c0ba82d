/*
 * Turns a source node into its nested type property by handing it wholly to the shared tabular
 * source translator.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Model.PipelineItems.Data;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
    public class AmazonMarketplaceWebServiceTranslator
    {
        /// <summary>
        /// Returns the tabular base result as is, so this source type adds no properties of its
        /// own.
        /// </summary>
        internal static Ixvatro.Biml.AdfEmitter.Model.NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfAmazonMarketplaceWebServiceSourceNode sourceNode)
        {
            var source = TabularSourceBaseTranslator.GetSource(context, parentItem, sourceNode);

            return source;
        }
    }
}

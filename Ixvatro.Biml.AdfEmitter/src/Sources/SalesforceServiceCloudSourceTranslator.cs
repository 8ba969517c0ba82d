/*
 * Builds this source's nested type property through the additional-columns base translator, not
 * the tabular one that most sibling source translators use.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Model.PipelineItems.Data;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
    class SalesforceServiceCloudSourceTranslator
    {
        /// <summary>
        /// The base result is returned unchanged, so any properties come only from the
        /// additional-columns translator.
        /// </summary>
        internal static Ixvatro.Biml.AdfEmitter.Model.NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfSalesforceServiceCloudSourceNode sourceNode)
        {
            var source = AdditionalColumnsSourceBaseTranslator.GetSource(context, parentItem, sourceNode);

            return source;
        }
    }
}

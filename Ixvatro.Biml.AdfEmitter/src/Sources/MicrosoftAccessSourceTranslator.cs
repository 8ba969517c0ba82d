/*
 * Builds a Microsoft Access copy source by handing the node unchanged to the additional-columns
 * source translator, adding nothing else.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
    internal class MicrosoftAccessSourceTranslator
    {
        internal static NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfMicrosoftAccessSourceNode sourceNode)
        {
            return AdditionalColumnsSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
        }
    }
}

/*
 * Builds an Informix copy source by handing the node unchanged to the tabular source translator,
 * adding no settings of its own.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
    internal class InformixSourceTranslator
    {
        internal static NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfInformixSourceNode sourceNode)
        {
            return TabularSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
        }
    }
}

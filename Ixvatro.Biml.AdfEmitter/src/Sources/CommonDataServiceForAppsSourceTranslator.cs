/*
 * Builds a Common Data Service for Apps copy source by handing the node unchanged to the
 * additional-columns source translator, adding nothing else.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
    internal class CommonDataServiceForAppsSourceTranslator
    {
        internal static NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfCommonDataServiceForAppsSourceNode sourceNode)
        {
            return AdditionalColumnsSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
        }
    }
}

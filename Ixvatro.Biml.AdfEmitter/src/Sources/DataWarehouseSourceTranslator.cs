/*
 * Builds a data warehouse copy source by handing the node unchanged to the dataset source
 * translator, adding no settings of its own.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
    internal class DataWarehouseSourceTranslator
    {
        internal static NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfDataWarehouseSourceNode sourceNode)
        {
            return DatasetSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
        }
    }
}

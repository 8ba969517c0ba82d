/*
 * Builds an Oracle Cloud Storage copy source by handing the node unchanged to the shared cloud
 * storage translator, which sets the store type and prefix.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
    internal class OracleCloudStorageSourceTranslator
    {
        internal static NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfOracleCloudStorageSourceNode sourceNode)
        {
            return CloudStorageSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
        }
    }
}

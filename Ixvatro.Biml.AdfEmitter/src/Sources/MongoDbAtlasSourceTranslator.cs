/*
 * Builds a MongoDB Atlas copy source by handing the node unchanged to the shared MongoDB source
 * translator, adding nothing else.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
    internal class MongoDbAtlasSourceTranslator
    {
        internal static NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfMongoDbAtlasSourceNode sourceNode)
        {
            return MongoDbSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
        }
    }
}

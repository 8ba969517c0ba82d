/*
 * Builds the copy source for an Amazon S3 compatible source node by handing it unchanged to the
 * shared cloud storage translator, which sets the store type and prefix.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
    internal class AmazonS3CompatibleSourceTranslator
    {
        internal static NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfAmazonS3CompatibleSourceNode sourceNode)
        {
            return CloudStorageSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
        }
    }
}

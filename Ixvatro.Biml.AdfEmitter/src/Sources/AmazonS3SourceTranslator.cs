/*
 * Builds the copy-source property tree for an Amazon S3 source node by handing it unchanged to the
 * shared cloud-storage translator, adding nothing of its own.
 */
using Ixvatro.Biml.CoreLowerer;
using Ixvatro.Biml.CoreLowerer.SchemaManagement;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.DataTransformationModel;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Utility;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
    internal class AmazonS3SourceTranslator
    {
        internal static NestedTypeProperty GetSource(Context context, Flow.FlowFramework.Model.IFrameworkItem parentItem, AstAdfAmazonS3SourceNode sourceNode)
        {
            // The base translator's result is returned as is, so any change to that translator
            // changes this output too.
            return CloudStorageSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
        }
    }
}

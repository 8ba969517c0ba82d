/*
 * Produces the copy-source properties for an Azure MySQL source node by delegating to the shared
 * tabular-source translator with no extra settings, and returns that result as is.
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
    internal class AzureMySqlSourceTranslator
    {
        internal static NestedTypeProperty GetSource(Context context, Flow.FlowFramework.Model.IFrameworkItem parentItem, AstAdfAzureMySqlSourceNode sourceNode)
        {
            return TabularSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
        }
    }
}

/*
 * Produces the copy-source properties for a Dynamics source node by delegating to the
 * additional-columns base translator; nothing is added or changed afterwards.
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
    internal class DynamicsSourceTranslator
    {
        internal static NestedTypeProperty GetSource(Context context, Flow.FlowFramework.Model.IFrameworkItem parentItem, AstAdfDynamicsSourceNode sourceNode)
        {
            return AdditionalColumnsSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
        }
    }
}

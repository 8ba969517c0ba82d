/*
 * Produces the copy-source properties for an SAP Business Warehouse source node by handing it to
 * the shared tabular-source translator and returning that result unchanged.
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
    internal class SapBusinessWarehouseSourceTranslator
    {
        internal static NestedTypeProperty GetSource(Context context, Flow.FlowFramework.Model.IFrameworkItem parentItem, AstAdfSapBusinessWarehouseSourceNode sourceNode)
        {
            return TabularSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
        }
    }
}

/*
 * Builds Azure Table source properties from the tabular base translator, then adds the flag that
 * controls ignoring a missing table.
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
    internal class AzureTableSourceTranslator
    {
        internal static NestedTypeProperty GetSource(Context context, Flow.FlowFramework.Model.IFrameworkItem parentItem, AstAdfAzureTableSourceNode sourceNode)
        {
            // Passes azureTableSourceQuery as the extra argument, where the other tabular
            // translators here use the three-argument call.
            NestedTypeProperty source = TabularSourceBaseTranslator.GetSource(context, parentItem, sourceNode, "azureTableSourceQuery");
            // Uses the node's IgnoreTableNotFound value together with its declared default.
            source.Properties.AddSimple(context, "azureTableSourceIgnoreTableNotFound", sourceNode.IgnoreTableNotFound, AstAdfAzureTableSourceNode.IgnoreTableNotFoundDefaultValue, customType: sourceNode?.GetType(), propertyName: "IgnoreTableNotFound");
            return source;
        }
    }
}

/*
 * Shared sink translation for Salesforce-style nodes that extends the generic dataset sink with a
 * write behavior, an external ID field name and null-value handling, each read from the node with
 * its default constant.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Context = Ixvatro.Biml.AdfEmitter.IR.Context;
using IFrameworkItem = Ixvatro.Flow.FlowFramework.Model.IFrameworkItem;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sinks
{
    internal class SalesforceSinkBaseTranslator
    {
        internal static NestedTypeProperty GetSink(Context context, IFrameworkItem parentItem, AstAdfSalesforceSinkBaseNode sinkNode)
        {
            var sinkBase = DatasetSinkBaseTranslator.GetSink(context, parentItem, sinkNode);
            sinkBase.Properties.AddSimple(context, "writeBehavior", sinkNode.WriteBehavior, AstAdfSalesforceSinkBaseNode.WriteBehaviorDefaultValue, false, sinkNode?.GetType(), nameof(sinkNode.WriteBehavior));
            // The node's ExternalIdField is written under the name externalIdFieldName.
            sinkBase.Properties.AddSimple(context, "externalIdFieldName", sinkNode.ExternalIdField, AstAdfSalesforceSinkBaseNode.ExternalIdFieldDefaultValue, false, sinkNode?.GetType(), nameof(sinkNode.ExternalIdField));
            // ignoreNullValues uses the Salesforce node's default constant, not the Dynamics one.
            sinkBase.Properties.AddSimple(context, "ignoreNullValues", sinkNode.IgnoreNullValues, AstAdfSalesforceSinkBaseNode.IgnoreNullValuesDefaultValue, false, sinkNode?.GetType(), nameof(sinkNode.IgnoreNullValues));
            return sinkBase;
        }
    }
}

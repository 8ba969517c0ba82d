/*
 * Translates an AstAdfSalesforceServiceCloudSinkNode by delegating to
 * SalesforceSinkBaseTranslator, so it shares write behavior, external ID field and null-value
 * settings with the plain Salesforce sink translator.
 */
using Ixvatro.Languages.Biml.DataFactory;
using Context = Ixvatro.Biml.AdfEmitter.IR.Context;
using IFrameworkItem = Ixvatro.Flow.FlowFramework.Model.IFrameworkItem;
using NestedTypeProperty = Ixvatro.Biml.AdfEmitter.Model.NestedTypeProperty;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sinks
{
    internal class SalesforceServiceCloudSinkTranslator
    {
        internal static NestedTypeProperty GetSink(Context context, IFrameworkItem parentItem, AstAdfSalesforceServiceCloudSinkNode sinkNode)
        {
            return SalesforceSinkBaseTranslator.GetSink(context, parentItem, sinkNode);
        }
    }
}

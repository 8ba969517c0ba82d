/*
 * Starts from the SAP tabular base translator's property and then appends four settings from the
 * node: two request-related values and two read-table options. Each setting is written with its
 * own default constant from the node type.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Model.PipelineItems.Data;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
    class SapOpenHubSourceTranslator
    {
        internal static Ixvatro.Biml.AdfEmitter.Model.NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfSapOpenHubSourceNode sourceNode)
        {
            var source = SapTabularSourceBaseTranslator.GetSource(context, parentItem, sourceNode);

            // These two values are taken from the node's request properties and are written after
            // everything the SAP tabular base produced.
            source.Properties.AddSimple(context, "excludeLastRequest", sourceNode.ExcludeLastRequest, AstAdfSapOpenHubSourceNode.ExcludeLastRequestDefaultValue);
            source.Properties.AddSimple(context, "baseRequestId", sourceNode.BaseRequestId, AstAdfSapOpenHubSourceNode.BaseRequestIdDefaultValue);

            // The custom function module and the column delimiter go last, each paired with its
            // default constant from the open-hub node type.
            source.Properties.AddSimple(context, "customRfcReadTableFunctionModule", sourceNode.CustomRfcReadTableFunctionModule, AstAdfSapOpenHubSourceNode.CustomRfcReadTableFunctionModuleDefaultValue);
            source.Properties.AddSimple(context, "sapDataColumnDelimiter", sourceNode.SapDataColumnDelimiter, AstAdfSapOpenHubSourceNode.SapDataColumnDelimiterDefaultValue);

            return source;
        }
    }
}

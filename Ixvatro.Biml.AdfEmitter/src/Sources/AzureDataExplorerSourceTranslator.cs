/*
 * Builds an Azure Data Explorer copy source by taking the tabular source result and adding two
 * top-level properties for truncation and query timeout.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
    internal class AzureDataExplorerSourceTranslator
    {
        internal static NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfAzureDataExplorerSourceNode sourceNode)
        {
            NestedTypeProperty source = TabularSourceBaseTranslator.GetSource(context, parentItem, sourceNode);

            // Both properties go on the source itself, not under storeSettings. The query timeout
            // is compared against the tabular base node's default constant rather than one on this
            // node type.
            source.Properties.AddSimple(context, "noTruncation", sourceNode.NoTruncation, AstAdfAzureDataExplorerSourceNode.NoTruncationDefaultValue, false, sourceNode?.GetType(), nameof(sourceNode.NoTruncation));
            source.Properties.AddSimple(context, "queryTimeout", sourceNode.QueryTimeout, AstAdfTabularSourceBaseNode.QueryTimeoutDefaultValue, false, sourceNode?.GetType(), nameof(sourceNode.QueryTimeout));

            return source;
        }
    }
}

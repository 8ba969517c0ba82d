/*
 * Builds a SharePoint Online list copy source from the queryable source result and adds an HTTP
 * request timeout at the source's top level.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
    internal class SharePointOnlineListSourceTranslator
    {
        internal static NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfSharePointOnlineListSourceNode sourceNode)
        {
            NestedTypeProperty source = QueryableSourceBaseTranslator.GetSource(context, parentItem, sourceNode);

            // The default is passed as its string form, so AddSimple compares it with
            // HttpRequestTimeout as text.
            source.Properties.AddSimple(context, "httpRequestTimeout", sourceNode.HttpRequestTimeout, AstAdfSharePointOnlineListSourceNode.HttpRequestTimeoutDefaultValue.ToString(), false, sourceNode?.GetType(), nameof(sourceNode.HttpRequestTimeout));

            return source;
        }
    }
}

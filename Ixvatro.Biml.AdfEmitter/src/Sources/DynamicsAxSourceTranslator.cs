/*
 * Builds a Dynamics AX copy source from the tabular source result and adds an HTTP request timeout
 * at the source's top level.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
    internal class DynamicsAxSourceTranslator
    {
        internal static NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfDynamicsAxSourceNode sourceNode)
        {
            NestedTypeProperty source = TabularSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
            // The node's RequestTimeout is written under the output name httpRequestTimeout.
            source.Properties.AddSimple(context, "httpRequestTimeout", sourceNode.RequestTimeout, AstAdfDynamicsAxSourceNode.RequestTimeoutDefaultValue, false, sourceNode?.GetType(), nameof(sourceNode.RequestTimeout));

            return source;
        }
    }
}

/*
 * Shared sink translation for Dynamics-style nodes that extends the generic dataset sink with a
 * write behavior, null-value handling and an alternate key name.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Context = Ixvatro.Biml.AdfEmitter.IR.Context;
using IFrameworkItem = Ixvatro.Flow.FlowFramework.Model.IFrameworkItem;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sinks
{
    internal class DynamicsSinkBaseTranslator
    {
        internal static NestedTypeProperty GetSink(Context context, IFrameworkItem parentItem, AstAdfDynamicsSinkBaseNode sinkNode)
        {
            var sinkBase = DatasetSinkBaseTranslator.GetSink(context, parentItem, sinkNode);
            // writeBehavior is always the literal "Upsert", whatever the node holds, and is passed
            // with no default and the true flag.
            sinkBase.Properties.AddSimple(context, "writeBehavior", "Upsert", null, true, typeof(string));
            sinkBase.Properties.AddSimple(context, "ignoreNullValues", sinkNode.IgnoreNullValues, AstAdfDynamicsSinkBaseNode.IgnoreNullValuesDefaultValue, false, sinkNode?.GetType(), nameof(sinkNode.IgnoreNullValues));
            // The alternate key gets a null default rather than a node constant.
            sinkBase.Properties.AddSimple(context, "alternateKeyName", sinkNode.AlternateKey, null, false, sinkNode?.GetType(), nameof(sinkNode.AlternateKey));
            return sinkBase;
        }
    }
}

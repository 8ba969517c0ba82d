/*
 * Builds the REST sink from the generic dataset sink and appends, in this order, a timeout, a
 * request method, an optional nested block of extra headers and a request interval.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Context = Ixvatro.Biml.AdfEmitter.IR.Context;
using IFrameworkItem = Ixvatro.Flow.FlowFramework.Model.IFrameworkItem;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sinks
{
    internal class RestSinkTranslator
    {
        internal static NestedTypeProperty GetSink(Context context, IFrameworkItem parentItem, AstAdfRestSinkNode sinkNode)
        {
            var sinkBase = DatasetSinkBaseTranslator.GetSink(context, parentItem, sinkNode);

            sinkBase.Properties.AddSimple(context, "httpRequestTimeout", sinkNode.RequestTimeout, AstAdfRestSinkNode.RequestTimeoutDefaultValue, false, sinkNode?.GetType(), nameof(sinkNode.RequestTimeout));
            sinkBase.Properties.AddSimple(context, "requestMethod", sinkNode.RequestMethod, AstAdfRestSinkNode.RequestMethodDefaultValue, false, sinkNode?.GetType(), nameof(sinkNode.RequestMethod));

            // A null or empty header list adds nothing, so no empty additionalHeaders object is
            // emitted.
            if (sinkNode.AdditionalHeaders != null && sinkNode.AdditionalHeaders.Count > 0)
            {
                // The nested object is attached only after every header has been added to it.
                var additionalHeaders = new NestedTypeProperty(sinkBase) { Name = "additionalHeaders" };
                foreach (var header in sinkNode.AdditionalHeaders)
                {
                    // Each header becomes a property named by its Name and holding its Value; no
                    // check for repeated names is made here.
                    additionalHeaders.Properties.AddSimple(context, header.Name, header.Value, null, true, header?.GetType(), nameof(header.Value));
                }
                sinkBase.Properties.Add(additionalHeaders);
            }
            // requestInterval comes after additionalHeaders in the emitted property order.
            sinkBase.Properties.AddSimple(context, "requestInterval", sinkNode.RequestInterval, AstAdfRestSinkNode.RequestIntervalDefaultValue, false, sinkNode?.GetType(), nameof(sinkNode.RequestInterval));

            return sinkBase;
        }
    }
}

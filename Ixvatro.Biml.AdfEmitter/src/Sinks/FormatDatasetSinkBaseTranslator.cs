/*
 * Builds sinks for format-based dataset nodes. It starts from the copy-behavior sink and reshapes
 * it into a format sink. It then moves non-default copyBehavior and maxConcurrentConnections
 * settings from the sink's top level into its storeSettings object.
 */
using System.Linq;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Context = Ixvatro.Biml.AdfEmitter.IR.Context;
using IFrameworkItem = Ixvatro.Flow.FlowFramework.Model.IFrameworkItem;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sinks
{
    internal class FormatDatasetSinkBaseTranslator
    {
        internal static NestedTypeProperty GetSink(Context context, IFrameworkItem parentItem, AstAdfFormatDatasetSinkBaseNode sinkNode)
        {
            var sinkBase = CopyBehaviorSinkBaseTranslator.GetSink(context, parentItem, sinkNode);
            sinkBase = Formats.FormatSinkBaseTranslator.ConvertToFormatSink(context, parentItem, sinkBase, sinkNode.FormatSettings);

            // The comparison uses the source node's default constant. When the value differs, a
            // top-level maxConcurrentConnections entry must exist, because First throws if none is
            // found.
            if(sinkNode.MaxConcurrentConnections != AstAdfDatasetSourceBaseNode.MaxConcurrentConnectionsDefaultValue)
            {
                sinkBase.Properties.Remove(sinkBase.Properties.First(x => x.Name == "maxConcurrentConnections"));
            }
        
            // Likewise, any copy behavior other than None requires a top-level copyBehavior entry
            // to remove.
            if(sinkNode.CopyBehavior != AdfDatasetSinkCopyBehavior.None.ToString())
            {
                sinkBase.Properties.Remove(sinkBase.Properties.First(x => x.Name == "copyBehavior"));
            }

            // If there is no nested storeSettings, the removed entries are not added back
            // anywhere.
            if (sinkBase.Properties.FirstOrDefault(x => x.Name == "storeSettings") is NestedTypeProperty storeSettings)
            {
                storeSettings.Properties.AddSimple(context, "copyBehavior", sinkNode.CopyBehavior, AstAdfCopyBehaviorSinkBaseNode.CopyBehaviorDefaultValue, false, sinkNode?.GetType(), nameof(sinkNode.CopyBehavior));
                storeSettings.Properties.AddSimple(context, "maxConcurrentConnections", sinkNode.MaxConcurrentConnections, AstAdfDatasetSinkBaseNode.MaxConcurrentConnectionsDefaultValue, false, sinkNode?.GetType(), nameof(sinkNode.MaxConcurrentConnections));
            }
            return sinkBase;
        }
    }
}

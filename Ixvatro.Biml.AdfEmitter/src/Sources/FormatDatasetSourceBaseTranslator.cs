/*
 * Turns a dataset source into a format-aware one and gathers store-level file options under
 * storeSettings. The dataset translator runs first, then the format conversion replaces the
 * result. A non-default connection limit is moved from the source's top level into storeSettings.
 * The file information translator calls this and appends to the same storeSettings block.
 */
using System.Collections.Generic;
using System.Linq;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Biml.AdfEmitter.Translators.Sources.Formats;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
    internal class FormatDatasetSourceBaseTranslator
    {
        internal static NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfFormatDatasetSourceBaseNode sourceNode)
        {
            NestedTypeProperty source = DatasetSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
            // The result of ConvertToFormatSource replaces the variable, so every later step works
            // on the converted source, not on the dataset source.
            source = FormatSourceBaseTranslator.ConvertToFormatSource(context, parentItem, source, sourceNode);

            // The top-level entry is removed only when the value differs from the dataset default.
            // First throws if no such entry exists, so this relies on the dataset step having
            // added it for non-default values.
            if (sourceNode.MaxConcurrentConnections != AstAdfDatasetSourceBaseNode.MaxConcurrentConnectionsDefaultValue)
            {
                source.Properties.Remove(source.Properties.First(x => x.Name == "maxConcurrentConnections"));
            }

            NestedTypeProperty storeSettings = source.Properties.FirstOrDefault(x => x.Name == "storeSettings") as NestedTypeProperty;

            if (storeSettings is not null)
            {
                storeSettings.Properties.AddSimple(context, "deleteFilesAfterCompletion", sourceNode.DeleteFilesAfterCompletion, AstAdfFormatDatasetSourceBaseNode.DeleteFilesAfterCompletionDefaultValue, false, sourceNode?.GetType(), nameof(sourceNode.DeleteFilesAfterCompletion));
                // Unlike the surrounding entries, partition discovery passes true for the fourth
                // argument.
                storeSettings.Properties.AddSimple(context, "enablePartitionDiscovery", sourceNode.EnablePartitionDiscovery, AstAdfFormatDatasetSourceBaseNode.EnablePartitionDiscoveryDefaultValue, true, sourceNode?.GetType(), nameof(sourceNode.EnablePartitionDiscovery));
                storeSettings.Properties.AddSimple(context, "partitionRootPath", sourceNode.PartitionRootPath, AstAdfFormatDatasetSourceBaseNode.PartitionRootPathDefaultValue, false, sourceNode?.GetType(), nameof(sourceNode.PartitionRootPath));
                // The connection limit is added here under storeSettings, which is where the
                // removed top-level value ends up.
                storeSettings.Properties.AddSimple(context, "maxConcurrentConnections", sourceNode.MaxConcurrentConnections, AstAdfDatasetSourceBaseNode.MaxConcurrentConnectionsDefaultValue, false, sourceNode?.GetType(), nameof(sourceNode.MaxConcurrentConnections));
            }

            return source;
        }
    }
}

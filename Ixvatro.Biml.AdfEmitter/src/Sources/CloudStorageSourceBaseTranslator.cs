/*
 * Serves every cloud storage source. It runs the modified-date chain and then adds the store type
 * and the path prefix to the storeSettings block that the earlier steps produced.
 */
using System.Linq;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
    internal class CloudStorageSourceBaseTranslator
    {
        internal static NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfCloudStorageSourceBaseNode sourceNode)
        {
            NestedTypeProperty source = ModifiedDateTimeSourceBaseTranslator.GetSource(context, parentItem, sourceNode);

            // If no nested storeSettings exists, the type and prefix are silently left out.
            NestedTypeProperty storeSettings = source.Properties.FirstOrDefault(x => x.Name == "storeSettings") as NestedTypeProperty;

            if (storeSettings is not null)
            {
                // GetType returns the runtime type, so a Google Cloud Storage node reads the key
                // "AstAdfGoogleCloudStorageSourceNode_Type", not one for this base type.
                storeSettings.Properties.AddSimple(context, "type", context.VersionResource.GetString(sourceNode.GetType().Name + "_Type"), null, true, typeof(string));
                storeSettings.Properties.AddSimple(context, "prefix", sourceNode.Prefix, AstAdfAzureBlobSourceNode.PrefixDefaultValue, false, sourceNode?.GetType(), nameof(sourceNode.Prefix));
            }

            return source;
        }

    }
}

/*
 * Builds an Azure File Storage sink from the format-dataset sink base, then adds a type to the
 * storeSettings object that base produced, looked up in the context's version resources.
 */
using System.Linq;
using System.Text;
using System.Linq;
using Newtonsoft.Json.Linq;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Serialization;
using Ixvatro.Biml.Extensions.AzureDataFactory;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sinks
{
    internal class AzureFileStorageSinkTranslator
    {
        #region GetSink 

        internal static NestedTypeProperty GetSink(Context context, IFrameworkItem parentItem, AstAdfAzureFileStorageSinkNode sinkNode)
        {
            var toBeReturned = FormatDatasetSinkBaseTranslator.GetSink(context, parentItem, sinkNode);

            // Only the first property named storeSettings is considered. If there is none, or it
            // is not a NestedTypeProperty, the sink is returned without a store type.
            var storeSettings = toBeReturned.Properties.FirstOrDefault(x => x.Name == "storeSettings") as NestedTypeProperty;
            if (storeSettings != null)
            {
                // The resource key is the node's runtime type name plus "_Type", so an
                // AstAdfAzureFileStorageSinkNode looks up AstAdfAzureFileStorageSinkNode_Type.
                storeSettings.Properties.AddSimple(context, "type", context.VersionResource.GetString(sinkNode.GetType().Name + "_Type"), null, true, typeof(string));
            }

            return toBeReturned;
        }

        #endregion
    }
}

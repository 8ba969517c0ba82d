/*
 * Builds an Azure Data Lake Gen2 copy source by running the full file-based chain (format, file
 * information, modified date) and then adding the store type and the listAfter and listBefore
 * bounds to storeSettings.
 */
using System.Linq;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
    internal class AzureDataLakeGen2SourceTranslator
    {
        internal static NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem, AstAdfAzureDataLakeGen2SourceNode sourceNode)
        {
            NestedTypeProperty source = ModifiedDateTimeSourceBaseTranslator.GetSource(context, parentItem, sourceNode);

            // The lookup yields null when no property is named storeSettings or it is not nested,
            // and then this translator's additions are skipped without error.
            NestedTypeProperty storeSettings = source.Properties.FirstOrDefault(x => x.Name == "storeSettings") as NestedTypeProperty;

            if (storeSettings is not null)
            {
                // The type text comes from the version resource under a key built from the runtime
                // type name, for example "AstAdfAzureDataLakeGen2SourceNode_Type".
                storeSettings.Properties.AddSimple(context, "type", context.VersionResource.GetString(sourceNode.GetType().Name + "_Type"), null, true, typeof(string));
                storeSettings.Properties.AddSimple(context, "listAfter", sourceNode.ListAfter, AstAdfAzureDataLakeGen2SourceNode.ListAfterDefaultValue, false, sourceNode?.GetType(), nameof(sourceNode.ListAfter));
                storeSettings.Properties.AddSimple(context, "listBefore", sourceNode.ListBefore, AstAdfAzureDataLakeGen2SourceNode.ListBeforeDefaultValue, false, sourceNode?.GetType(), nameof(sourceNode.ListBefore));
            }

            return source;
        }
    }
}

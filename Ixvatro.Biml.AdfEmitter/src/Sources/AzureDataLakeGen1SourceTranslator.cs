/*
 * Builds the copy-source properties for an Azure Data Lake Gen1 source node. The
 * modified-date-time base translator produces the tree, and its nested storeSettings entry is then
 * extended with a type string and the ListAfter and ListBefore values. These extra entries are
 * written only when the base result already holds a storeSettings property of nested type.
 */
using System.Linq;
using Ixvatro.Biml.CoreLowerer;
using Ixvatro.Biml.CoreLowerer.SchemaManagement;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.DataTransformationModel;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Utility;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
    internal class AzureDataLakeGen1SourceTranslator
    {
        internal static NestedTypeProperty GetSource(Context context, Flow.FlowFramework.Model.IFrameworkItem parentItem, AstAdfAzureDataLakeGen1SourceNode sourceNode)
        {
            NestedTypeProperty source = ModifiedDateTimeSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
            if (source.Properties.FirstOrDefault(x => x.Name == "storeSettings") is NestedTypeProperty storeSettings)
            {
                // The type text comes from a resource key made of the runtime class name plus
                // _Type, e.g. AstAdfAzureDataLakeGen1SourceNode_Type.
                storeSettings.Properties.AddSimple(context, "type", context.VersionResource.GetString(sourceNode.GetType().Name + "_Type"), hardCodedValue: true, customType: typeof(string));
                storeSettings.Properties.AddSimple(context, "listAfter", sourceNode.ListAfter, AstAdfAzureDataLakeGen1SourceNode.ListAfterDefaultValue, customType: sourceNode?.GetType(), propertyName: "ListAfter");
                storeSettings.Properties.AddSimple(context, "listBefore", sourceNode.ListBefore, AstAdfAzureDataLakeGen1SourceNode.ListBeforeDefaultValue, customType: sourceNode?.GetType(), propertyName: "ListBefore");
            }
            return source;
        }
    }
}

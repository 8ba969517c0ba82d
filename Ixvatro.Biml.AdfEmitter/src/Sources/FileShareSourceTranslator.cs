/*
 * Builds file-share source properties. The modified-date-time base translator produces the tree,
 * and its storeSettings entry then gets a type string and the node's file filter.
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
    internal class FileShareSourceTranslator
    {
        internal static NestedTypeProperty GetSource(Context context, Flow.FlowFramework.Model.IFrameworkItem parentItem, AstAdfFileShareSourceNode sourceNode)
        {
            NestedTypeProperty source = ModifiedDateTimeSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
            // Both additions are skipped when no storeSettings property exists or when it is not
            // nested; if there are several, only the first one found is extended.
            if (source.Properties.FirstOrDefault(x => x.Name == "storeSettings") is NestedTypeProperty storeSettings)
            {
                // The resource key is the runtime class name plus _Type.
                storeSettings.Properties.AddSimple(context, "type", context.VersionResource.GetString(sourceNode.GetType().Name + "_Type"), hardCodedValue: true, customType: typeof(string));
                storeSettings.Properties.AddSimple(context, "fileFilter", sourceNode.FileFilter, AstAdfFileShareSourceNode.FileFilterDefaultValue, customType: sourceNode?.GetType(), propertyName: "FileFilter");
            }
            return source;
        }
    }
}

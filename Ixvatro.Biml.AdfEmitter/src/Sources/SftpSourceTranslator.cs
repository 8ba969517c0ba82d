/*
 * Builds SFTP source properties from the modified-date-time base translator and stamps its
 * storeSettings entry with a type string looked up from resources.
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
    internal class SftpSourceTranslator
    {
        internal static NestedTypeProperty GetSource(Context context, Flow.FlowFramework.Model.IFrameworkItem parentItem, AstAdfSftpSourceNode sourceNode)
        {
            NestedTypeProperty source = ModifiedDateTimeSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
            // No type is added when the base result lacks a nested storeSettings property.
            if (source.Properties.FirstOrDefault(x => x.Name == "storeSettings") is NestedTypeProperty storeSettings)
            {
                // The key is the runtime class name plus _Type, e.g. AstAdfSftpSourceNode_Type, so
                // a subclass would look up its own key.
                storeSettings.Properties.AddSimple(context, "type", context.VersionResource.GetString(sourceNode.GetType().Name + "_Type"), hardCodedValue: true, customType: typeof(string));
            }
            return source;
        }
    }
}

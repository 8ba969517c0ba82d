/*
 * Builds FTP source properties starting from the file-information base translator. Its
 * storeSettings entry is then extended with a type string and with the delete-after-completion and
 * binary-transfer flags.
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
    internal class FtpSourceTranslator
    {
        internal static NestedTypeProperty GetSource(Context context, Flow.FlowFramework.Model.IFrameworkItem parentItem, AstAdfFtpSourceNode sourceNode)
        {
            NestedTypeProperty source = FileInformationSourceBaseTranslator.GetSource(context, parentItem, sourceNode);
            // All three entries depend on the base having produced a nested storeSettings
            // property; otherwise the result is returned without them.
            if (source.Properties.FirstOrDefault(x => x.Name == "storeSettings") is NestedTypeProperty storeSettings)
            {
                // The type comes from a resource keyed by the runtime class name plus _Type.
                storeSettings.Properties.AddSimple(context, "type", context.VersionResource.GetString(sourceNode.GetType().Name + "_Type"), hardCodedValue: true, customType: typeof(string));
                // The node's DeleteAfterCompletion value is written under the key
                // deleteFilesAfterCompletion, so the emitted name differs from the node property.
                storeSettings.Properties.AddSimple(context, "deleteFilesAfterCompletion", sourceNode.DeleteAfterCompletion, AstAdfFtpSourceNode.DeleteAfterCompletionDefaultValue, customType: sourceNode?.GetType(), propertyName: "DeleteAfterCompletion");
                storeSettings.Properties.AddSimple(context, "useBinaryTransfer", sourceNode.UseBinaryTransfer, AstAdfFtpSourceNode.UseBinaryTransferDefaultValue, customType: sourceNode?.GetType(), propertyName: "UseBinaryTransfer");
            }
            return source;
        }
    }
}

/*
 * Turns an Azure Batch linked service node into its ADF model. The generic base translator creates
 * the linked service, and then the Batch account, access key, URI and pool are appended. A nested
 * linkedServiceName object points at the other linked service that the node references. That
 * reference is also registered as an ARM template dependency, so the referenced service and its
 * ARM template id must be present on the node when this runs.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices {
    internal class AzureBatchLinkedServiceTranslator {
        internal static LinkedService GetLinkedService(Context context, AstAdfAzureBatchLinkedServiceNode linkedServiceNode) {
            LogEvent logEvent = null;
            try {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", $"{nameof(AstAdfAzureBatchLinkedServiceNode)}", linkedServiceNode.ScopedName);
                LinkedService linkedService = LinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
                linkedService.Properties.TypeProperties.AddSimple(context, "accountName", linkedServiceNode.Account, AstAdfAzureBatchLinkedServiceNode.AccountDefaultValue, true, linkedServiceNode?.GetType(), "Account");
                // The access key goes through AddSecureString rather than AddSimple, and its
                // required flag is set.
                linkedService.Properties.TypeProperties.AddSecureString(context, "accessKey", linkedServiceNode.AccessKey, true);
                linkedService.Properties.TypeProperties.AddSimple(context, "batchUri", linkedServiceNode.BatchUri, AstAdfAzureBatchLinkedServiceNode.BatchUriDefaultValue, true, linkedServiceNode?.GetType(), "BatchUri");
                linkedService.Properties.TypeProperties.AddSimple(context, "poolName", linkedServiceNode.Pool, AstAdfAzureBatchLinkedServiceNode.PoolDefaultValue, true, linkedServiceNode?.GetType(), "Pool");
                linkedService.Properties.TypeProperties.AddSimple(context, "batchUri", linkedServiceNode.BatchUri, AstAdfAzureBatchLinkedServiceNode.BatchUriDefaultValue, true, linkedServiceNode?.GetType(), "BatchUri");

                // The nested property is created with the linked service as its owner and named
                // linkedServiceName. It is filled before it is attached to the type properties.
                NestedTypeProperty linkedServiceProperty = new (linkedService) {Name = "linkedServiceName"};
                // This line and the dependency below read linkedServiceNode.LinkedService without
                // a null check. A node that has no referenced linked service therefore throws here
                // instead of emitting a partial object.
                linkedServiceProperty.Properties.AddSimple(context, "referenceName", linkedServiceNode.LinkedService.Name, null, true, linkedServiceNode?.LinkedService?.GetType(), "Name");
                // The type is the fixed string LinkedServiceReference, so only referenceName
                // varies between outputs. It passes typeof(string) as the security context type
                // because no node property lies behind it.
                linkedServiceProperty.Properties.AddSimple(context, "type", "LinkedServiceReference", securityContextType: typeof(string), required: true);

                linkedService.Properties.TypeProperties.Properties.Add(linkedServiceProperty);
                linkedService.AddArmTemplateDependency(linkedServiceNode.LinkedService.ArmTemplateId);

                return linkedService;
            } finally {
                logEvent.LogEnd();
            }
        }
    }
}

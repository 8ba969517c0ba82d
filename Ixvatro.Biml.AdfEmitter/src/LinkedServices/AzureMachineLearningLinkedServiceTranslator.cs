/*
 * Builds the Data Factory linked service for an AstAdfAzureMachineLearningLinkedServiceNode.
 * LinkedServiceBaseTranslator creates it, then the endpoint, API key and update-resource endpoint
 * are written into its type properties. The service principal id, key and tenant are added only
 * when the node has an update-resource endpoint. The whole build runs inside a log event that the
 * finally block closes.
 */
using Ixvatro.Biml.AdfEmitter;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
  class AzureMachineLearningLinkedServiceTranslator
  {
    /// <summary>
    /// Returns the linked service from the general base translator, extended with the machine
    /// learning fields read from the node.
    /// </summary>
    internal static LinkedService GetLinkedService(Context context, AstAdfAzureMachineLearningLinkedServiceNode linkedServiceNode) {
      LogEvent logEvent = null;
      try {
        // Opens a log event tagged with the node type and its scoped name; the finally block ends
        // it whether the build returns or throws.
        logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new string[] { "AstAdfAzureMachineLearningLinkedServiceNode", linkedServiceNode.ScopedName });
        LinkedService linkedService = LinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
        linkedService.Properties.TypeProperties.AddSimple(context, "mlEndpoint", linkedServiceNode.Endpoint, AstAdfAzureMachineLearningLinkedServiceNode.EndpointDefaultValue, true, linkedServiceNode?.GetType(), nameof (AstAdfAzureMachineLearningLinkedServiceNode.Endpoint));
        // Unlike the secure strings in the other translators, this call passes an extra true
        // argument after the node's ApiKey.
        linkedService.Properties.TypeProperties.AddSecureString(context, "apiKey", linkedServiceNode.ApiKey, true);
        linkedService.Properties.TypeProperties.AddSimple(context, "updateResourceEndpoint", linkedServiceNode.UpdateResourceEndpoint, AstAdfAzureMachineLearningLinkedServiceNode.UpdateResourceEndpointDefaultValue, false, linkedServiceNode?.GetType(), nameof (AstAdfAzureMachineLearningLinkedServiceNode.UpdateResourceEndpoint));
        // The check is on the node's value, not on the emitted property. With
        // UpdateResourceEndpoint null, only mlEndpoint, apiKey and updateResourceEndpoint are
        // attempted, and the three principal fields are skipped.
        if (linkedServiceNode.UpdateResourceEndpoint != null) {
          linkedService.Properties.TypeProperties.AddSimple(context, "servicePrincipalId", linkedServiceNode.ServicePrincipalId, AstAdfAzureMachineLearningLinkedServiceNode.ServicePrincipalIdDefaultValue, true, linkedServiceNode?.GetType(), nameof (AstAdfAzureMachineLearningLinkedServiceNode.ServicePrincipalId));
          linkedService.Properties.TypeProperties.AddSimple(context, "servicePrincipalKey", linkedServiceNode.ServicePrincipalKey, AstAdfAzureMachineLearningLinkedServiceNode.ServicePrincipalKeyDefaultValue, true, linkedServiceNode?.GetType(), nameof (AstAdfAzureMachineLearningLinkedServiceNode.ServicePrincipalKey));
          linkedService.Properties.TypeProperties.AddSimple(context, "tenant", linkedServiceNode.Tenant, AstAdfAzureMachineLearningLinkedServiceNode.TenantDefaultValue, true, linkedServiceNode?.GetType(), nameof (AstAdfAzureMachineLearningLinkedServiceNode.Tenant));
        }
        return linkedService;
      } finally {
        logEvent.LogEnd();
      }
    }
  }
}

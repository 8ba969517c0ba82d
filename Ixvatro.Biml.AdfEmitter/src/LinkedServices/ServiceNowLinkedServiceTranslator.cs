/*
 * Builds the Data Factory linked service for an AstAdfServiceNowLinkedServiceNode. The
 * client-authentication retail base translator creates it, then the endpoint, authentication type,
 * user name and password are added, inside a log event closed in the finally block.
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
  public class ServiceNowLinkedServiceTranslator
  {
    /// <summary>
    /// The client fields come from the base; this method layers the user name and password on top
    /// of them.
    /// </summary>
    internal static LinkedService GetLinkedService(Context context, AstAdfServiceNowLinkedServiceNode linkedServiceNode) {
      LogEvent logEvent = null;
      try {
        logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new string[] { "AstAdfServiceNowLinkedServiceNode", linkedServiceNode.ScopedName });
        LinkedService linkedService = ClientAuthenticationRetailLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
        linkedService.Properties.TypeProperties.AddSimple(context, "endpoint", linkedServiceNode.Endpoint, AstAdfServiceNowLinkedServiceNode.EndpointDefaultValue, true, linkedServiceNode?.GetType(), nameof (AstAdfServiceNowLinkedServiceNode.Endpoint));
        // Endpoint and authentication type pass true for the flag and username passes false. The
        // password is a secret and goes through a separate pair of calls.
        linkedService.Properties.TypeProperties.AddSimple(context, "authenticationType", linkedServiceNode.AuthenticationType, AstAdfServiceNowLinkedServiceNode.AuthenticationTypeDefaultValue, true, linkedServiceNode?.GetType(), nameof (AstAdfServiceNowLinkedServiceNode.AuthenticationType));
        linkedService.Properties.TypeProperties.AddSimple(context, "username", linkedServiceNode.Username, AstAdfServiceNowLinkedServiceNode.UsernameDefaultValue, false, linkedServiceNode?.GetType(), nameof (AstAdfServiceNowLinkedServiceNode.Username));
        // Both calls in this pair use the key password, one with the node's secure string and one
        // with its key vault reference.
        linkedService.Properties.TypeProperties.AddSecureString(context, "password", linkedServiceNode.Password);
        linkedService.Properties.TypeProperties.AddKeyVaultSecret(context, "password", linkedServiceNode.PasswordKVS);
        return linkedService;
      } finally {
        logEvent.LogEnd();
      }
    }
  }
}

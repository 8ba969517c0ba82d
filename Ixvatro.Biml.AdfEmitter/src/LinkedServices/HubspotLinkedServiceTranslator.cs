/*
 * Builds the Data Factory linked service for an AstAdfHubspotLinkedServiceNode on top of the
 * client-authentication retail base translator, then adds the access and refresh tokens. The work
 * runs inside a log event that is ended in the finally block.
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
  public class HubspotLinkedServiceTranslator
  {
    internal static LinkedService GetLinkedService(Context context, AstAdfHubspotLinkedServiceNode linkedServiceNode) {
      LogEvent logEvent = null;
      try {
        logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new string[] { "AstAdfHubspotLinkedServiceNode", linkedServiceNode.ScopedName });
        LinkedService linkedService = ClientAuthenticationRetailLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
        // Each token is written twice under one key: once from the node's secure string and once
        // from its key vault secret reference. The key name must therefore match in both calls of
        // each pair.
        linkedService.Properties.TypeProperties.AddSecureString(context, "accessToken", linkedServiceNode.AccessToken);
        linkedService.Properties.TypeProperties.AddKeyVaultSecret(context, "accessToken", linkedServiceNode.AccessTokenKVS);
        linkedService.Properties.TypeProperties.AddSecureString(context, "refreshToken", linkedServiceNode.RefreshToken);
        linkedService.Properties.TypeProperties.AddKeyVaultSecret(context, "refreshToken", linkedServiceNode.RefreshTokenKVS);
        return linkedService;
      } finally {
        logEvent.LogEnd();
      }
    }
  }
}

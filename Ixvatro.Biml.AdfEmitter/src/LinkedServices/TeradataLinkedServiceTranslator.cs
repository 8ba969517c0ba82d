/*
 * Builds the Data Factory linked service for an AstAdfTeradataLinkedServiceNode. The authenticated
 * connection-string base translator creates it, then the authentication type and server are added.
 * The build runs inside a log event closed in the finally block.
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
  class TeradataLinkedServiceTranslator
  {
    internal static LinkedService GetLinkedService(Context context, AstAdfTeradataLinkedServiceNode linkedServiceNode) {
      LogEvent logEvent = null;
      try {
        logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new string[] { "AstAdfTeradataLinkedServiceNode", linkedServiceNode.ScopedName });
        // Casts to the authenticated connection-string base node and passes the names username and
        // password. The base translator thus builds the linked service before authenticationType
        // and server are added.
        LinkedService linkedService = AuthenticatedConnectionStringLinkedServiceBaseTranslator.GetLinkedService(context, (AstAdfAuthenticatedConnectionStringLinkedServiceBaseNode) linkedServiceNode, "username", "password");
        // Both added fields pass false for the flag, each with its declared default and property
        // name.
        linkedService.Properties.TypeProperties.AddSimple(context, "authenticationType", linkedServiceNode.AuthenticationType, AstAdfTeradataLinkedServiceNode.AuthenticationTypeDefaultValue, false, linkedServiceNode?.GetType(), nameof (AstAdfTeradataLinkedServiceNode.AuthenticationType));
        linkedService.Properties.TypeProperties.AddSimple(context, "server", linkedServiceNode.Server, AstAdfTeradataLinkedServiceNode.ServerDefaultValue, false, linkedServiceNode?.GetType(), nameof (AstAdfTeradataLinkedServiceNode.Server));
        return linkedService;
      } finally {
        logEvent.LogEnd();
      }
    }
  }
}

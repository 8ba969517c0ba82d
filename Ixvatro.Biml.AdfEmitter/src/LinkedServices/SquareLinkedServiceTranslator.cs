/*
 * Builds the Data Factory linked service for an AstAdfSquareLinkedServiceNode. The
 * client-authentication retail base translator creates it, then the host and redirect URI are
 * added, inside a log event ended in the finally block.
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
  public class SquareLinkedServiceTranslator
  {
    internal static LinkedService GetLinkedService(Context context, AstAdfSquareLinkedServiceNode linkedServiceNode) {
      LogEvent logEvent = null;
      try {
        logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new string[] { "AstAdfSquareLinkedServiceNode", linkedServiceNode.ScopedName });
        // The base call has to come first because it produces the linked service both fields below
        // are written into.
        LinkedService linkedService = ClientAuthenticationRetailLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
        linkedService.Properties.TypeProperties.AddSimple(context, "host", linkedServiceNode.Host, AstAdfSquareLinkedServiceNode.HostDefaultValue, true, linkedServiceNode?.GetType(), nameof (AstAdfSquareLinkedServiceNode.Host));
        // Redirect URI passes true for the flag, as host does.
        linkedService.Properties.TypeProperties.AddSimple(context, "redirectUri", linkedServiceNode.RedirectUri, AstAdfSquareLinkedServiceNode.RedirectUriDefaultValue, true, linkedServiceNode?.GetType(), nameof (AstAdfSquareLinkedServiceNode.RedirectUri));
        return linkedService;
      } finally {
        logEvent.LogEnd();
      }
    }
  }
}

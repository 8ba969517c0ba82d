/*
 * Builds the Data Factory linked service for an AstAdfPaypalLinkedServiceNode by taking the
 * client-authentication retail base result and adding the host. The work is wrapped in a log event
 * closed in the finally block.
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
  public class PaypalLinkedServiceTranslator
  {
    internal static LinkedService GetLinkedService(Context context, AstAdfPaypalLinkedServiceNode linkedServiceNode) {
      LogEvent logEvent = null;
      try {
        logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new string[] { "AstAdfPaypalLinkedServiceNode", linkedServiceNode.ScopedName });
        // The shared client-authentication fields come from the base translator; only the host is
        // specific to this node type.
        LinkedService linkedService = ClientAuthenticationRetailLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
        linkedService.Properties.TypeProperties.AddSimple(context, "host", linkedServiceNode.Host, AstAdfPaypalLinkedServiceNode.HostDefaultValue, true, linkedServiceNode?.GetType(), nameof (AstAdfPaypalLinkedServiceNode.Host));
        return linkedService;
      } finally {
        logEvent.LogEnd();
      }
    }
  }
}

/*
 * Builds the Data Factory linked service for an AstAdfMagentoLinkedServiceNode from the
 * access-token retail base translator and adds the host field. The step is logged with an event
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
  public class MagentoLinkedServiceTranslator
  {
    internal static LinkedService GetLinkedService(Context context, AstAdfMagentoLinkedServiceNode linkedServiceNode) {
      LogEvent logEvent = null;
      try {
        logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new string[] { "AstAdfMagentoLinkedServiceNode", linkedServiceNode.ScopedName });
        // The base translator must run first, since it creates the linked service whose type
        // properties the host call below extends.
        LinkedService linkedService = AccessTokenRetailLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
        linkedService.Properties.TypeProperties.AddSimple(context, "host", linkedServiceNode.Host, AstAdfMagentoLinkedServiceNode.HostDefaultValue, true, linkedServiceNode?.GetType(), nameof (AstAdfMagentoLinkedServiceNode.Host));
        return linkedService;
      } finally {
        logEvent.LogEnd();
      }
    }
  }
}

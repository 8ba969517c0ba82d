/*
 * Builds the Data Factory linked service for an AstAdfShopifyLinkedServiceNode from the
 * access-token retail base translator and adds the host. The step is logged with an event closed
 * in the finally block.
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
  public class ShopifyLinkedServiceTranslator
  {
    internal static LinkedService GetLinkedService(Context context, AstAdfShopifyLinkedServiceNode linkedServiceNode) {
      LogEvent logEvent = null;
      try {
        logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new string[] { "AstAdfShopifyLinkedServiceNode", linkedServiceNode.ScopedName });
        // This is the same base as MagentoLinkedServiceTranslator uses; this node likewise adds
        // only the host.
        LinkedService linkedService = AccessTokenRetailLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
        linkedService.Properties.TypeProperties.AddSimple(context, "host", linkedServiceNode.Host, AstAdfShopifyLinkedServiceNode.HostDefaultValue, true, linkedServiceNode?.GetType(), nameof (AstAdfShopifyLinkedServiceNode.Host));
        return linkedService;
      } finally {
        logEvent.LogEnd();
      }
    }
  }
}

/*
 * Builds the Data Factory linked service for an AstAdfSapCloudForCustomerLinkedServiceNode. The
 * authenticated base translator creates it, and the URL is added afterward inside a log event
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
  public class SapCloudForCustomerLinkedServiceTranslator
  {
    internal static LinkedService GetLinkedService(Context context, AstAdfSapCloudForCustomerLinkedServiceNode linkedServiceNode) {
      LogEvent logEvent = null;
      try {
        logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new string[] { "AstAdfSapCloudForCustomerLinkedServiceNode", linkedServiceNode.ScopedName });
        // Casts the node to the authenticated base node type and passes the names username and
        // password to the base translator. That translator creates the linked service the URL is
        // then added to.
        LinkedService linkedService = AuthenticatedLinkedServiceBaseTranslator.GetLinkedService(context, (AstAdfAuthenticatedLinkedServiceBaseNode) linkedServiceNode, "username", "password");
        linkedService.Properties.TypeProperties.AddSimple(context, "url", linkedServiceNode.Url, AstAdfSapCloudForCustomerLinkedServiceNode.UrlDefaultValue, true, linkedServiceNode?.GetType(), nameof (AstAdfSapCloudForCustomerLinkedServiceNode.Url));
        return linkedService;
      } finally {
        logEvent.LogEnd();
      }
    }
  }
}

/*
 * Builds the Data Factory linked service for an AstAdfMarketoLinkedServiceNode. The
 * client-authentication retail base translator creates it, and the endpoint is added to its type
 * properties inside a log event ended in the finally block.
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
  public class MarketoLinkedServiceTranslator
  {
    internal static LinkedService GetLinkedService(Context context, AstAdfMarketoLinkedServiceNode linkedServiceNode) {
      LogEvent logEvent = null;
      try {
        logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new string[] { "AstAdfMarketoLinkedServiceNode", linkedServiceNode.ScopedName });
        LinkedService linkedService = ClientAuthenticationRetailLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
        // Endpoint goes in with the node's value, its declared default and the property name, with
        // the flag set to true.
        linkedService.Properties.TypeProperties.AddSimple(context, "endpoint", linkedServiceNode.Endpoint, AstAdfMarketoLinkedServiceNode.EndpointDefaultValue, true, linkedServiceNode?.GetType(), nameof (AstAdfMarketoLinkedServiceNode.Endpoint));
        return linkedService;
      } finally {
        logEvent.LogEnd();
      }
    }
  }
}

/*
 * Builds the Data Factory linked service for an AstAdfJiraLinkedServiceNode. The
 * basic-authentication retail base translator supplies the shared fields, and host and port are
 * added to the type properties afterward. All of this runs within a log event closed in the
 * finally block.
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
  public class JiraLinkedServiceTranslator
  {
    internal static LinkedService GetLinkedService(Context context, AstAdfJiraLinkedServiceNode linkedServiceNode) {
      LogEvent logEvent = null;
      try {
        logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new string[] { "AstAdfJiraLinkedServiceNode", linkedServiceNode.ScopedName });
        LinkedService linkedService = BasicAuthenticationRetailLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
        linkedService.Properties.TypeProperties.AddSimple(context, "host", linkedServiceNode.Host, AstAdfJiraLinkedServiceNode.HostDefaultValue, true, linkedServiceNode?.GetType(), nameof (AstAdfJiraLinkedServiceNode.Host));
        // Port passes false for the flag where host passes true. Each field pairs its value with
        // the node type's declared default and the property name.
        linkedService.Properties.TypeProperties.AddSimple(context, "port", linkedServiceNode.Port, AstAdfJiraLinkedServiceNode.PortDefaultValue, false, linkedServiceNode?.GetType(), nameof (AstAdfJiraLinkedServiceNode.Port));
        return linkedService;
      } finally {
        logEvent.LogEnd();
      }
    }
  }
}

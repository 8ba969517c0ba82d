/*
 * Builds the Data Factory linked service for an AstAdfWebTableLinkedServiceNode. The general base
 * translator creates it, and the URL plus a fixed authentication type are added inside a log event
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
  class WebTableLinkedServiceTranslator
  {
    internal static LinkedService GetLinkedService(Context context, AstAdfWebTableLinkedServiceNode linkedServiceNode) {
      LogEvent logEvent = null;
      try {
        logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new string[] { "AstAdfWebTableLinkedServiceNode", linkedServiceNode.ScopedName });
        LinkedService linkedService = LinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
        linkedService.Properties.TypeProperties.AddSimple(context, "url", linkedServiceNode.Url, AstAdfWebTableLinkedServiceNode.UrlDefaultValue, true, linkedServiceNode?.GetType(), nameof (AstAdfWebTableLinkedServiceNode.Url));
        // The authentication type does not come from the node. The literal Anonymous is always
        // written, with a null default, the flag true and typeof(string) as the type, and no
        // property name is passed.
        linkedService.Properties.TypeProperties.AddSimple(context, "authenticationType", "Anonymous", (string) null, true, typeof (string));
        return linkedService;
      } finally {
        logEvent.LogEnd();
      }
    }
  }
}

/*
 * Emits the HBase linked service by running the Apache base translator, which supplies host, port,
 * credentials and SSL settings, and then adding an optional httpPath, all inside one log event.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices {
    public class HBaseLinkedServiceTranslator {
        internal static LinkedService GetLinkedService(Context context, AstAdfHBaseLinkedServiceNode linkedServiceNode) {
            LogEvent logEvent = null;
            try {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", $"{nameof(AstAdfHBaseLinkedServiceNode)}", linkedServiceNode.ScopedName);
                LinkedService linkedService = ApacheLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
                // httpPath is appended after every Apache property, so it is the last entry added
                // to TypeProperties.
                linkedService.Properties.TypeProperties.AddSimple(context, "httpPath", linkedServiceNode.HttpPath, AstAdfHBaseLinkedServiceNode.HttpPathDefaultValue, false, linkedServiceNode?.GetType(), "HttpPath");
                return linkedService;
            } finally {
                logEvent.LogEnd();
            }
        }
    }
}

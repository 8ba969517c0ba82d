/*
 * Builds the Data Factory linked service for an AstAdfPhoenixLinkedServiceNode. The Apache base
 * translator creates it, then the HTTP path and the system trust store setting are added, all
 * inside a log event ended in the finally block.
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
  public class PhoenixLinkedServiceTranslator
  {
    internal static LinkedService GetLinkedService(Context context, AstAdfPhoenixLinkedServiceNode linkedServiceNode) {
      LogEvent logEvent = null;
      try {
        logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new string[] { "AstAdfPhoenixLinkedServiceNode", linkedServiceNode.ScopedName });
        // The Presto and Spark translators share this base call and add their own fields after it.
        LinkedService linkedService = ApacheLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
        // Both added fields pass false for the flag, each with its declared default and property
        // name.
        linkedService.Properties.TypeProperties.AddSimple(context, "httpPath", linkedServiceNode.HttpPath, AstAdfPhoenixLinkedServiceNode.HttpPathDefaultValue, false, linkedServiceNode?.GetType(), nameof (AstAdfPhoenixLinkedServiceNode.HttpPath));
        linkedService.Properties.TypeProperties.AddSimple(context, "useSystemTrustStore", linkedServiceNode.UseSystemTrustStore, AstAdfPhoenixLinkedServiceNode.UseSystemTrustStoreDefaultValue, false, linkedServiceNode?.GetType(), nameof (AstAdfPhoenixLinkedServiceNode.UseSystemTrustStore));
        return linkedService;
      } finally {
        logEvent.LogEnd();
      }
    }
  }
}

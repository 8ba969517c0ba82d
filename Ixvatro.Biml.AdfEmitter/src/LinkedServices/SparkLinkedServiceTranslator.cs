/*
 * Builds the Data Factory linked service for an AstAdfSparkLinkedServiceNode. The Apache base
 * translator creates it, then four fields are added: server type, thrift transport protocol, HTTP
 * path and the system trust store setting. All of this runs inside a log event that the finally
 * block closes.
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
  public class SparkLinkedServiceTranslator
  {
    internal static LinkedService GetLinkedService(Context context, AstAdfSparkLinkedServiceNode linkedServiceNode) {
      LogEvent logEvent = null;
      try {
        logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new string[] { "AstAdfSparkLinkedServiceNode", linkedServiceNode.ScopedName });
        LinkedService linkedService = ApacheLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
        // Each field here pairs the node's value with its declared default and property name.
        // Every one of them passes false for the flag.
        linkedService.Properties.TypeProperties.AddSimple(context, "serverType", linkedServiceNode.ServerType, AstAdfSparkLinkedServiceNode.ServerTypeDefaultValue, false, linkedServiceNode?.GetType(), nameof (AstAdfSparkLinkedServiceNode.ServerType));
        linkedService.Properties.TypeProperties.AddSimple(context, "thriftTransportProtocol", linkedServiceNode.ThriftTransportProtocol, AstAdfSparkLinkedServiceNode.ThriftTransportProtocolDefaultValue, false, linkedServiceNode?.GetType(), nameof (AstAdfSparkLinkedServiceNode.ThriftTransportProtocol));
        // HTTP path and trust store repeat the fields of PhoenixLinkedServiceTranslator, under the
        // same keys httpPath and useSystemTrustStore.
        linkedService.Properties.TypeProperties.AddSimple(context, "httpPath", linkedServiceNode.HttpPath, AstAdfSparkLinkedServiceNode.HttpPathDefaultValue, false, linkedServiceNode?.GetType(), nameof (AstAdfSparkLinkedServiceNode.HttpPath));
        linkedService.Properties.TypeProperties.AddSimple(context, "useSystemTrustStore", linkedServiceNode.UseSystemTrustStore, AstAdfSparkLinkedServiceNode.UseSystemTrustStoreDefaultValue, false, linkedServiceNode?.GetType(), nameof (AstAdfSparkLinkedServiceNode.UseSystemTrustStore));
        return linkedService;
      } finally {
        logEvent.LogEnd();
      }
    }
  }
}

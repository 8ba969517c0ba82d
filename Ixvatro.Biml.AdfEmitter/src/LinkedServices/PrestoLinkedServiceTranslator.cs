/*
 * Builds the Data Factory linked service for an AstAdfPrestoLinkedServiceNode. The Apache base
 * translator creates it, and four fields follow: server version, catalog, system trust store and
 * time zone id. The build runs inside a log event closed in the finally block.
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
  public class PrestoLinkedServiceTranslator
  {
    internal static LinkedService GetLinkedService(Context context, AstAdfPrestoLinkedServiceNode linkedServiceNode) {
      LogEvent logEvent = null;
      try {
        logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new string[] { "AstAdfPrestoLinkedServiceNode", linkedServiceNode.ScopedName });
        LinkedService linkedService = ApacheLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
        // Server version and catalog pass true for the flag, while the trust store and time zone
        // fields below pass false.
        linkedService.Properties.TypeProperties.AddSimple(context, "serverVersion", linkedServiceNode.ServerVersion, AstAdfPrestoLinkedServiceNode.ServerVersionDefaultValue, true, linkedServiceNode?.GetType(), nameof (AstAdfPrestoLinkedServiceNode.ServerVersion));
        linkedService.Properties.TypeProperties.AddSimple(context, "catalog", linkedServiceNode.Catalog, AstAdfPrestoLinkedServiceNode.CatalogDefaultValue, true, linkedServiceNode?.GetType(), nameof (AstAdfPrestoLinkedServiceNode.Catalog));
        linkedService.Properties.TypeProperties.AddSimple(context, "useSystemTrustStore", linkedServiceNode.UseSystemTrustStore, AstAdfPrestoLinkedServiceNode.UseSystemTrustStoreDefaultValue, false, linkedServiceNode?.GetType(), nameof (AstAdfPrestoLinkedServiceNode.UseSystemTrustStore));
        // The key written is the literal timeZoneID, with a capital ID, while the node property
        // and nameof give TimeZoneId. The emitted name and the property name therefore differ in
        // case.
        linkedService.Properties.TypeProperties.AddSimple(context, "timeZoneID", linkedServiceNode.TimeZoneId, AstAdfPrestoLinkedServiceNode.TimeZoneIdDefaultValue, false, linkedServiceNode?.GetType(), nameof (AstAdfPrestoLinkedServiceNode.TimeZoneId));
        return linkedService;
      } finally {
        logEvent.LogEnd();
      }
    }
  }
}

/*
 * Emits an SAP Open Hub linked service. The server base translator produces the linked service,
 * with its credential pair keyed "userName" and "password". Seven SAP connection settings are then
 * copied from the node into the type properties in a fixed order. Each AddSimple call receives the
 * node value, the node class's declared default, a flag, and the node type with the property name.
 * The work runs inside a logging span that ends in the finally block.
 */
using Ixvatro.Biml.AdfEmitter.Translators;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Utility.Logging;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    internal class SapOpenHubLinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfSapOpenHubLinkedServiceNode linkedServiceNode)
        {
            // The log event is tagged with the node type name and the node's scoped name, and it
            // is ended on both return and exception.
            LogEvent logan = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new[] { "AstAdfSapOpenHubLinkedServiceNode", linkedServiceNode.ScopedName });
            try
            {
                LinkedService linkedService = ServerLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode, "userName", "password");

                // Only systemNumber and clientId pass true as the flag; the other five pass false.
                // The SAP Table translator passes false for all of its settings.
                linkedService.Properties.TypeProperties.AddSimple(context, "systemNumber", linkedServiceNode.SystemNumber, AstAdfSapOpenHubLinkedServiceNode.SystemNumberDefaultValue, true, linkedServiceNode?.GetType(), nameof(linkedServiceNode.SystemNumber));
                linkedService.Properties.TypeProperties.AddSimple(context, "clientId", linkedServiceNode.ClientId, AstAdfSapOpenHubLinkedServiceNode.ClientIdDefaultValue, true, linkedServiceNode?.GetType(), nameof(linkedServiceNode.ClientId));
                linkedService.Properties.TypeProperties.AddSimple(context, "language", linkedServiceNode.Language, AstAdfSapOpenHubLinkedServiceNode.LanguageDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.Language));
                linkedService.Properties.TypeProperties.AddSimple(context, "systemId", linkedServiceNode.SystemId, AstAdfSapOpenHubLinkedServiceNode.SystemIdDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.SystemId));
                linkedService.Properties.TypeProperties.AddSimple(context, "messageServer", linkedServiceNode.MessageServer, AstAdfSapOpenHubLinkedServiceNode.MessageServerDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.MessageServer));
                linkedService.Properties.TypeProperties.AddSimple(context, "messageServerService", linkedServiceNode.MessageServerService, AstAdfSapOpenHubLinkedServiceNode.MessageServerServiceDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.MessageServerService));
                linkedService.Properties.TypeProperties.AddSimple(context, "logonGroup", linkedServiceNode.LogonGroup, AstAdfSapOpenHubLinkedServiceNode.LogonGroupDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.LogonGroup));

                return linkedService;
            }
            finally
            {
                logan.LogEnd();
            }
        }
    }
}

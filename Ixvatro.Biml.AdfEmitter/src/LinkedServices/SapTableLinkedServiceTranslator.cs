/*
 * Emits an SAP Table linked service in the same shape as the Open Hub translator. The server base
 * translator builds it with credentials keyed "userName" and "password". Twelve connection
 * settings are then appended one by one, including sncMode, sncMyName, sncPartnerName,
 * sncLibraryPath and sncQop. Every setting passes false as the flag, unlike Open Hub, where
 * systemNumber and clientId pass true. The work runs inside a logging span that the finally block
 * closes.
 */
using Ixvatro.Biml.AdfEmitter.Translators;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Utility.Logging;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    internal class SapTableLinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfSapTableLinkedServiceNode linkedServiceNode)
        {
            // ScopedName is read before the try, so a null node throws before any logging span
            // exists to be closed.
            LogEvent logan = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new[] { "AstAdfSapTableLinkedServiceNode", linkedServiceNode.ScopedName });
            try
            {
                // The two strings name the JSON keys that the base translator uses for the
                // credential pair.
                LinkedService linkedService = ServerLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode, "userName", "password");

                // Each call passes the node value, the node class's default constant, the flag,
                // the node's runtime type and the property name as text. The name comes from
                // nameof, which is fixed at compile time and does not depend on the value.
                linkedService.Properties.TypeProperties.AddSimple(context, "systemNumber", linkedServiceNode.SystemNumber, AstAdfSapTableLinkedServiceNode.SystemNumberDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.SystemNumber));
                linkedService.Properties.TypeProperties.AddSimple(context, "clientId", linkedServiceNode.ClientId, AstAdfSapTableLinkedServiceNode.ClientIdDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.ClientId));
                linkedService.Properties.TypeProperties.AddSimple(context, "language", linkedServiceNode.Language, AstAdfSapTableLinkedServiceNode.LanguageDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.Language));
                linkedService.Properties.TypeProperties.AddSimple(context, "systemId", linkedServiceNode.SystemId, AstAdfSapTableLinkedServiceNode.SystemIdDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.SystemId));
                linkedService.Properties.TypeProperties.AddSimple(context, "messageServer", linkedServiceNode.MessageServer, AstAdfSapTableLinkedServiceNode.MessageServerDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.MessageServer));
                linkedService.Properties.TypeProperties.AddSimple(context, "messageServerService", linkedServiceNode.MessageServerService, AstAdfSapTableLinkedServiceNode.MessageServerServiceDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.MessageServerService));
                linkedService.Properties.TypeProperties.AddSimple(context, "sncMode", linkedServiceNode.SncMode, AstAdfSapTableLinkedServiceNode.SncModeDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.SncMode));
                linkedService.Properties.TypeProperties.AddSimple(context, "sncMyName", linkedServiceNode.SncMyName, AstAdfSapTableLinkedServiceNode.SncMyNameDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.SncMyName));
                // The JSON key is sncPartnerName, but the last argument carries "SncPartner", the
                // node's property name, not the JSON key.
                linkedService.Properties.TypeProperties.AddSimple(context, "sncPartnerName", linkedServiceNode.SncPartner, AstAdfSapTableLinkedServiceNode.SncPartnerDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.SncPartner));
                linkedService.Properties.TypeProperties.AddSimple(context, "sncLibraryPath", linkedServiceNode.SncLibraryPath, AstAdfSapTableLinkedServiceNode.SncLibraryPathDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.SncLibraryPath));
                linkedService.Properties.TypeProperties.AddSimple(context, "sncQop", linkedServiceNode.SncQop, AstAdfSapTableLinkedServiceNode.SncQopDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.SncQop));
                linkedService.Properties.TypeProperties.AddSimple(context, "logonGroup", linkedServiceNode.LogonGroup, AstAdfSapTableLinkedServiceNode.LogonGroupDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.LogonGroup));

                return linkedService;
            }
            finally
            {
                logan.LogEnd();
            }
        }
    }
}

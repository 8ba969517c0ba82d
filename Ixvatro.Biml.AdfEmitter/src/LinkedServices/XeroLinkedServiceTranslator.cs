/*
 * Builds the ADF LinkedService model for this linked service node. The retail-services linked
 * service base translator builds the shared content first. Then a host property is added, followed
 * by two credentials. Each credential is offered both as a secure string and as a key vault secret
 * under the same property name. All steps run inside one log event keyed by the node's scoped
 * name.
 */
using Ixvatro.Hadron.CoreLowerer.SchemaManagement;
using Ixvatro.Hadron.Extensions.SsisPipelineExtensions;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.ADF;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Languages.Biml.Json;
using Ixvatro.Languages.Biml.Table;
using Ixvatro.Languages.Core.Globalization;
using Ixvatro.Languages.Json;
using Ixvatro.Utility.Logging;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    public class XeroLinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfXeroLinkedServiceNode linkedServiceNode)
        {
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", nameof(AstAdfXeroLinkedServiceNode), linkedServiceNode.ScopedName);

                var linkedService = RetailServicesLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);

                // Host is paired with the node class's default constant and passed with
                // isStringLiteral true.
                TranslatorExtensions.AddSimple(linkedService.Properties.TypeProperties, context, "host", linkedServiceNode.Host, AstAdfXeroLinkedServiceNode.HostDefaultValue, isStringLiteral: true);
                // The secure-string and key-vault calls for consumerKey share one property name.
                // Each receives its own source property on the node: ConsumerKey and
                // ConsumerKeyKVS.
                TranslatorExtensions.AddSecureString(linkedService.Properties.TypeProperties, context, "consumerKey", linkedServiceNode.ConsumerKey, false);
                TranslatorExtensions.AddKeyVaultSecret(linkedService.Properties.TypeProperties, context, "consumerKey", linkedServiceNode.ConsumerKeyKVS, false);
                // This follows the same paired pattern as consumerKey, reading PrivateKey and
                // PrivateKeyKVS.
                TranslatorExtensions.AddSecureString(linkedService.Properties.TypeProperties, context, "privateKey", linkedServiceNode.PrivateKey, false);
                TranslatorExtensions.AddKeyVaultSecret(linkedService.Properties.TypeProperties, context, "privateKey", linkedServiceNode.PrivateKeyKVS, false);

                return linkedService;
            }
            finally
            {
                // Closes the log event even if the base translator or any of the property helpers
                // throws.
                logEvent.LogEnd();
            }
        }
    }
}

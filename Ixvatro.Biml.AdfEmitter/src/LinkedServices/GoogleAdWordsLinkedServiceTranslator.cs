/*
 * Builds the Data Factory linked service for a Google AdWords node. A generic base linked service
 * is created first, then the customer ID, client ID and developer token are appended to its type
 * properties. All of this runs inside a logging span that the finally block closes, whether
 * emission returns or throws.
 */
using Ixvatro.Biml.AdfEmitter.Translators;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Utility.Logging;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    public class GoogleAdWordsLinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfGoogleAdWordsLinkedServiceNode linkedServiceNode)
        {
            // ScopedName is read before the try block, so a null node throws here, before there is
            // a span for LogEnd to close.
            LogEvent logan = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new[] { "AstAdfGoogleAdWordsLinkedServiceNode", linkedServiceNode.ScopedName });
            try
            {
                LinkedService linkedService = LinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);

                // Add All Properties into Props List
                linkedService.Properties.TypeProperties.AddSimple(context, "clientCustomerID", linkedServiceNode.CustomerId, AstAdfGoogleAdWordsLinkedServiceNode.CustomerIdDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.CustomerId));
                linkedService.Properties.TypeProperties.AddSimple(context, "clientID", linkedServiceNode.ClientId, AstAdfGoogleAdWordsLinkedServiceNode.ClientIdDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.ClientId));
                linkedService.Properties.TypeProperties.AddSecureString(context, "developerToken", linkedServiceNode.DeveloperToken);
                // The developer token is written twice under the same key, first as a secure
                // string and then as a Key Vault reference.
                linkedService.Properties.TypeProperties.AddKeyVaultSecret(context, "developerToken", linkedServiceNode.DeveloperTokenKVS);

                return linkedService;
            }
            finally
            {
                logan.LogEnd();
            }
        }
    }
}

/*
 * Builds an Azure Search index linked service from the generic base translator and appends the
 * service URL and the key. The key is passed twice under the same "key" name, once as a secure
 * string and once as a key vault reference. The work is logged from start to end.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators.LinkedServices;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    public class AzureSearchIndexLinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfAzureSearchIndexLinkedServiceNode linkedServiceNode)
        {
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new[] { nameof(AstAdfAzureSearchIndexLinkedServiceNode), linkedServiceNode.ScopedName });

                // The URL and key below are the only type properties this method adds on top of
                // the generic base result.
                var result = LinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
                result.Properties.TypeProperties.AddSimple(context, "url", linkedServiceNode.Url, AstAdfAzureSearchIndexLinkedServiceNode.UrlDefaultValue, true, linkedServiceNode?.GetType(), nameof(linkedServiceNode.Url));
                // Both key forms are passed without a guard; which value the emitted "key" carries
                // is left to the two add helpers.
                result.Properties.TypeProperties.AddSecureString(context, "key", linkedServiceNode.Key);
                result.Properties.TypeProperties.AddKeyVaultSecret(context, "key", linkedServiceNode.KeyKVS);

                return result;
            }
            finally
            {
                logEvent.LogEnd();
            }
        }
    }
}

/*
 * Produces the ADF linked service for an Amazon S3 node by starting from the common cloud-storage
 * translation. For one authentication mode only, it adds the session-token and authentication-type
 * entries to the type properties. Logging brackets the work, and the finally block ends the log
 * event whether the method returns or throws.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    public class AmazonS3LinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfAmazonS3LinkedServiceNode linkedServiceNode)
        {
            LogEvent logEvent = null;
            try
            {
                logEvent =
                    LoggingManager.TryDefaultLogStart
                    (
                        false,
                        "Emit ADF LinkedService",
                        "AstAdfAmazonS3LinkedServiceNode",
                        linkedServiceNode.ScopedName
                    );

                var linkedService = 
                    CloudStorageLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);

                // The node holds the mode as a string, so it is compared with the enum member's
                // name using ordinal, case-sensitive equality. Any other value, including null,
                // leaves out all three entries.
                if (linkedServiceNode.AuthenticationType == AdfS3AuthenticationType.TemporarySecurityCredentials.ToString())
                {
                    // The literal token and its key-vault reference are both written under the
                    // same sessionToken name.
                    linkedService.Properties.TypeProperties.AddSecureString(context, "sessionToken", linkedServiceNode.SessionToken);
                    linkedService.Properties.TypeProperties.AddKeyVaultSecret(context, "sessionToken", linkedServiceNode.SessionTokenKVS);
                    linkedService.Properties.TypeProperties.AddSimple
                    (
                        context,
                        "authenticationType",
                        linkedServiceNode.AuthenticationType,
                        AstAdfAmazonS3LinkedServiceNode.AuthenticationTypeDefaultValue,
                        false,
                        linkedServiceNode?.GetType(),
                        "AuthenticationType"
                    );
                }

                return linkedService;
            }
            finally
            {
                logEvent.LogEnd();
            }
        }
    }
}

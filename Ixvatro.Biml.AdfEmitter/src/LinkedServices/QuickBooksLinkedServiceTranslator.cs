/*
 * Builds the Data Factory linked service for an AstAdfQuickBooksLinkedServiceNode directly on the
 * general base translator. It then adds the endpoint, company id, access token and its secret,
 * consumer key and secret, and the encrypted-endpoints setting. Each secret goes through a pair of
 * calls under one key, one from a secure string and one from a key vault reference. The step is
 * logged with an event closed in the finally block.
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
  public class QuickBooksLinkedServiceTranslator
  {
    internal static LinkedService GetLinkedService(Context context, AstAdfQuickBooksLinkedServiceNode linkedServiceNode) {
      LogEvent logEvent = null;
      try {
        logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new string[] { "AstAdfQuickBooksLinkedServiceNode", linkedServiceNode.ScopedName });
        // This uses the general base rather than a retail base, so useEncryptedEndpoints is added
        // at the end of this method instead of by RetailServicesLinkedServiceBaseTranslator.
        LinkedService linkedService = LinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
        linkedService.Properties.TypeProperties.AddSimple(context, "endpoint", linkedServiceNode.Endpoint, AstAdfQuickBooksLinkedServiceNode.EndpointDefaultValue, true, linkedServiceNode?.GetType(), nameof (AstAdfQuickBooksLinkedServiceNode.Endpoint));
        linkedService.Properties.TypeProperties.AddSimple(context, "companyId", linkedServiceNode.CompanyId, AstAdfQuickBooksLinkedServiceNode.CompanyIdDefaultValue, true, linkedServiceNode?.GetType(), nameof (AstAdfQuickBooksLinkedServiceNode.CompanyId));
        // The secure string and the key vault secret share the key accessToken; the same pairing
        // repeats for accessTokenSecret and consumerSecret.
        linkedService.Properties.TypeProperties.AddSecureString(context, "accessToken", linkedServiceNode.AccessToken);
        linkedService.Properties.TypeProperties.AddKeyVaultSecret(context, "accessToken", linkedServiceNode.AccessTokenKVS);
        linkedService.Properties.TypeProperties.AddSecureString(context, "accessTokenSecret", linkedServiceNode.AccessTokenSecret);
        linkedService.Properties.TypeProperties.AddKeyVaultSecret(context, "accessTokenSecret", linkedServiceNode.AccessTokenSecretKVS);
        // The consumer key is a plain field passing false for the flag, unlike the endpoint and
        // company id above.
        linkedService.Properties.TypeProperties.AddSimple(context, "consumerKey", linkedServiceNode.ConsumerKey, AstAdfQuickBooksLinkedServiceNode.ConsumerKeyDefaultValue, false, linkedServiceNode?.GetType(), nameof (AstAdfQuickBooksLinkedServiceNode.ConsumerKey));
        linkedService.Properties.TypeProperties.AddSecureString(context, "consumerSecret", linkedServiceNode.ConsumerSecret);
        linkedService.Properties.TypeProperties.AddKeyVaultSecret(context, "consumerSecret", linkedServiceNode.ConsumerSecretKVS);
        linkedService.Properties.TypeProperties.AddSimple(context, "useEncryptedEndpoints", linkedServiceNode.UseEncryptedEndpoints, AstAdfQuickBooksLinkedServiceNode.UseEncryptedEndpointsDefaultValue, false, linkedServiceNode?.GetType(), nameof (AstAdfQuickBooksLinkedServiceNode.UseEncryptedEndpoints));
        return linkedService;
      } finally {
        logEvent.LogEnd();
      }
    }
  }
}

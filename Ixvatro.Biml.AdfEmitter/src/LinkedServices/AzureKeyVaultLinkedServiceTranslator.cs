/*
 * Emits the ADF linked service for an Azure Key Vault node, whose only type property here is
 * baseUrl. When an ARM template is being emitted, baseUrl becomes a template expression and the
 * literal URL is kept on the object's ObjectTag. Otherwise the node's URL is written directly.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    internal class AzureKeyVaultLinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfAzureKeyVaultLinkedServiceNode linkedServiceNode)
        {
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", $"{nameof(AstAdfAzureKeyVaultLinkedServiceNode)}", linkedServiceNode.ScopedName);
                LinkedService linkedService = LinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
                if (context.EmitArmTemplate)
                {
                    // For a node named KV1 the value becomes [parameters('KV1_settings').url], so
                    // the URL is read from the KV1_settings template parameter at deployment.
                    linkedService.Properties.TypeProperties.AddSimple(context, "baseUrl", value: $"[parameters('{linkedServiceNode.Name}_settings').url]", defaultValue: AstAdfAzureKeyVaultLinkedServiceNode.UrlDefaultValue, true, securityContextType: typeof(string));
                    // Keeps the actual URL on the object, because baseUrl now holds only the
                    // expression.
                    linkedService.ObjectTag["RawUrlValue"] = linkedServiceNode.Url;
                }
                else
                {
                    linkedService.Properties.TypeProperties.AddSimple(context, "baseUrl", linkedServiceNode.Url, AstAdfAzureKeyVaultLinkedServiceNode.UrlDefaultValue, true, linkedServiceNode?.GetType(), "Url");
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

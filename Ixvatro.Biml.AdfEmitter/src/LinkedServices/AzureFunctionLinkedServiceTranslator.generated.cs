using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;
using System.Xml.Serialization;
using System.Windows.Markup;
using Ixvatro.Languages.Biml;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    /// <summary>
    /// Translates LinkedService of <see cref="AstAdfAzureFunctionLinkedServiceNode"/> into the format required by the data factory API
    /// </summary>
    internal class AzureFunctionLinkedServiceTranslator
    {
        /// <summary>
        /// Translates the <see cref="AstAdfAzureFunctionLinkedServiceNode"/> into the subset of ARM template required by the API call
        /// </summary>
        /// <param name="linkedServiceNode"><see cref="AdfAstNode{AstAdfAzureFunctionLinkedServiceNode}"/> to be translated</param>
        internal static LinkedService GetLinkedService(Context context, AstAdfAzureFunctionLinkedServiceNode linkedServiceNode)
        {
            // Stays null until the log start returns, so the finally block depends on
            // TryDefaultLogStart having assigned it.
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(
                    false, 
                    "Emit ADF LinkedService",
                    nameof(AstAdfAzureFunctionLinkedServiceNode),
                    linkedServiceNode.ScopedName
                );
                // Builds on the plain base with no connection string or username, because a
                // function app authenticates only by URL and key.
                var serviceProperties=LinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
// The true flag marks the URL as required, unlike the optional fields passed false.
serviceProperties.Properties.TypeProperties.AddSimple(context, "functionAppUrl", linkedServiceNode.Url, AstAdfAzureFunctionLinkedServiceNode.UrlDefaultValue, true, linkedServiceNode?.GetType(), "Url");
// The key may be given inline or as a key vault secret, and both are written under "functionKey".
serviceProperties.Properties.TypeProperties.AddSecureString(context, "functionKey", linkedServiceNode.FunctionKey);
serviceProperties.Properties.TypeProperties.AddKeyVaultSecret(context, "functionKey", linkedServiceNode.FunctionKeyKVS);
                return serviceProperties;
            }
            finally
            {
                // Runs whether the translation returns or throws, so every log start gets a
                // matching end.
                logEvent.LogEnd();
            }
        }

    }
}

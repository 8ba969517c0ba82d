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
    /// Translates LinkedService of <see cref="AstAdfOracleServiceCloudLinkedServiceNode"/> into the format required by the data factory API
    /// </summary>
    internal class OracleServiceCloudLinkedServiceTranslator
    {
        /// <summary>
        /// Translates the <see cref="AstAdfOracleServiceCloudLinkedServiceNode"/> into the subset of ARM template required by the API call
        /// </summary>
        /// <param name="linkedServiceNode"><see cref="AdfAstNode{AstAdfOracleServiceCloudLinkedServiceNode}"/> to be translated</param>
        internal static LinkedService GetLinkedService(Context context, AstAdfOracleServiceCloudLinkedServiceNode linkedServiceNode)
        {
            // Stays null until the log start returns, so the finally block depends on
            // TryDefaultLogStart having assigned it.
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(
                    false, 
                    "Emit ADF LinkedService",
                    nameof(AstAdfOracleServiceCloudLinkedServiceNode),
                    linkedServiceNode.ScopedName
                );
                // The retail services base does not supply credentials, so this type adds its own
                // username and password.
                var serviceProperties=RetailServicesLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
// Username is passed true and treated as required here, whereas the authenticated base passes
// false for the same field.
serviceProperties.Properties.TypeProperties.AddSimple(context, "username", linkedServiceNode.Username, AstAdfOracleServiceCloudLinkedServiceNode.UsernameDefaultValue, true, linkedServiceNode?.GetType(), "Username");
serviceProperties.Properties.TypeProperties.AddSecureString(context, "password", linkedServiceNode.Password);
serviceProperties.Properties.TypeProperties.AddKeyVaultSecret(context, "password", linkedServiceNode.PasswordKVS);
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

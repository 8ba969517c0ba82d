/*
 * Translates a Netezza node into an ADF linked service. It builds on the connection-string base
 * and adds a Key Vault password reference.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    internal class NetezzaLinkedServiceTranslator
    {
        internal static Model.LinkedService GetLinkedService(Context context, AstAdfNetezzaLinkedServiceNode linkedServiceNode)
        {
            using var logger = LoggingManager.TryDefaultLogStart("Emit ADF LinkedService", "AstAdfNetezzaLinkedServiceNode", linkedServiceNode.ScopedName);

            var linkedServiceObject = ConnectionStringLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);

            // The Key Vault reference is emitted under "pwd". Any plain password handling is left
            // to the connection-string base.
            linkedServiceObject.Properties.TypeProperties.AddKeyVaultSecret(context, "pwd", linkedServiceNode.PasswordKVS);

            return linkedServiceObject;
        }
    }
}

/*
 * Translates a Vertica node into an ADF linked service. It builds on the connection-string base
 * and adds a Key Vault password reference.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    internal class VerticaLinkedServiceTranslator
    {
        internal static Model.LinkedService GetLinkedService(Context context, AstAdfVerticaLinkedServiceNode linkedServiceNode)
        {
            using var logger = LoggingManager.TryDefaultLogStart("Emit ADF LinkedService", "AstAdfVerticaLinkedServiceNode", linkedServiceNode.ScopedName);

            var linkedServiceObject = ConnectionStringLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);

            // The Key Vault reference uses the name "pwd", the same name as in the Netezza
            // translator.
            linkedServiceObject.Properties.TypeProperties.AddKeyVaultSecret(context, "pwd", linkedServiceNode.PasswordKVS);

            return linkedServiceObject;
        }
    }
}

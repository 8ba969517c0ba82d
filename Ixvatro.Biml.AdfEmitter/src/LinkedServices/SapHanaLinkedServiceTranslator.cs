/*
 * Builds an SAP HANA linked service from the server base translator, naming the credential
 * properties "userName" and "password". It then appends the authentication type. Logging brackets
 * the work.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators.LinkedServices;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    internal class SapHanaLinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfSapHanaLinkedServiceNode linkedServiceNode)
        {
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new[] { nameof(AstAdfSapHanaLinkedServiceNode), linkedServiceNode.ScopedName });

                // The property names passed here decide how the base translator labels the user
                // name and password entries.
                var result = ServerLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode, "userName", "password");
                // The authentication type is passed true as the fifth argument, with the node
                // class's default value.
                result.Properties.TypeProperties.AddSimple(context, "authenticationType", linkedServiceNode.AuthenticationType, AstAdfSapHanaLinkedServiceNode.AuthenticationTypeDefaultValue, true, linkedServiceNode?.GetType(), nameof(linkedServiceNode.AuthenticationType));

                return result;
            }
            finally
            {
                logEvent.LogEnd();
            }
        }
    }
}

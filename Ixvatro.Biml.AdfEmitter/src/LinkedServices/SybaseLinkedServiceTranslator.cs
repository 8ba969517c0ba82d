/*
 * Builds a Sybase linked service from the server-and-database base translator and appends the
 * authentication type. Logging brackets the work.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators.LinkedServices;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    internal class SybaseLinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfSybaseLinkedServiceNode linkedServiceNode)
        {
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new[] { nameof(AstAdfSybaseLinkedServiceNode), linkedServiceNode.ScopedName });

                // The server-and-database base supplies the connection details; this method adds
                // only the entry below.
                var result = ServerDatabaseLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);

                // The authentication type is passed true as the fifth argument, with the node
                // class's default value.
                result.Properties.TypeProperties.AddSimple(context, "authenticationType", linkedServiceNode.AuthenticationType, AstAdfSybaseLinkedServiceNode.AuthenticationTypeDefaultValue, true, linkedServiceNode?.GetType(), nameof(linkedServiceNode.AuthenticationType));

                return result;
            }
            finally
            {
                logEvent.LogEnd();
            }
        }
    }
}

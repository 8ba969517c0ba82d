using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    /// <summary>
    /// Translates LinkedService of <see cref="AstAdfGoogleCloudStorageLinkedServiceNode"/> into the format required by the data factory API
    /// </summary>
    public class GoogleCloudStorageLinkedServiceTranslator
    {
        /// <summary>
        /// Translates the <see cref="AstAdfGoogleCloudStorageLinkedServiceNode"/> into the subset of ARM template required by the API call
        /// </summary>
        /// <param name="linkedServiceNode"><see cref="AdfAstNode{AstAdfGoogleCloudStorageLinkedServiceNode}"/> to be translated</param>
        internal static LinkedService GetLinkedService(Context context, AstAdfGoogleCloudStorageLinkedServiceNode linkedServiceNode)
        {
            // Stays null until the log start returns, so the finally block depends on
            // TryDefaultLogStart having assigned it.
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(
                    false, 
                    "Emit ADF LinkedService",
                    nameof(AstAdfGoogleCloudStorageLinkedServiceNode),
                    linkedServiceNode.ScopedName
                );
                // All Google Cloud Storage settings come from the shared cloud storage base, so
                // this type adds no properties of its own and gets the access key, secret and
                // service URL handling from there.
                var newLinkedService = CloudStorageLinkedServiceBaseTranslator.GetLinkedService(
                    context, 
                    linkedServiceNode
                );
                return newLinkedService;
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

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
    /// Translates LinkedService of <see cref="AstAdfDynamicsAxLinkedServiceNode"/> into the format required by the data factory API
    /// </summary>
    internal class DynamicsAxLinkedServiceTranslator
    {
        /// <summary>
        /// Translates the <see cref="AstAdfDynamicsAxLinkedServiceNode"/> into the subset of ARM template required by the API call
        /// </summary>
        /// <param name="linkedServiceNode"><see cref="AdfAstNode{AstAdfDynamicsAxLinkedServiceNode}"/> to be translated</param>
        internal static LinkedService GetLinkedService(Context context, AstAdfDynamicsAxLinkedServiceNode linkedServiceNode)
        {
            // Stays null until the log start returns, so the finally block depends on
            // TryDefaultLogStart having assigned it.
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(
                    false, 
                    "Emit ADF LinkedService",
                    nameof(AstAdfDynamicsAxLinkedServiceNode),
                    linkedServiceNode.ScopedName
                );
                // Authentication comes only from the service principal base, with no username or
                // password.
                var serviceProperties=ServicePrincipalLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
serviceProperties.Properties.TypeProperties.AddSimple(context, "url", linkedServiceNode.Url, AstAdfDynamicsAxLinkedServiceNode.UrlDefaultValue, true, linkedServiceNode?.GetType(), "Url");
// AadResourceId is required here because true is passed, unlike REST services, where it is
// optional.
serviceProperties.Properties.TypeProperties.AddSimple(context, "aadResourceId", linkedServiceNode.AadResourceId, AstAdfDynamicsAxLinkedServiceNode.AadResourceIdDefaultValue, true, linkedServiceNode?.GetType(), "AadResourceId");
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

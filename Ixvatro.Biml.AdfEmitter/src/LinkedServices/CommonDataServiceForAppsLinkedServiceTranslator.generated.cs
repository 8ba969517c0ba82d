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
    /// Translates LinkedService of <see cref="AstAdfCommonDataServiceForAppsLinkedServiceNode"/> into the format required by the data factory API
    /// </summary>
    internal class CommonDataServiceForAppsLinkedServiceTranslator
    {
        /// <summary>
        /// Translates the <see cref="AstAdfCommonDataServiceForAppsLinkedServiceNode"/> into the subset of ARM template required by the API call
        /// </summary>
        /// <param name="linkedServiceNode"><see cref="AdfAstNode{AstAdfCommonDataServiceForAppsLinkedServiceNode}"/> to be translated</param>
        internal static LinkedService GetLinkedService(Context context, AstAdfCommonDataServiceForAppsLinkedServiceNode linkedServiceNode)
        {
            // Stays null until the log start returns, so the finally block depends on
            // TryDefaultLogStart having assigned it.
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(
                    false, 
                    "Emit ADF LinkedService",
                    nameof(AstAdfCommonDataServiceForAppsLinkedServiceNode),
                    linkedServiceNode.ScopedName
                );
                // Everything comes from the Dynamics base, including the service principal fields,
                // which are added only when a credential is present.
                var serviceProperties=DynamicsLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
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

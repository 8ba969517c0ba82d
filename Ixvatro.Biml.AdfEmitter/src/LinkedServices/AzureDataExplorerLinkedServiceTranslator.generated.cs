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
    /// Translates LinkedService of <see cref="AstAdfAzureDataExplorerLinkedServiceNode"/> into the format required by the data factory API
    /// </summary>
    public class AzureDataExplorerLinkedServiceTranslator
    {
        /// <summary>
        /// Translates the <see cref="AstAdfAzureDataExplorerLinkedServiceNode"/> into the subset of ARM template required by the API call
        /// </summary>
        /// <param name="linkedServiceNode"><see cref="AdfAstNode{AstAdfAzureDataExplorerLinkedServiceNode}"/> to be translated</param>
        internal static LinkedService GetLinkedService(Context context, AstAdfAzureDataExplorerLinkedServiceNode linkedServiceNode)
        {
            // Stays null until the log start returns, so the finally block depends on
            // TryDefaultLogStart having assigned it.
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(
                    false, 
                    "Emit ADF LinkedService",
                    nameof(AstAdfAzureDataExplorerLinkedServiceNode),
                    linkedServiceNode.ScopedName
                );
                // Gets its service principal credentials from the shared base before the
                // cluster-specific fields are added.
                var serviceProperties=ServicePrincipalLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
// Endpoint and database are both passed true, so both are treated as required, unlike the optional
// fields passed false.
serviceProperties.Properties.TypeProperties.AddSimple(context, "endpoint", linkedServiceNode.Endpoint, AstAdfAzureDataExplorerLinkedServiceNode.EndpointDefaultValue, true, linkedServiceNode?.GetType(), "Endpoint");
serviceProperties.Properties.TypeProperties.AddSimple(context, "database", linkedServiceNode.Database, AstAdfAzureDataExplorerLinkedServiceNode.DatabaseDefaultValue, true, linkedServiceNode?.GetType(), "Database");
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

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
    /// Translates LinkedService of <see cref="AstAdfAzureSqlMiLinkedServiceNode"/> into the format required by the data factory API
    /// </summary>
    internal class AzureSqlMiLinkedServiceTranslator
    {
        /// <summary>
        /// Translates the <see cref="AstAdfAzureSqlMiLinkedServiceNode"/> into the subset of ARM template required by the API call
        /// </summary>
        /// <param name="linkedServiceNode"><see cref="AdfAstNode{AstAdfAzureSqlMiLinkedServiceNode}"/> to be translated</param>
        internal static LinkedService GetLinkedService(Context context, AstAdfAzureSqlMiLinkedServiceNode linkedServiceNode)
        {
            // Stays null until the log start returns, so the finally block depends on
            // TryDefaultLogStart having assigned it.
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(
                    false, 
                    "Emit ADF LinkedService",
                    nameof(AstAdfAzureSqlMiLinkedServiceNode),
                    linkedServiceNode.ScopedName
                );
                // Managed Instance reuses every SQL Server setting and only adds the cloud type
                // below.
                var serviceProperties=SqlServerLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
// Passes false, unlike the required fields elsewhere, so AzureCloudType is an optional property
// and compared against its default value.
serviceProperties.Properties.TypeProperties.AddSimple(context, "azureCloudType", linkedServiceNode.AzureCloudType, AstAdfAzureSqlMiLinkedServiceNode.AzureCloudTypeDefaultValue, false, linkedServiceNode?.GetType(), "AzureCloudType");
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

/*
 * Builds an Azure SQL Database linked service by reusing the SQL Server base translator and
 * appending the Azure cloud type. Logging brackets the work.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators.LinkedServices;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    internal class AzureSqlDatabaseLinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfAzureSqlDatabaseLinkedServiceNode linkedServiceNode)
        {
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new[] { nameof(AstAdfAzureSqlDatabaseLinkedServiceNode), linkedServiceNode.ScopedName });

                // This is the same base call used by the Data Warehouse and SQL Server
                // translators; everything they share comes from it.
                var result = SqlServerLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
                // The cloud type is appended last, with this node class's default and false as the
                // fifth argument.
                result.Properties.TypeProperties.AddSimple(context, "azureCloudType", linkedServiceNode.AzureCloudType, AstAdfAzureSqlDatabaseLinkedServiceNode.AzureCloudTypeDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.AzureCloudType));

                return result;
            }
            finally
            {
                logEvent.LogEnd();
            }
        }
    }
}

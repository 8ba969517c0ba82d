/*
 * Builds an Azure SQL Data Warehouse linked service by reusing the SQL Server base translator and
 * appending the Azure cloud type. Logging brackets the work.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators.LinkedServices;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    internal class AzureSqlDataWarehouseLinkedServiceTranslator
    {
        internal static LinkedService GetLinkedService(Context context, AstAdfAzureSqlDataWarehouseLinkedServiceNode linkedServiceNode)
        {
            LogEvent logEvent = null;
            try
            {
                logEvent = LoggingManager.TryDefaultLogStart(false, "Emit ADF LinkedService", new[] { nameof(AstAdfAzureSqlDataWarehouseLinkedServiceNode), linkedServiceNode.ScopedName });

                // The Azure SQL Database and SQL Server translators call this same base. Within
                // this method, the only thing that sets this type apart is the cloud type entry
                // appended next.
                var result = SqlServerLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);
                // The cloud type is passed false as the fifth argument, with the node class's own
                // default value.
                result.Properties.TypeProperties.AddSimple(context, "azureCloudType", linkedServiceNode.AzureCloudType, AstAdfAzureSqlDataWarehouseLinkedServiceNode.AzureCloudTypeDefaultValue, false, linkedServiceNode?.GetType(), nameof(linkedServiceNode.AzureCloudType));

                return result;
            }
            finally
            {
                logEvent.LogEnd();
            }
        }
    }
}

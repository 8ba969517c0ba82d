/*
 * Translates an Azure Table Storage node into an ADF linked service using only the shared Azure
 * storage base. No table-specific properties are added.
 */
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    internal class AzureTableStorageLinkedServiceTranslator
    {
        internal static Model.LinkedService GetLinkedService(Context context, AstAdfAzureTableStorageLinkedServiceNode linkedServiceNode)
        {
            using var logger = LoggingManager.TryDefaultLogStart("Emit ADF LinkedService", "AstAdfAzureTableStorageLinkedServiceNode", linkedServiceNode.ScopedName);

            // Every property of the result comes from AzureStorageLinkedServiceBaseTranslator.
            var linkedServiceObject = AzureStorageLinkedServiceBaseTranslator.GetLinkedService(context, linkedServiceNode);

            return linkedServiceObject;
        }
    }
}

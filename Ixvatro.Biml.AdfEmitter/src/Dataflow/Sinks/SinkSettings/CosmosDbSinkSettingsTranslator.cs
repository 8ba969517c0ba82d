/*
 * Builds the script properties for a Cosmos DB sink. It starts from the shared database sink
 * settings, adds fixed document-format and stage-insert lines, then writes the throughput,
 * write-budget and batch-size properties and an optional partition key.
 */
using System.Text;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Dataflow.Sinks.SinkSettings
{
    internal class CosmosDbSinkSettingsTranslator
    {
        public static string GetScript(AstAdfDataflowCosmosDbSinkSettingsNode settingsNode)
        {
            StringBuilder stringWriter = new StringBuilder();

            // The delete, insert, update and upsert flags, the table action and the keys come
            // first, because the base translator writes them.
            stringWriter.AppendLine(DatabaseSinkSettingsBaseTranslator.GetScript(settingsNode));
            stringWriter.AppendLine("format: 'document',");
            // These two lines are written whatever the node holds.
            stringWriter.AppendLine("stageInsert: true,");

            // throughput
            stringWriter.AddScriptProperty("throughput",
                settingsNode.Throughput,
                AstAdfDataflowCosmosDbSinkSettingsNode.ThroughputDefaultValue,
                AstAdfDataflowCosmosDbSinkSettingsNode.ThroughputDataflowOverrideTypeDefaultValue);

            // totalWriteThroughputBudget
            stringWriter.AddScriptProperty("totalWriteThroughputBudget",
                settingsNode.TotalWriteThroughputBudget,
                AstAdfDataflowCosmosDbSinkSettingsNode.TotalWriteThroughputBudgetDefaultValue,
                AstAdfDataflowCosmosDbSinkSettingsNode.TotalWriteThroughputBudgetDataflowOverrideTypeDefaultValue);

            // batchSize
            stringWriter.AddScriptProperty("batchSize",
                settingsNode.BatchSize,
                AstAdfDataflowDatabaseSinkSettingsBaseNode.BatchSizeDefaultValue,
                AstAdfDataflowDatabaseSinkSettingsBaseNode.BatchSizeDataflowOverrideTypeDefaultValue);

            // partitionKey
            if (!string.IsNullOrWhiteSpace(settingsNode.PartitionKey))
            {
                // Written only for a key that is not blank. The value is wrapped in quotes inside
                // a one-element list, so /id becomes partitionKey: ['/id'].
                stringWriter.AppendLine("partitionKey: ['" + settingsNode.PartitionKey + "']");
            }

            return stringWriter.ToString();
        }
    }
}

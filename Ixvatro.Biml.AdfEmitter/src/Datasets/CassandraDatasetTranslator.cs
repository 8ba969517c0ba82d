/*
 * Builds an ADF Dataset for a Cassandra dataset node. The relational base translator supplies the
 * common properties and the table under tableName, and the keyspace is then appended to the type
 * properties. A log span covers the whole step.
 */
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Logging;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    internal class CassandraDatasetTranslator
    {
        static internal Dataset GetDataset(Biml.AdfEmitter.IR.Context context, AstAdfCassandraDatasetNode datasetNode)
        {
            LogEvent logEvent = null;

            try
            {
                logEvent = Ixvatro.Utility.Logging.LoggingManager.TryDefaultLogStart(
                    false, "Emit ADF Dataset", new string[] { nameof(AstAdfCassandraDatasetNode), datasetNode.ScopedName });

                var dataset = RelationalDatasetBaseTranslator.GetDataset(context, datasetNode, datasetNode.LinkedService);

                // Keyspace goes under the key keyspace, with KeyspaceDefaultValue passed alongside
                // it to AddSimple.
                dataset.Properties.TypeProperties.AddSimple(context, "keyspace", datasetNode.Keyspace, AstAdfCassandraDatasetNode.KeyspaceDefaultValue, false, datasetNode?.GetType(), nameof(AstAdfCassandraDatasetNode.Keyspace));

                return dataset;
            }
            finally
            {
                logEvent.LogEnd();
            }
        }
    }
}

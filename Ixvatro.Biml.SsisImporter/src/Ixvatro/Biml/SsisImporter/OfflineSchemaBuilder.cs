/*
 * Gathers the columns that data-flow components report for each connection and query into one new
 * offline schema node for a root node. The constructor creates that node with a name numbered
 * after the root's existing metadata. Callers then feed it column sets one at a time, and for a
 * repeated connection-and-query pair only the first set is kept.
 */
using System.Globalization;
using System.Linq;
using Ixvatro.Biml.SsisEmitter.Model.Dataflow;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;

namespace Ixvatro.Biml.SsisImporter
{
    /// <summary>Builds an offline schema from the external columns of a package's data-flow components: one item per connection and query.</summary>
    internal class OfflineSchemaBuilder
    {
        public OfflineSchemaBuilder(AstRootNode rootNode)
        {
            AstOfflineSchemaNode = new AstOfflineSchemaNode(rootNode)
            {
                ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                Name = "OfflineSchema" + (rootNode.Metadata.Count + 1).ToString(CultureInfo.InvariantCulture),
            };
        }

        public AstOfflineSchemaNode AstOfflineSchemaNode { get; private set; }

        /// <summary>Records the columns for the query on the connection; nothing without both, or when that query is recorded already.</summary>
        public void AddExternalColumnsForQuery(AstDbConnectionNode connection, string query, ExternalMetadataColumns externalMetadataColumns)
        {
            // Query equality uses string ==, which is ordinal and case-sensitive, so queries that
            // differ only in case or whitespace get separate items.
            if (connection == null || string.IsNullOrEmpty(query) || AstOfflineSchemaNode.Items.Any(i => i.Connection == connection && i.Query == query))
            {
                return;
            }

            var item = new AstOfflineSchemaItemNode(AstOfflineSchemaNode) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking, Connection = connection, Query = query };
            foreach (var column in externalMetadataColumns.Columns)
            {
                // Copied into a local because ConvertToDbType takes it by ref and may change it;
                // the initializer sets DataType before Length, so Length receives the value after
                // conversion.
                var length = column.Length;
                item.Columns.Add(new AstOfflineSchemaColumnNode(item)
                {
                    ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                    Name = column.Name,
                    DataType = Utility.ConvertToDbType(column.SsisDataType, ref length),
                    Length = length,
                    Precision = column.Precision,
                    Scale = column.Scale,
                    CodePage = column.CodePage,
                });
            }

            AstOfflineSchemaNode.Items.Add(item);
        }
    }
}

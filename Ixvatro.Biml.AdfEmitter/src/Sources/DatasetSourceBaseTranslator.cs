/*
 * Turns an ADF dataset source node from the Biml model into a nested "source" property object for
 * the emitter. Translate matches the node's runtime type against a fixed list of source node
 * types. It passes the node, with the same context and parent item, to the matching per-type
 * translator's GetSource and returns whatever that builds. GetSource here builds a "source" object
 * only from members declared on the base node type: a resource-looked-up type string, the
 * connection limit and the raw JSON properties. Null nodes, and node types with no case, are
 * rejected with exceptions.
 */
using System;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.Sources
{
    /// <summary>
    /// Static with no fields, so both methods depend only on their arguments and keep no state
    /// between calls; being internal, it is reachable only from inside its own assembly.
    /// </summary>
    internal static class DatasetSourceBaseTranslator
    {
        /// <summary>
        /// Fills a new "source" object, owned by parentItem, only from members of
        /// AstAdfDatasetSourceBaseNode, so nothing specific to one connector is emitted here. A new
        /// object is created on each call.
        /// </summary>
        internal static NestedTypeProperty GetSource(Context context, IFrameworkItem parentItem,
            AstAdfDatasetSourceBaseNode sourceNode)
        {
            // The name is the same fixed "source" for every node type, so which connector the
            // object describes is carried only by the "type" entry added next.
            var source = new NestedTypeProperty(parentItem)
            {
                Name = "source"
            };

            // The "type" value is not read from the node. It is looked up in the version resource
            // under the node's runtime type name plus "_Type". For an AstAdfSqlServerSourceNode
            // the key is "AstAdfSqlServerSourceNode_Type". GetType() returns the runtime type
            // rather than the declared base type, so each subclass gets its own key, and a new
            // node type needs its own entry in that resource.
            source.Properties.AddSimple(context, "type",
                context.VersionResource.GetString(sourceNode.GetType().Name + "_Type"), null, true, typeof(string));

            // Passes the node's value together with the base type's
            // MaxConcurrentConnectionsDefaultValue constant, the node's runtime type and the
            // member name "MaxConcurrentConnections". The default constant sits in the slot where
            // the "type" call above passes null.
            source.Properties.AddSimple(context, "maxConcurrentConnections", sourceNode.MaxConcurrentConnections,
                AstAdfDatasetSourceBaseNode.MaxConcurrentConnectionsDefaultValue, false,
                sourceNode?.GetType(),
                "MaxConcurrentConnections");

            // The raw JSON properties are assigned straight from the node instead of going through
            // AddSimple like the two entries above.
            source.RawJsonProperties = sourceNode.RawJsonProperties;

            // Nothing connector-specific has been added at this point; any such members would have
            // to be added to the returned object after this method returns.
            return source;
        }

        /// <summary>
        /// Dispatches on the node's runtime type to the matching connector translator and returns
        /// its result unchanged, passing context and parentItem through as received. Every case
        /// either returns or throws, so no code runs after the switch.
        /// </summary>
        internal static NestedTypeProperty Translate(Context context, IFrameworkItem parentItem,
            AstAdfDatasetSourceBaseNode sourceNode)
        {
            // C# tests the type patterns from top to bottom and takes the first one the node is an
            // instance of. A case already covered by an earlier case does not compile, so a node
            // type that derives from another listed type has to be placed above its base.
            switch (sourceNode)
            {
                // Each pattern variable narrows sourceNode to the concrete type, so the per-type
                // GetSource receives the specific node with its connector-specific members. For
                // example, an AstAdfAmazonS3SourceNode skips this case and the Redshift case,
                // unless it is also an instance of one of those types, and matches the S3 case
                // below.
                case AstAdfAmazonMarketplaceWebServiceSourceNode amazonMarketplaceWebServiceSourceNode:
                    // The case returns directly, so the result is exactly what the connector
                    // translator built. Translate itself never calls the base GetSource above, so
                    // any base properties have to come from inside the connector translator.
                    return AmazonMarketplaceWebServiceTranslator.GetSource(context, parentItem,
                        amazonMarketplaceWebServiceSourceNode);

                case AstAdfAmazonRedshiftSourceNode amazonRedshiftSourceNode:
                    return AmazonRedshiftSourceTranslator.GetSource(context, parentItem,
                        amazonRedshiftSourceNode);

                case AstAdfAmazonS3SourceNode amazonS3SourceNode:
                    return AmazonS3SourceTranslator.GetSource(context, parentItem,
                        amazonS3SourceNode);

                // The S3-compatible node has its own case after the plain S3 case. Because
                // matching is by runtime type, it reaches this translator only when the node is
                // not also an instance of AstAdfAmazonS3SourceNode.
                case AstAdfAmazonS3CompatibleSourceNode amazonS3CompatibleSourceNode:
                    return AmazonS3CompatibleSourceTranslator.GetSource(context, parentItem,
                        amazonS3CompatibleSourceNode);

                case AstAdfAzureBlobSourceNode azureBlobSourceNode:
                    return AzureBlobSourceTranslator.GetSource(context, parentItem,
                        azureBlobSourceNode);

                case AstAdfAzureCosmosDbSourceNode azureCosmosDbSourceNode:
                    return AzureCosmosDbSourceTranslator.GetSource(context, parentItem,
                        azureCosmosDbSourceNode);

                // This type is matched after the plain Cosmos DB case. A node that is an instance
                // of both types would be taken by the earlier case, so only a node that is not
                // also an AstAdfAzureCosmosDbSourceNode reaches this translator.
                case AstAdfAzureCosmosDbMongoDbSourceNode azureCosmosDbMongoDbSourceNode:
                    return AzureCosmosDbMongoDbSourceTranslator.GetSource(context, parentItem,
                        azureCosmosDbMongoDbSourceNode);

                case AstAdfAzureDataExplorerSourceNode azureDataExplorerSourceNode:
                    return AzureDataExplorerSourceTranslator.GetSource(context, parentItem,
                        azureDataExplorerSourceNode);

                case AstAdfAzureDatabricksDeltaLakeSourceNode azureDatabricksDeltaLakeSourceNode:
                    return AzureDatabricksDeltaLakeSourceTranslator.GetSource(context, parentItem,
                        azureDatabricksDeltaLakeSourceNode);

                case AstAdfAzureDataLakeGen1SourceNode azureDataLakeGen1SourceNode:
                    return AzureDataLakeGen1SourceTranslator.GetSource(context, parentItem,
                        azureDataLakeGen1SourceNode);

                case AstAdfAzureDataLakeGen2SourceNode azureDataLakeGen2SourceNode:
                    return AzureDataLakeGen2SourceTranslator.GetSource(context, parentItem,
                        azureDataLakeGen2SourceNode);

                case AstAdfAzureFileStorageSourceNode azureFileStorageSourceNode:
                    return AzureFileStorageSourceTranslator.GetSource(context, parentItem,
                        azureFileStorageSourceNode);

                case AstAdfAzureMySqlSourceNode azureMySqlSourceNode:
                    return AzureMySqlSourceTranslator.GetSource(context, parentItem,
                        azureMySqlSourceNode);

                case AstAdfAzurePostgreSqlSourceNode azurePostgreSqlSourceNode:
                    return AzurePostgreSqlSourceTranslator.GetSource(context, parentItem,
                        azurePostgreSqlSourceNode);

                case AstAdfAzureSqlDatabaseSourceNode azureSqlDatabaseSourceNode:
                    return AzureSqlDatabaseSourceTranslator.GetSource(context, parentItem,
                        azureSqlDatabaseSourceNode);

                // The pattern variable azureDataWarehouseSourceNode holds an
                // AstAdfAzureSqlDataWarehouseSourceNode. This case is separate from the
                // AstAdfDataWarehouseSourceNode case further down, which goes to
                // DataWarehouseSourceTranslator instead.
                case AstAdfAzureSqlDataWarehouseSourceNode azureDataWarehouseSourceNode:
                    return AzureSqlDataWarehouseSourceTranslator.GetSource(context, parentItem,
                        azureDataWarehouseSourceNode);

                // The Azure MariaDb and plain MariaDb node types have separate cases and
                // translators, listed far apart; which translator runs depends only on the node's
                // runtime type, not on where the cases sit in the list.
                case AstAdfAzureMariaDbSourceNode azureMariaDbSourceNode:
                    return AzureMariaDbSourceTranslator.GetSource(context, parentItem,
                        azureMariaDbSourceNode);

                case AstAdfAzureSqlMiSourceNode azureSqlMiSourceNode:
                    return AzureSqlMiSourceTranslator.GetSource(context, parentItem,
                        azureSqlMiSourceNode);

                case AstAdfAzureTableSourceNode azureTableSourceNode:
                    return AzureTableSourceTranslator.GetSource(context, parentItem,
                        azureTableSourceNode);

                case AstAdfCassandraSourceNode cassandraSourceNode:
                    return CassandraSourceTranslator.GetSource(context, parentItem,
                        cassandraSourceNode);

                case AstAdfCommonDataServiceForAppsSourceNode commonDataServiceForAppsSourceNode:
                    return CommonDataServiceForAppsSourceTranslator.GetSource(context, parentItem,
                        commonDataServiceForAppsSourceNode);

                case AstAdfConcurSourceNode concurSourceNode:
                    return ConcurSourceTranslator.GetSource(context, parentItem,
                        concurSourceNode);

                case AstAdfCouchbaseSourceNode couchbaseSourceNode:
                    return CouchbaseSourceTranslator.GetSource(context, parentItem,
                        couchbaseSourceNode);

                case AstAdfDataWarehouseSourceNode dataWarehouseSourceNode:
                    return DataWarehouseSourceTranslator.GetSource(context, parentItem,
                        dataWarehouseSourceNode);

                case AstAdfDb2SourceNode db2SourceNode:
                    return Db2SourceTranslator.GetSource(context, parentItem,
                        db2SourceNode);

                case AstAdfDrillSourceNode drillSourceNode:
                    return DrillSourceTranslator.GetSource(context, parentItem,
                        drillSourceNode);

                case AstAdfDynamicsSourceNode dynamicsSourceNode:
                    return DynamicsSourceTranslator.GetSource(context, parentItem,
                        dynamicsSourceNode);

                // Dynamics, DynamicsCrm and DynamicsAx nodes each go to their own translator. One
                // is handled by another's case only if its runtime type is also an instance of an
                // earlier pattern.
                case AstAdfDynamicsCrmSourceNode dynamicsCrmSourceNode:
                    return DynamicsCrmSourceTranslator.GetSource(context, parentItem,
                        dynamicsCrmSourceNode);

                case AstAdfDynamicsAxSourceNode dynamicsAxSourceNode:
                    return DynamicsAxSourceTranslator.GetSource(context, parentItem,
                        dynamicsAxSourceNode);

                case AstAdfEloquaSourceNode eloquaSourceNode:
                    return EloquaSourceTranslator.GetSource(context, parentItem,
                        eloquaSourceNode);

                case AstAdfFabricSqlDatabaseSourceNode fabricSqlDatabaseSourceNode:
                    return FabricSqlDatabaseSourceTranslator.GetSource(context, parentItem,
                        fabricSqlDatabaseSourceNode);

                case AstAdfFileShareSourceNode fileShareSourceNode:
                    return FileShareSourceTranslator.GetSource(context, parentItem,
                        fileShareSourceNode);

                case AstAdfFtpSourceNode ftpSourceNode:
                    return FtpSourceTranslator.GetSource(context, parentItem,
                        ftpSourceNode);

                case AstAdfGoogleAdWordsSourceNode googleAdWordsSourceNode:
                    return GoogleAdWordsSourceTranslator.GetSource(context, parentItem,
                        googleAdWordsSourceNode);

                case AstAdfGoogleBigQuerySourceNode googleBigQuerySourceNode:
                    return GoogleBigQuerySourceTranslator.GetSource(context, parentItem,
                        googleBigQuerySourceNode);

                case AstAdfGoogleCloudStorageSourceNode googleCloudStorageSourceNode:
                    return GoogleCloudStorageSourceTranslator.GetSource(context, parentItem,
                        googleCloudStorageSourceNode);

                case AstAdfGreenplumSourceNode greenplumSourceNode:
                    return GreenplumSourceTranslator.GetSource(context, parentItem,
                        greenplumSourceNode);

                case AstAdfHBaseSourceNode hBaseSourceNode:
                    return HBaseSourceTranslator.GetSource(context, parentItem,
                        hBaseSourceNode);

                case AstAdfHdfsSourceNode hdfsSourceNode:
                    return HdfsSourceTranslator.GetSource(context, parentItem,
                        hdfsSourceNode);

                case AstAdfHiveSourceNode hiveSourceNode:
                    return HiveSourceTranslator.GetSource(context, parentItem,
                        hiveSourceNode);

                case AstAdfHttpSourceNode httpSourceNode:
                    return HttpSourceTranslator.GetSource(context, parentItem,
                        httpSourceNode);

                case AstAdfHubspotSourceNode hubspotSourceNode:
                    return HubspotSourceTranslator.GetSource(context, parentItem,
                        hubspotSourceNode);

                case AstAdfImpalaSourceNode impalaSourceNode:
                    return ImpalaSourceTranslator.GetSource(context, parentItem,
                        impalaSourceNode);

                case AstAdfInformixSourceNode informixSourceNode:
                    return InformixSourceTranslator.GetSource(context, parentItem,
                        informixSourceNode);

                case AstAdfJiraSourceNode jiraSourceNode:
                    return JiraSourceTranslator.GetSource(context, parentItem,
                        jiraSourceNode);

                case AstAdfLakehouseTableSourceNode lakehouseTableSourceNode:
                    return LakehouseTableSourceTranslator.GetSource(context, parentItem,
                        lakehouseTableSourceNode);

                case AstAdfMagentoSourceNode magentoSourceNode:
                    return MagentoSourceTranslator.GetSource(context, parentItem,
                        magentoSourceNode);

                case AstAdfMariaDbSourceNode mariaDbSourceNode:
                    return MariaDbSourceTranslator.GetSource(context, parentItem,
                        mariaDbSourceNode);

                case AstAdfMarketoSourceNode marketoSourceNode:
                    return MarketoSourceTranslator.GetSource(context, parentItem,
                        marketoSourceNode);

                case AstAdfMicrosoftAccessSourceNode microsoftAccessSourceNode:
                    return MicrosoftAccessSourceTranslator.GetSource(context, parentItem,
                        microsoftAccessSourceNode);

                case AstAdfMongoDbSourceNode mongoDbSourceNode:
                    return MongoDbSourceTranslator.GetSource(context, parentItem,
                        mongoDbSourceNode);

                case AstAdfMongoDbAtlasSourceNode mongoDbAtlasSourceNode:
                    return MongoDbAtlasSourceTranslator.GetSource(context, parentItem,
                        mongoDbAtlasSourceNode);

                // MongoDb, MongoDbAtlas and MongoDbV2 nodes are three distinct cases, each tied to
                // the translator with the matching name and a GetSource taking that exact node
                // type.
                case AstAdfMongoDbV2SourceNode mongoDbV2SourceNode:
                    return MongoDbV2SourceTranslator.GetSource(context, parentItem,
                        mongoDbV2SourceNode);

                case AstAdfMySqlSourceNode mySqlSourceNode:
                    return MySqlSourceTranslator.GetSource(context, parentItem,
                        mySqlSourceNode);

                case AstAdfNetezzaSourceNode netezzaSourceNode:
                    return NetezzaSourceTranslator.GetSource(context, parentItem,
                        netezzaSourceNode);

                case AstAdfODataSourceNode oDataSourceNode:
                    return ODataSourceTranslator.GetSource(context, parentItem,
                        oDataSourceNode);

                case AstAdfOdbcSourceNode odbcSourceNode:
                    return OdbcSourceTranslator.GetSource(context, parentItem,
                        odbcSourceNode);

                case AstAdfOffice365SourceNode office365SourceNode:
                    return Office365SourceTranslator.GetSource(context, parentItem,
                        office365SourceNode);

                case AstAdfOracleSourceNode oracleSourceNode:
                    return OracleSourceTranslator.GetSource(context, parentItem,
                        oracleSourceNode);

                case AstAdfOracleCloudStorageSourceNode oracleCloudStorageSourceNode:
                    return OracleCloudStorageSourceTranslator.GetSource(context, parentItem,
                        oracleCloudStorageSourceNode);

                case AstAdfOracleServiceCloudSourceNode oracleServiceCloudSourceNode:
                    return OracleServiceCloudSourceTranslator.GetSource(context, parentItem,
                        oracleServiceCloudSourceNode);

                case AstAdfPaypalSourceNode paypalSourceNode:
                    return PaypalSourceTranslator.GetSource(context, parentItem,
                        paypalSourceNode);

                case AstAdfPhoenixSourceNode phoenixSourceNode:
                    return PhoenixSourceTranslator.GetSource(context, parentItem,
                        phoenixSourceNode);

                case AstAdfPostgreSqlSourceNode postgreSqlSourceNode:
                    return PostgreSqlSourceTranslator.GetSource(context, parentItem,
                        postgreSqlSourceNode);

                case AstAdfPrestoSourceNode prestoSourceNode:
                    return PrestoSourceTranslator.GetSource(context, parentItem,
                        prestoSourceNode);

                case AstAdfQuickBooksSourceNode quickBooksSourceNode:
                    return QuickBooksSourceTranslator.GetSource(context, parentItem,
                        quickBooksSourceNode);

                case AstAdfResponsysSourceNode responsysSourceNode:
                    return ResponsysSourceTranslator.GetSource(context, parentItem,
                        responsysSourceNode);

                case AstAdfRestSourceNode restSourceNode:
                    return RestSourceTranslator.GetSource(context, parentItem,
                        restSourceNode);

                case AstAdfSalesforceSourceNode salesforceSourceNode:
                    return SalesforceSourceTranslator.GetSource(context, parentItem,
                        salesforceSourceNode);

                case AstAdfSalesforceMarketingCloudSourceNode salesforceMarketingCloudSourceNode:
                    return SalesforceMarketingCloudSourceTranslator.GetSource(context, parentItem,
                        salesforceMarketingCloudSourceNode);

                case AstAdfSalesforceServiceCloudSourceNode salesforceServiceCloudSourceNode:
                    return SalesforceServiceCloudSourceTranslator.GetSource(context, parentItem,
                        salesforceServiceCloudSourceNode);

                case AstAdfSapBusinessWarehouseSourceNode sapBusinessWarehouseSourceNode:
                    return SapBusinessWarehouseSourceTranslator.GetSource(context, parentItem,
                        sapBusinessWarehouseSourceNode);

                case AstAdfSapCloudForCustomerSourceNode sapCloudForCustomerSourceNode:
                    return SapCloudForCustomerSourceTranslator.GetSource(context, parentItem,
                        sapCloudForCustomerSourceNode);

                case AstAdfSapEccSourceNode sapEccSourceNode:
                    return SapEccSourceTranslator.GetSource(context, parentItem,
                        sapEccSourceNode);

                case AstAdfSapHanaSourceNode sapHanaSourceNode:
                    return SapHanaSourceTranslator.GetSource(context, parentItem,
                        sapHanaSourceNode);

                case AstAdfSapOpenHubSourceNode sapOpenHubSourceNode:
                    return SapOpenHubSourceTranslator.GetSource(context, parentItem,
                        sapOpenHubSourceNode);

                case AstAdfSapTableSourceNode sapTableSourceNode:
                    return SapTableSourceTranslator.GetSource(context, parentItem,
                        sapTableSourceNode);

                case AstAdfSftpSourceNode sftpSourceNode:
                    return SftpSourceTranslator.GetSource(context, parentItem,
                        sftpSourceNode);

                case AstAdfServiceNowSourceNode serviceNowSourceNode:
                    return ServiceNowSourceTranslator.GetSource(context, parentItem,
                        serviceNowSourceNode);

                case AstAdfSharePointOnlineListSourceNode sharePointOnlineListSourceNode:
                    return SharePointOnlineListSourceTranslator.GetSource(context, parentItem,
                        sharePointOnlineListSourceNode);

                case AstAdfShopifySourceNode shopifySourceNode:
                    return ShopifySourceTranslator.GetSource(context, parentItem,
                        shopifySourceNode);

                case AstAdfSnowflakeSourceNode snowflakeSourceNode:
                    return SnowflakeSourceTranslator.GetSource(context, parentItem,
                        snowflakeSourceNode);

                // Snowflake and SnowflakeV2 nodes are routed separately. Supporting another
                // variant means adding both a case here and a translator whose GetSource takes
                // that node type.
                case AstAdfSnowflakeV2SourceNode snowflakeV2SourceNode:
                    return SnowflakeV2SourceTranslator.GetSource(context, parentItem,
                        snowflakeV2SourceNode);

                case AstAdfSqlServerSourceNode sqlServerSourceNode:
                    return SqlServerSourceTranslator.GetSource(context, parentItem,
                        sqlServerSourceNode);

                case AstAdfSparkSourceNode sparkSourceNode:
                    return SparkSourceTranslator.GetSource(context, parentItem,
                        sparkSourceNode);

                case AstAdfSquareSourceNode squareSourceNode:
                    return SquareSourceTranslator.GetSource(context, parentItem,
                        squareSourceNode);

                case AstAdfSybaseSourceNode sybaseSourceNode:
                    return SybaseSourceTranslator.GetSource(context, parentItem,
                        sybaseSourceNode);

                case AstAdfTeradataSourceNode teradataSourceNode:
                    return TeradataSourceTranslator.GetSource(context, parentItem,
                        teradataSourceNode);

                case AstAdfVerticaSourceNode verticaSourceNode:
                    return VerticaSourceTranslator.GetSource(context, parentItem,
                        verticaSourceNode);

                case AstAdfWebTableSourceNode webTableSourceNode:
                    return WebTableSourceTranslator.GetSource(context, parentItem,
                        webTableSourceNode);

                case AstAdfXeroSourceNode xeroSourceNode:
                    return XeroSourceTranslator.GetSource(context, parentItem,
                        xeroSourceNode);

                // A new connector needs its own case in this list. Without one, its nodes reach
                // default and throw, wherever the cases are placed, because default applies only
                // when no other case matches.
                case AstAdfZohoSourceNode zohoSourceNode:
                    return ZohoSourceTranslator.GetSource(context, parentItem,
                        zohoSourceNode);

                // Type patterns never match null, so a null node passes every connector case and
                // lands here. It is reported as an ArgumentException naming the sourceNode
                // parameter, before any translator is called.
                case null:
                    throw new ArgumentException("Cannot be null", nameof(sourceNode));

                // Reached by any non-null node whose runtime type matches none of the cases above.
                // Such a node is not given the base-only output of GetSource as a fallback; it is
                // rejected.
                default:
                    // The message ends with the short runtime type name, for example "There is no
                    // translator for the source type: AstAdfExampleSourceNode", which names the
                    // node class that still needs a case.
                    throw new NotSupportedException("There is no translator for the source type: " + sourceNode.GetType().Name);
            }
        }
    }
}

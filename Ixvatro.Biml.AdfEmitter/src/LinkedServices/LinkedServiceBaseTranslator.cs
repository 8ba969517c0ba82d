/*
 * Turns a parsed linked-service node into the emitter's LinkedService model. Translate tests the
 * node's runtime type against a long chain of pattern matches and hands it to the per-type
 * translator for that node type, so control leaves this class at the first branch that matches.
 * GetLinkedService builds the fields any linked-service node carries: names, the resource-mapped
 * type string, an optional integration-runtime reference, annotations, raw JSON passthrough, the
 * encrypted credential and free-form connection properties. Each child object is created with its
 * parent passed in, so the LinkedService must exist before its Properties, and Properties before
 * TypeProperties. In Translate, a null node matches no branch and ends in ArgumentException, while
 * an unmatched type ends in NotSupportedException.
 */
using System;

using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Languages.Biml.DataFactory;

namespace Ixvatro.Biml.AdfEmitter.Translators.LinkedServices
{
    /// <summary>
    /// Static and stateless: everything it reads comes from the Context and node passed in, and
    /// every call builds a fresh object graph, so calls do not affect one another.
    /// </summary>
    internal static class LinkedServiceBaseTranslator
    {
        /// <summary>
        /// Lowers only the first character to turn a Pascal-case connection-property name into the
        /// form written to the output, e.g. "MaxRetries" becomes "maxRetries". A leading run of
        /// capitals is not handled specially: "SSLMode" becomes "sSLMode".
        /// </summary>
        private static string ToCamelCase(string name)
        {
            // Null or empty names return unchanged, which also keeps name[0] from being read on an
            // empty string. A name that already starts lowercase, or with a non-letter such as
            // "_x" or "1x", returns the same string with no allocation.
            if (string.IsNullOrEmpty(name) || char.IsLower(name[0]))
            {
                return name;
            }
            // The invariant culture keeps the result the same on every machine; under a Turkish
            // culture, a culture-sensitive ToLower would turn the leading "I" of "IsolationLevel"
            // into a dotless i instead of "isolationLevel".
            return char.ToLowerInvariant(name[0]) + name.Substring(1);
        }

        /// <summary>
        /// Builds the common part of a linked service from the node, reading the ARM-template flag
        /// and version resources from the context. The result carries no type-specific properties
        /// except the encrypted credential and whatever the node lists as additional connection
        /// properties.
        /// </summary>
        internal static LinkedService GetLinkedService(Context context, AstAdfLinkedServiceBaseNode linkedServiceNode)
        {
            // The LinkedService is created with a null parent because it is the root of the graph
            // it builds. In ARM-template mode Name takes the node's ArmTemplateName; otherwise it
            // is the node's Name with trailing whitespace trimmed. RawName is the trimmed Name in
            // both modes, so the plain name stays available even when Name holds the template
            // form.
            LinkedService returnLinkedService = new LinkedService(null)
            {
                Name = context.EmitArmTemplate ? linkedServiceNode.ArmTemplateName : linkedServiceNode.Name.TrimEnd(),
                RawName = linkedServiceNode.Name.TrimEnd(),
            };
            // Properties takes the service as its parent, which is why it is assigned after the
            // object initializer rather than inside it: the service reference does not exist until
            // construction finishes.
            returnLinkedService.Properties = new LinkedServiceProperties(returnLinkedService);

            // The type string is looked up by the node's runtime class name plus "_Type", so a
            // node of class AstAdfSqlServerLinkedServiceNode reads the key
            // "AstAdfSqlServerLinkedServiceNode_Type". Because GetType() is the runtime type, a
            // subclass reads its own key, not its base's, and the text comes from the context's
            // version resource rather than being fixed here.
            returnLinkedService.Properties.Type = context.VersionResource.GetString(linkedServiceNode.GetType().Name + "_Type");

            // ConnectVia is optional on the node; when it is null, this method never assigns
            // Properties.ConnectVia and records no runtime dependency.
            if (linkedServiceNode.ConnectVia != null)
            {
                // Like Properties, the ConnectVia object takes the service as its parent.
                returnLinkedService.Properties.ConnectVia = new LinkedServiceConnectVia(returnLinkedService);
                // The reference holds only the runtime's name as produced by
                // GetIntegrationRuntimeName, not the runtime object itself.
                returnLinkedService.Properties.ConnectVia.ReferenceName = linkedServiceNode.ConnectVia.IntegrationRuntime.GetIntegrationRuntimeName();
                // The reference kind is the fixed literal "IntegrationRuntimeReference" whichever
                // runtime is named.
                returnLinkedService.Properties.ConnectVia.Type = "IntegrationRuntimeReference";

                // Besides writing the name into the JSON reference, the runtime node itself is
                // recorded as a dependency of this service, so the name and the dependency always
                // come from the same IntegrationRuntime.
                returnLinkedService.AddIntegrationRuntimeDependency(linkedServiceNode.ConnectVia.IntegrationRuntime);
            }

            // Each annotation string becomes one entry, in the order the node yields them; an
            // empty collection leaves Annotations as Properties created it. Repeated strings are
            // added again, not merged.
            foreach (string annotation in linkedServiceNode.AdfAnnotations)
            {
                // Each annotation is wrapped in a TypeProperty whose parent is Properties, not the
                // service.
                var newAnnotation = new TypeProperty(returnLinkedService.Properties) { Value = annotation };
                returnLinkedService.Properties.Annotations.Add(newAnnotation);
            }

            // Both raw JSON values are assigned from the node as they are; this method neither
            // parses them nor merges them with the properties it builds.
            returnLinkedService.Properties.RawJsonProperties = linkedServiceNode.RawJsonProperties;
            returnLinkedService.Properties.RawJsonTypeProperties = linkedServiceNode.RawJsonTypeProperties;

            // TypeProperties must be created here, before the AddSimple calls that follow, since
            // each of them adds to this object.
            returnLinkedService.Properties.TypeProperties = new TypeProperties(returnLinkedService.Properties);

            // Adds the encrypted credential under the output key "encryptedCredential", passing
            // the node's value together with the default constant declared on
            // AstAdfLinkedServiceBaseNode, the node's runtime type and the property name. It is
            // added before any additional connection property, so it precedes them in
            // TypeProperties.
            returnLinkedService.Properties.TypeProperties.AddSimple(context, "encryptedCredential", linkedServiceNode.EncryptedCredential, AstAdfLinkedServiceBaseNode.EncryptedCredentialDefaultValue, false, linkedServiceNode?.GetType(), nameof(AstAdfLinkedServiceBaseNode.EncryptedCredential));

            // Free-form connection properties declared on the node; each one yields exactly one
            // AddSimple call, in the order the node lists them.
            foreach (var additionalProperty in linkedServiceNode.AdditionalConnectionProperties)
            {
                // The property name is camel-cased for the output key, so an entry named
                // "ConnectTimeout" is written as "connectTimeout".
                var adfName = ToCamelCase(additionalProperty.Name);
                // Stays null unless the value parses as bool or int below; a null type is what
                // goes to AddSimple for any other value.
                Type inferredType = null;
                // bool is tested before int. bool.TryParse accepts "true" or "FALSE" in any case,
                // but not "1" or "0", so "1" is not taken as a bool and falls through to the int
                // test.
                if (bool.TryParse(additionalProperty.Value, out var boolValue))
                {
                    inferredType = typeof(bool);
                }
                else if (int.TryParse(additionalProperty.Value, out var intValue))
                {
                    // int.TryParse accepts values such as "42" or "-7". A value such as "3.5",
                    // "abc" or "2147483648" (one past int.MaxValue) fails both tests, so
                    // inferredType stays null.
                    inferredType = typeof(int);
                }

                // Unlike the credential call, this one passes a null default, cast to string to
                // select the overload, passes true in place of false, and gives the inferred type
                // with no property name. The value is always passed as the original string; only
                // inferredType carries what was inferred. For example, "Retries" = "5" is added as
                // key "retries", value "5", type int.
                returnLinkedService.Properties.TypeProperties.AddSimple(context, adfName, additionalProperty.Value, (string)null, true, inferredType);
            }

            // Returns the base object only.
            return returnLinkedService;
        }

        /// <summary>
        /// Dispatches a node to the translator for its concrete type. Each branch uses an "is"
        /// pattern, so the first test that matches wins. If one listed node type ever derives from
        /// another, the derived type's test has to sit above the base's, or the base translator
        /// would take it.
        /// </summary>
        internal static LinkedService Translate(Context context, AstAdfLinkedServiceBaseNode linkedServiceNode)
        {
            // Each pattern variable is the same node typed as the concrete class, which lets the
            // call reach that translator's strongly typed GetLinkedService; its result is returned
            // directly with nothing added here.
            if (linkedServiceNode is AstAdfAmazonMarketplaceWebServiceLinkedServiceNode amazonMarketplaceWebServiceLinkedService)
            {
                return AmazonMarketplaceWebServiceLinkedServiceTranslator.GetLinkedService(context, amazonMarketplaceWebServiceLinkedService);
            }
            if (linkedServiceNode is AstAdfAmazonRedshiftLinkedServiceNode amazonRedshiftLinkedService)
            {
                return AmazonRedshiftLinkedServiceTranslator.GetLinkedService(context, amazonRedshiftLinkedService);
            }
            if (linkedServiceNode is AstAdfAmazonS3LinkedServiceNode amazonS3LinkedService)
            {
                return AmazonS3LinkedServiceTranslator.GetLinkedService(context, amazonS3LinkedService);
            }
            if (linkedServiceNode is AstAdfAmazonS3CompatibleLinkedServiceNode amazonS3CompatibleLinkedService)
            {
                return AmazonS3CompatibleLinkedServiceTranslator.GetLinkedService(context, amazonS3CompatibleLinkedService);
            }
            if (linkedServiceNode is AstAdfAzureBatchLinkedServiceNode azureBatchLinkedService)
            {
                return AzureBatchLinkedServiceTranslator.GetLinkedService(context, azureBatchLinkedService);
            }
            if (linkedServiceNode is AstAdfAzureCosmosDbLinkedServiceNode azureCosmosDbLinkedService)
            {
                return AzureCosmosDbLinkedServiceTranslator.GetLinkedService(context, azureCosmosDbLinkedService);
            }
            // Cosmos DB and its MongoDB form are separate node types with separate tests and
            // separate translators.
            if (linkedServiceNode is AstAdfAzureCosmosDbMongoDbLinkedServiceNode azureCosmosDbMongoDbLinkedService)
            {
                return AzureCosmosDbMongoDbLinkedServiceTranslator.GetLinkedService(context, azureCosmosDbMongoDbLinkedService);
            }
            if (linkedServiceNode is AstAdfAzureDatabricksLinkedServiceNode azureDatabricksLinkedService)
            {
                return AzureDatabricksLinkedServiceTranslator.GetLinkedService(context, azureDatabricksLinkedService);
            }
            // Databricks and Databricks Delta Lake each have their own test; a Delta Lake node is
            // sent only to the Delta Lake translator.
            if (linkedServiceNode is AstAdfAzureDatabricksDeltaLakeLinkedServiceNode azureDatabricksDeltaLakeLinkedService)
            {
                return AzureDatabricksDeltaLakeLinkedServiceTranslator.GetLinkedService(context, azureDatabricksDeltaLakeLinkedService);
            }
            if (linkedServiceNode is AstAdfAzureDataExplorerLinkedServiceNode azureDataExplorerLinkedService)
            {
                return AzureDataExplorerLinkedServiceTranslator.GetLinkedService(context, azureDataExplorerLinkedService);
            }
            if (linkedServiceNode is AstAdfAzureDataLakeAnalyticsLinkedServiceNode azureDataLakeAnalyticsLinkedService)
            {
                return AzureDataLakeAnalyticsLinkedServiceTranslator.GetLinkedService(context, azureDataLakeAnalyticsLinkedService);
            }
            // Gen1 and Gen2 Data Lake Store nodes go to separate translators.
            if (linkedServiceNode is AstAdfAzureDataLakeStoreGen1LinkedServiceNode azureDataLakeStoreGen1LinkedService)
            {
                return AzureDataLakeStoreGen1LinkedServiceTranslator.GetLinkedService(context, azureDataLakeStoreGen1LinkedService);
            }
            if (linkedServiceNode is AstAdfAzureDataLakeStoreGen2LinkedServiceNode azureDataLakeStoreGen2LinkedService)
            {
                return AzureDataLakeStoreGen2LinkedServiceTranslator.GetLinkedService(context, azureDataLakeStoreGen2LinkedService);
            }
            if (linkedServiceNode is AstAdfAzureFileStorageLinkedServiceNode azureFileStorageLinkedService)
            {
                return AzureFileStorageLinkedServiceTranslator.GetLinkedService(context, azureFileStorageLinkedService);
            }
            if (linkedServiceNode is AstAdfAzureFunctionLinkedServiceNode azureFunctionLinkedService)
            {
                return AzureFunctionLinkedServiceTranslator.GetLinkedService(context, azureFunctionLinkedService);
            }
            if (linkedServiceNode is AstAdfAzureKeyVaultLinkedServiceNode azureKeyVaultLinkedService)
            {
                return AzureKeyVaultLinkedServiceTranslator.GetLinkedService(context, azureKeyVaultLinkedService);
            }
            // The Azure ML service branch is distinct from the Azure Machine Learning branch
            // further down; each matches only its own node type.
            if (linkedServiceNode is AstAdfAzureMLServiceLinkedServiceNode azureMLServiceLinkedService)
            {
                return AzureMLServiceLinkedServiceTranslator.GetLinkedService(context, azureMLServiceLinkedService);
            }
            if (linkedServiceNode is AstAdfAzureMariaDbLinkedServiceNode azureMariaDbLinkedService)
            {
                return AzureMariaDbLinkedServiceTranslator.GetLinkedService(context, azureMariaDbLinkedService);
            }
            if (linkedServiceNode is AstAdfAzureMySqlLinkedServiceNode azureMySqlLinkedService)
            {
                return AzureMySqlLinkedServiceTranslator.GetLinkedService(context, azureMySqlLinkedService);
            }
            if (linkedServiceNode is AstAdfAzurePostgreSqlLinkedServiceNode azurePostgreSqlLinkedService)
            {
                return AzurePostgreSqlLinkedServiceTranslator.GetLinkedService(context, azurePostgreSqlLinkedService);
            }
            if (linkedServiceNode is AstAdfAzureSearchIndexLinkedServiceNode azureSearchIndexLinkedService)
            {
                return AzureSearchIndexLinkedServiceTranslator.GetLinkedService(context, azureSearchIndexLinkedService);
            }
            if (linkedServiceNode is AstAdfAzureSqlDatabaseLinkedServiceNode azureSqlDatabaseLinkedService)
            {
                return AzureSqlDatabaseLinkedServiceTranslator.GetLinkedService(context, azureSqlDatabaseLinkedService);
            }
            if (linkedServiceNode is AstAdfAzureSqlDataWarehouseLinkedServiceNode azureSqlDataWarehouseLinkedService)
            {
                return AzureSqlDataWarehouseLinkedServiceTranslator.GetLinkedService(context, azureSqlDataWarehouseLinkedService);
            }
            if (linkedServiceNode is AstAdfAzureSqlMiLinkedServiceNode azureSqlMiLinkedService)
            {
                return AzureSqlMiLinkedServiceTranslator.GetLinkedService(context, azureSqlMiLinkedService);
            }
            // Blob storage is tested after the SQL types; for unrelated node types the order of
            // tests does not change which translator runs.
            if (linkedServiceNode is AstAdfAzureBlobStorageLinkedServiceNode azureBlobStorageLinkedService)
            {
                return AzureBlobStorageLinkedServiceTranslator.GetLinkedService(context, azureBlobStorageLinkedService);
            }
            if (linkedServiceNode is AstAdfAzureTableStorageLinkedServiceNode azureTableStorageLinkedService)
            {
                return AzureTableStorageLinkedServiceTranslator.GetLinkedService(context, azureTableStorageLinkedService);
            }
            if (linkedServiceNode is AstAdfCassandraLinkedServiceNode cassandraLinkedService)
            {
                return CassandraLinkedServiceTranslator.GetLinkedService(context, cassandraLinkedService);
            }
            if (linkedServiceNode is AstAdfCommonDataServiceForAppsLinkedServiceNode commonDataServiceForAppsLinkedService)
            {
                return CommonDataServiceForAppsLinkedServiceTranslator.GetLinkedService(context, commonDataServiceForAppsLinkedService);
            }
            if (linkedServiceNode is AstAdfConcurLinkedServiceNode concurLinkedService)
            {
                return ConcurLinkedServiceTranslator.GetLinkedService(context, concurLinkedService);
            }
            if (linkedServiceNode is AstAdfCouchbaseLinkedServiceNode couchbaseLinkedService)
            {
                return CouchbaseLinkedServiceTranslator.GetLinkedService(context, couchbaseLinkedService);
            }
            if (linkedServiceNode is AstAdfDb2LinkedServiceNode db2LinkedService)
            {
                return Db2LinkedServiceTranslator.GetLinkedService(context, db2LinkedService);
            }
            if (linkedServiceNode is AstAdfDrillLinkedServiceNode drillLinkedService)
            {
                return DrillLinkedServiceTranslator.GetLinkedService(context, drillLinkedService);
            }
            // The three Dynamics variants each have their own test and translator.
            if (linkedServiceNode is AstAdfDynamicsLinkedServiceNode dynamicsLinkedService)
            {
                return DynamicsLinkedServiceTranslator.GetLinkedService(context, dynamicsLinkedService);
            }
            if (linkedServiceNode is AstAdfDynamicsCrmLinkedServiceNode dynamicsCrmLinkedService)
            {
                return DynamicsCrmLinkedServiceTranslator.GetLinkedService(context, dynamicsCrmLinkedService);
            }
            if (linkedServiceNode is AstAdfDynamicsAxLinkedServiceNode dynamicsAxLinkedService)
            {
                return DynamicsAxLinkedServiceTranslator.GetLinkedService(context, dynamicsAxLinkedService);
            }
            if (linkedServiceNode is AstAdfEloquaLinkedServiceNode eloquaLinkedService)
            {
                return EloquaLinkedServiceTranslator.GetLinkedService(context, eloquaLinkedService);
            }
            if (linkedServiceNode is AstAdfFileServerLinkedServiceNode fileServerLinkedService)
            {
                return FileServerLinkedServiceTranslator.GetLinkedService(context, fileServerLinkedService);
            }
            if (linkedServiceNode is AstAdfFtpLinkedServiceNode ftpLinkedService)
            {
                return FtpLinkedServiceTranslator.GetLinkedService(context, ftpLinkedService);
            }
            if (linkedServiceNode is AstAdfGoogleAdWordsLinkedServiceNode googleAdWordsLinkedService)
            {
                return GoogleAdWordsLinkedServiceTranslator.GetLinkedService(context, googleAdWordsLinkedService);
            }
            if (linkedServiceNode is AstAdfGoogleBigQueryLinkedServiceNode googleBigQueryLinkedService)
            {
                return GoogleBigQueryLinkedServiceTranslator.GetLinkedService(context, googleBigQueryLinkedService);
            }
            if (linkedServiceNode is AstAdfGoogleCloudStorageLinkedServiceNode googleCloudStorageLinkedService)
            {
                return GoogleCloudStorageLinkedServiceTranslator.GetLinkedService(context, googleCloudStorageLinkedService);
            }
            if (linkedServiceNode is AstAdfGreenplumLinkedServiceNode greenplumLinkedService)
            {
                return GreenplumLinkedServiceTranslator.GetLinkedService(context, greenplumLinkedService);
            }
            if (linkedServiceNode is AstAdfHBaseLinkedServiceNode hBaseLinkedService)
            {
                return HBaseLinkedServiceTranslator.GetLinkedService(context, hBaseLinkedService);
            }
            if (linkedServiceNode is AstAdfHdfsLinkedServiceNode hdfsLinkedService)
            {
                return HdfsLinkedServiceTranslator.GetLinkedService(context, hdfsLinkedService);
            }
            
            // The node class is spelled HdInsight while the translator class is spelled HDInsight;
            // both names must be used exactly as they stand.
            if (linkedServiceNode is AstAdfHdInsightLinkedServiceNode hdInsightLinkedService)
            {
                return HDInsightLinkedServiceTranslator.GetLinkedService(context, hdInsightLinkedService);
            }
            // The on-demand HDInsight node has its own translator, separate from the plain
            // HDInsight one above.
            if (linkedServiceNode is AstAdfHdInsightOnDemandLinkedServiceNode hdInsightOnDemandLinkedService)
            {
                return HDInsightOnDemandLinkedServiceTranslator.GetLinkedService(context, hdInsightOnDemandLinkedService);
            }
            if (linkedServiceNode is AstAdfHiveLinkedServiceNode hiveLinkedService)
            {
                return HiveLinkedServiceTranslator.GetLinkedService(context, hiveLinkedService);
            }
            if (linkedServiceNode is AstAdfHttpLinkedServiceNode httpLinkedService)
            {
                return HttpLinkedServiceTranslator.GetLinkedService(context, httpLinkedService);
            }
            if (linkedServiceNode is AstAdfHubspotLinkedServiceNode hubspotLinkedService)
            {
                return HubspotLinkedServiceTranslator.GetLinkedService(context, hubspotLinkedService);
            }
            if (linkedServiceNode is AstAdfImpalaLinkedServiceNode impalaLinkedService)
            {
                return ImpalaLinkedServiceTranslator.GetLinkedService(context, impalaLinkedService);
            }
            if (linkedServiceNode is AstAdfInformixLinkedServiceNode informixLinkedService)
            {
                return InformixLinkedServiceTranslator.GetLinkedService(context, informixLinkedService);
            }
            if (linkedServiceNode is AstAdfJiraLinkedServiceNode jiraLinkedService)
            {
                return JiraLinkedServiceTranslator.GetLinkedService(context, jiraLinkedService);
            }
            // Machine learning is tested here, apart from the ML service check above; both must
            // stay in the chain.
            if (linkedServiceNode is AstAdfAzureMachineLearningLinkedServiceNode machineLearningLinkedService)
            {
                return AzureMachineLearningLinkedServiceTranslator.GetLinkedService(context, machineLearningLinkedService);
            }
            if (linkedServiceNode is AstAdfMagentoLinkedServiceNode magentoLinkedService)
            {
                return MagentoLinkedServiceTranslator.GetLinkedService(context, magentoLinkedService);
            }
            if (linkedServiceNode is AstAdfMariaDbLinkedServiceNode mariaDbLinkedService)
            {
                return MariaDbLinkedServiceTranslator.GetLinkedService(context, mariaDbLinkedService);
            }
            if (linkedServiceNode is AstAdfMarketoLinkedServiceNode marketoLinkedService)
            {
                return MarketoLinkedServiceTranslator.GetLinkedService(context, marketoLinkedService);
            }
            if (linkedServiceNode is AstAdfMicrosoftAccessLinkedServiceNode microsoftAccessLinkedService)
            {
                return MicrosoftAccessLinkedServiceTranslator.GetLinkedService(context, microsoftAccessLinkedService);
            }
            // The plain, Atlas and V2 MongoDB nodes each reach a different translator.
            if (linkedServiceNode is AstAdfMongoDbLinkedServiceNode mongoDbLinkedService)
            {
                return MongoDbLinkedServiceTranslator.GetLinkedService(context, mongoDbLinkedService);
            }
            if (linkedServiceNode is AstAdfMongoDbAtlasLinkedServiceNode mongoDbAtlasLinkedService)
            {
                return MongoDbAtlasLinkedServiceTranslator.GetLinkedService(context, mongoDbAtlasLinkedService);
            }
            if (linkedServiceNode is AstAdfMongoDbV2LinkedServiceNode mongoDbV2LinkedService)
            {
                return MongoDbV2LinkedServiceTranslator.GetLinkedService(context, mongoDbV2LinkedService);
            }
            if (linkedServiceNode is AstAdfMySqlLinkedServiceNode mySqlLinkedService)
            {
                return MySqlLinkedServiceTranslator.GetLinkedService(context, mySqlLinkedService);
            }
            // The pattern variable here ends in "Node", unlike its neighbours; it is still the
            // node cast to the legacy MySQL type, which goes to the legacy translator, not the one
            // above.
            if (linkedServiceNode is AstAdfMySqlLegacyLinkedServiceNode mySqlLinkedServiceNode)
            {
                return MySqlLegacyLinkedServiceTranslator.GetLinkedService(context, mySqlLinkedServiceNode);
            }
            if (linkedServiceNode is AstAdfNetezzaLinkedServiceNode netezzaLinkedService)
            {
                return NetezzaLinkedServiceTranslator.GetLinkedService(context, netezzaLinkedService);
            }
            if (linkedServiceNode is AstAdfODataLinkedServiceNode oDataLinkedService)
            {
                return ODataLinkedServiceTranslator.GetLinkedService(context, oDataLinkedService);
            }
            if (linkedServiceNode is AstAdfOdbcLinkedServiceNode odbcLinkedService)
            {
                return OdbcLinkedServiceTranslator.GetLinkedService(context, odbcLinkedService);
            }
            if (linkedServiceNode is AstAdfOffice365LinkedServiceNode office365LinkedService)
            {
                return Office365LinkedServiceTranslator.GetLinkedService(context, office365LinkedService);
            }
            if (linkedServiceNode is AstAdfOracleLinkedServiceNode oracleLinkedService)
            {
                return OracleLinkedServiceTranslator.GetLinkedService(context, oracleLinkedService);
            }
            // The Oracle and legacy Oracle nodes are separate types with separate translators, as
            // with MySQL and PostgreSQL.
            if (linkedServiceNode is AstAdfOracleLegacyLinkedServiceNode oracleLegacyLinkedService)
            {
                return OracleLegacyLinkedServiceTranslator.GetLinkedService(context, oracleLegacyLinkedService);
            }
            if (linkedServiceNode is AstAdfOracleCloudStorageLinkedServiceNode oracleCloudStorageLinkedService)
            {
                return OracleCloudStorageLinkedServiceTranslator.GetLinkedService(context, oracleCloudStorageLinkedService);
            }
            if (linkedServiceNode is AstAdfOracleServiceCloudLinkedServiceNode oracleServiceCloudLinkedService)
            {
                return OracleServiceCloudLinkedServiceTranslator.GetLinkedService(context, oracleServiceCloudLinkedService);
            }
            if (linkedServiceNode is AstAdfPaypalLinkedServiceNode paypalLinkedService)
            {
                return PaypalLinkedServiceTranslator.GetLinkedService(context, paypalLinkedService);
            }
            if (linkedServiceNode is AstAdfPhoenixLinkedServiceNode phoenixLinkedService)
            {
                return PhoenixLinkedServiceTranslator.GetLinkedService(context, phoenixLinkedService);
            }
            if (linkedServiceNode is AstAdfPostgreSqlLinkedServiceNode postgreSqlLinkedService)
            {
                return PostgreSqlLinkedServiceTranslator.GetLinkedService(context, postgreSqlLinkedService);
            }
            // The legacy PostgreSQL node goes to its own translator.
            if (linkedServiceNode is AstAdfPostgreSqlLegacyLinkedServiceNode postgreSqlLegacyLinkedService)
            {
                return PostgreSqlLegacyLinkedServiceTranslator.GetLinkedService(context, postgreSqlLegacyLinkedService);
            }
            if (linkedServiceNode is AstAdfPrestoLinkedServiceNode prestoLinkedService)
            {
                return PrestoLinkedServiceTranslator.GetLinkedService(context, prestoLinkedService);
            }
            if (linkedServiceNode is AstAdfQuickBooksLinkedServiceNode quickBooksLinkedService)
            {
                return QuickBooksLinkedServiceTranslator.GetLinkedService(context, quickBooksLinkedService);
            }
            if (linkedServiceNode is AstAdfResponsysLinkedServiceNode responsysLinkedService)
            {
                return ResponsysLinkedServiceTranslator.GetLinkedService(context, responsysLinkedService);
            }
            if (linkedServiceNode is AstAdfRestServiceLinkedServiceNode restServiceLinkedService)
            {
                return RestServiceLinkedServiceTranslator.GetLinkedService(context, restServiceLinkedService);
            }
            if (linkedServiceNode is AstAdfSalesforceLinkedServiceNode salesforceLinkedService)
            {
                return SalesforceLinkedServiceTranslator.GetLinkedService(context, salesforceLinkedService);
            }
            if (linkedServiceNode is AstAdfSalesforceMarketingCloudLinkedServiceNode salesforceMarketingCloudLinkedService)
            {
                return SalesforceMarketingCloudLinkedServiceTranslator.GetLinkedService(context, salesforceMarketingCloudLinkedService);
            }
            if (linkedServiceNode is AstAdfSalesforceServiceCloudLinkedServiceNode salesforceServiceCloudLinkedService)
            {
                return SalesforceServiceCloudLinkedServiceTranslator.GetLinkedService(context, salesforceServiceCloudLinkedService);
            }
            if (linkedServiceNode is AstAdfSapBusinessWarehouseLinkedServiceNode sapBusinessWarehouseLinkedService)
            {
                return SapBusinessWarehouseLinkedServiceTranslator.GetLinkedService(context, sapBusinessWarehouseLinkedService);
            }
            if (linkedServiceNode is AstAdfSapCloudForCustomerLinkedServiceNode sapCloudForCustomerLinkedService)
            {
                return SapCloudForCustomerLinkedServiceTranslator.GetLinkedService(context, sapCloudForCustomerLinkedService);
            }
            if (linkedServiceNode is AstAdfSapEccLinkedServiceNode sapEccLinkedService)
            {
                return SapEccLinkedServiceTranslator.GetLinkedService(context, sapEccLinkedService);
            }
            if (linkedServiceNode is AstAdfSapHanaLinkedServiceNode sapHanaLinkedService)
            {
                return SapHanaLinkedServiceTranslator.GetLinkedService(context, sapHanaLinkedService);
            }
            if (linkedServiceNode is AstAdfSapOpenHubLinkedServiceNode sapOpenHubLinkedService)
            {
                return SapOpenHubLinkedServiceTranslator.GetLinkedService(context, sapOpenHubLinkedService);
            }
            if (linkedServiceNode is AstAdfSapTableLinkedServiceNode sapTableLinkedService)
            {
                return SapTableLinkedServiceTranslator.GetLinkedService(context, sapTableLinkedService);
            }
            if (linkedServiceNode is AstAdfServiceNowLinkedServiceNode serviceNowLinkedService)
            {
                return ServiceNowLinkedServiceTranslator.GetLinkedService(context, serviceNowLinkedService);
            }
            if (linkedServiceNode is AstAdfSftpLinkedServiceNode sftpLinkedService)
            {
                return SftpLinkedServiceTranslator.GetLinkedService(context, sftpLinkedService);
            }
            if (linkedServiceNode is AstAdfSharePointOnlineListLinkedServiceNode sharePointOnlineListLinkedService)
            {
                return SharePointOnlineListLinkedServiceTranslator.GetLinkedService(context, sharePointOnlineListLinkedService);
            }
            if (linkedServiceNode is AstAdfShopifyLinkedServiceNode shopifyLinkedService)
            {
                return ShopifyLinkedServiceTranslator.GetLinkedService(context, shopifyLinkedService);
            }
            if (linkedServiceNode is AstAdfSnowflakeLinkedServiceNode snowflakeLinkedService)
            {
                return SnowflakeLinkedServiceTranslator.GetLinkedService(context, snowflakeLinkedService);
            }
            // Snowflake and Snowflake V2 nodes are routed separately.
            if (linkedServiceNode is AstAdfSnowflakeV2LinkedServiceNode snowflakeV2LinkedService)
            {
                return SnowflakeV2LinkedServiceTranslator.GetLinkedService(context, snowflakeV2LinkedService);
            }
            if (linkedServiceNode is AstAdfSparkLinkedServiceNode sparkLinkedService)
            {
                return SparkLinkedServiceTranslator.GetLinkedService(context, sparkLinkedService);
            }
            if (linkedServiceNode is AstAdfSquareLinkedServiceNode squareLinkedService)
            {
                return SquareLinkedServiceTranslator.GetLinkedService(context, squareLinkedService);
            }
            // SQL Server is routed to its own translator, separate from the Azure SQL Database,
            // Data Warehouse and managed instance nodes tested earlier.
            if (linkedServiceNode is AstAdfSqlServerLinkedServiceNode sqlServerLinkedService)
            {
                return SqlServerLinkedServiceTranslator.GetLinkedService(context, sqlServerLinkedService);
            }
            if (linkedServiceNode is AstAdfSybaseLinkedServiceNode sybaseLinkedService)
            {
                return SybaseLinkedServiceTranslator.GetLinkedService(context, sybaseLinkedService);
            }
            if (linkedServiceNode is AstAdfTeradataLinkedServiceNode teradataLinkedService)
            {
                return TeradataLinkedServiceTranslator.GetLinkedService(context, teradataLinkedService);
            }
            if (linkedServiceNode is AstAdfVerticaLinkedServiceNode verticaLinkedService)
            {
                return VerticaLinkedServiceTranslator.GetLinkedService(context, verticaLinkedService);
            }
            if (linkedServiceNode is AstAdfWebTableLinkedServiceNode webTableLinkedService)
            {
                return WebTableLinkedServiceTranslator.GetLinkedService(context, webTableLinkedService);
            }
            if (linkedServiceNode is AstAdfXeroLinkedServiceNode xeroLinkedService)
            {
                return XeroLinkedServiceTranslator.GetLinkedService(context, xeroLinkedService);
            }
            if (linkedServiceNode is AstAdfZohoLinkedServiceNode zohoLinkedService)
            {
                // A new node type needs a test like these before the checks below; otherwise it
                // reaches the NotSupportedException at the end.
                return ZohoLinkedServiceTranslator.GetLinkedService(context, zohoLinkedService);
            }
            
            // An "is" pattern is false for null, so a null node fails every test above and only
            // then reaches this check. The null test therefore sits after the chain, but before
            // GetType() below, which would throw on null.
            if (ReferenceEquals(linkedServiceNode, null))
            {
                // The argument name comes from nameof, so it follows any rename of the parameter.
                throw new ArgumentException("Cannot be null", nameof(linkedServiceNode));
            }

            // Reached only by a non-null node whose type matches no test; the message carries the
            // runtime type's short class name, such as the name of a new node subclass with no
            // branch yet.
            throw new NotSupportedException("There is no translator for the linked service type: " + linkedServiceNode.GetType().Name);
        }
    }
}

namespace Ixvatro.Biml.AdfEmitter.Content {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class AdfNative {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AdfNative() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ixvatro.Biml.AdfEmitter.Content.AdfNative", typeof(AdfNative).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AstAdfAmazonMarketplaceWebServiceDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAmazonMarketplaceWebServiceDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAmazonMarketplaceWebServiceLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAmazonMarketplaceWebServiceLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAmazonMarketplaceWebServiceSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAmazonMarketplaceWebServiceSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAmazonRedshiftDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAmazonRedshiftDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAmazonRedshiftLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAmazonRedshiftLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAmazonRedshiftSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAmazonRedshiftSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAmazonS3CompatibleDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAmazonS3CompatibleDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAmazonS3CompatibleLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAmazonS3CompatibleLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAmazonS3CompatibleSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAmazonS3CompatibleSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAmazonS3DatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAmazonS3DatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAmazonS3LinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAmazonS3LinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAmazonS3SourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAmazonS3SourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAppendVariableActivityNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAppendVariableActivityNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAvroFormatSinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAvroFormatSinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAvroFormatSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAvroFormatSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureBatchLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureBatchLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureBlobDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureBlobDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureBlobSinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureBlobSinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureBlobSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureBlobSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureBlobStorageLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureBlobStorageLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureCosmosDbDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureCosmosDbDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureCosmosDbLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureCosmosDbLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureCosmosDbSinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureCosmosDbSinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureCosmosDbSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureCosmosDbSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureDatabricksDeltaLakeDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureDatabricksDeltaLakeDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureDatabricksDeltaLakeLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureDatabricksDeltaLakeLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureDatabricksDeltaLakeSinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureDatabricksDeltaLakeSinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureDatabricksDeltaLakeSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureDatabricksDeltaLakeSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureDatabricksLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureDatabricksLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureDataExplorerCommandActivityNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureDataExplorerCommandActivityNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureDataExplorerDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureDataExplorerDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureDataExplorerLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureDataExplorerLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureDataExplorerSinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureDataExplorerSinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureDataExplorerSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureDataExplorerSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureDataLakeAnalyticsLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureDataLakeAnalyticsLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureDataLakeGen1DatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureDataLakeGen1DatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureDataLakeGen1SinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureDataLakeGen1SinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureDataLakeGen1SourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureDataLakeGen1SourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureDataLakeGen2DatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureDataLakeGen2DatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureDataLakeGen2SinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureDataLakeGen2SinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureDataLakeGen2SourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureDataLakeGen2SourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureDataLakeStoreGen1LinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureDataLakeStoreGen1LinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureDataLakeStoreGen2LinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureDataLakeStoreGen2LinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureFileStorageDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureFileStorageDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureFileStorageLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureFileStorageLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureFileStorageSinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureFileStorageSinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureFileStorageSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureFileStorageSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureFunctionActivityNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureFunctionActivityNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureFunctionLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureFunctionLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureKeyVaultLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureKeyVaultLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureMachineLearningLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureMachineLearningLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureMariaDbDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureMariaDbDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureMariaDbLinkedServiceNode_Type1 {
            get {
                return ResourceManager.GetString("AstAdfAzureMariaDbLinkedServiceNode_Type1", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureMariaDbSourceNode_Type1 {
            get {
                return ResourceManager.GetString("AstAdfAzureMariaDbSourceNode_Type1", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureMLServiceLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureMLServiceLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureMySqlDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureMySqlDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureMySqlLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureMySqlLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureMySqlSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureMySqlSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzurePostgreSqlDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzurePostgreSqlDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzurePostgreSqlLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzurePostgreSqlLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzurePostgreSqlSinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzurePostgreSqlSinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzurePostgreSqlSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzurePostgreSqlSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureSearchIndexDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureSearchIndexDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureSearchIndexLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureSearchIndexLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureSearchIndexSinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureSearchIndexSinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureSqlDatabaseDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureSqlDatabaseDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureSqlDatabaseLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureSqlDatabaseLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureSqlDatabaseSinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureSqlDatabaseSinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureSqlDatabaseSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureSqlDatabaseSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureSqlDataWarehouseDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureSqlDataWarehouseDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureSqlDataWarehouseLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureSqlDataWarehouseLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureSqlDataWarehouseSinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureSqlDataWarehouseSinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureSqlDataWarehouseSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureSqlDataWarehouseSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureSqlMiDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureSqlMiDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureSqlMiLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureSqlMiLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureSqlMiSinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureSqlMiSinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureSqlMiSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureSqlMiSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureTableDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureTableDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureTableSinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureTableSinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureTableSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureTableSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfAzureTableStorageLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfAzureTableStorageLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfBinaryFormatSinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfBinaryFormatSinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfBinaryFormatSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfBinaryFormatSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfCassandraDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfCassandraDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfCassandraLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfCassandraLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfCassandraSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfCassandraSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfCommonDataServiceForAppsDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfCommonDataServiceForAppsDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfCommonDataServiceForAppsLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfCommonDataServiceForAppsLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfCommonDataServiceForAppsSinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfCommonDataServiceForAppsSinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfCommonDataServiceForAppsSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfCommonDataServiceForAppsSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfConcurDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfConcurDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfConcurLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfConcurLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfConcurSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfConcurSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfCopyActivityNode_Type {
            get {
                return ResourceManager.GetString("AstAdfCopyActivityNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfCosmosDbMongoDbDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfCosmosDbMongoDbDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfCosmosDbMongoDbLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfCosmosDbMongoDbLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfCosmosDbMongoDbSinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfCosmosDbMongoDbSinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfCosmosDbMongoDbSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfCosmosDbMongoDbSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfCouchbaseDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfCouchbaseDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfCouchbaseLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfCouchbaseLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfCouchbaseSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfCouchbaseSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfCustomActivityNode_Type {
            get {
                return ResourceManager.GetString("AstAdfCustomActivityNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfDatabricksJarActivityNode_Type {
            get {
                return ResourceManager.GetString("AstAdfDatabricksJarActivityNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfDatabricksJobActivityNode_Type {
            get {
                return ResourceManager.GetString("AstAdfDatabricksJobActivityNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfDatabricksNotebookActivityNode_Type {
            get {
                return ResourceManager.GetString("AstAdfDatabricksNotebookActivityNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfDatabricksPythonActivityNode_Type {
            get {
                return ResourceManager.GetString("AstAdfDatabricksPythonActivityNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfDataLakeUSqlActivityNode_Type {
            get {
                return ResourceManager.GetString("AstAdfDataLakeUSqlActivityNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfDataWarehouseSinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfDataWarehouseSinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfDataWarehouseSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfDataWarehouseSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfDb2DatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfDb2DatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfDb2LinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfDb2LinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfDb2SourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfDb2SourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfDeleteActivityNode_Type {
            get {
                return ResourceManager.GetString("AstAdfDeleteActivityNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfDelimitedTextFormatSinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfDelimitedTextFormatSinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfDelimitedTextFormatSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfDelimitedTextFormatSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfDrillDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfDrillDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfDrillLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfDrillLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfDrillSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfDrillSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfDynamicsAxDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfDynamicsAxDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfDynamicsAxLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfDynamicsAxLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfDynamicsAxSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfDynamicsAxSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfDynamicsCrmDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfDynamicsCrmDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfDynamicsCrmLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfDynamicsCrmLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfDynamicsCrmSinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfDynamicsCrmSinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfDynamicsCrmSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfDynamicsCrmSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfDynamicsDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfDynamicsDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfDynamicsLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfDynamicsLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfDynamicsSinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfDynamicsSinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfDynamicsSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfDynamicsSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfEloquaDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfEloquaDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfEloquaLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfEloquaLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfEloquaSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfEloquaSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfEventBasedTriggerNode_Type {
            get {
                return ResourceManager.GetString("AstAdfEventBasedTriggerNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfExecuteDataflowActivityNode_Type {
            get {
                return ResourceManager.GetString("AstAdfExecuteDataflowActivityNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfExecutePipelineActivityNode_Type {
            get {
                return ResourceManager.GetString("AstAdfExecutePipelineActivityNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfFabricSqlDatabaseSinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfFabricSqlDatabaseSinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfFabricSqlDatabaseSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfFabricSqlDatabaseSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfFileServerLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfFileServerLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfFileShareDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfFileShareDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfFileShareSinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfFileShareSinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfFileShareSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfFileShareSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfFilterActivityNode_Type {
            get {
                return ResourceManager.GetString("AstAdfFilterActivityNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfForeachActivityNode_Type {
            get {
                return ResourceManager.GetString("AstAdfForeachActivityNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfFtpDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfFtpDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfFtpLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfFtpLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfFtpSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfFtpSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfGetMetadataActivityNode_Type {
            get {
                return ResourceManager.GetString("AstAdfGetMetadataActivityNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfGoogleAdWordsDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfGoogleAdWordsDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfGoogleAdWordsLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfGoogleAdWordsLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfGoogleAdWordsSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfGoogleAdWordsSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfGoogleBigQueryDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfGoogleBigQueryDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfGoogleBigQueryLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfGoogleBigQueryLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfGoogleBigQuerySourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfGoogleBigQuerySourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfGoogleCloudStorageDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfGoogleCloudStorageDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfGoogleCloudStorageLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfGoogleCloudStorageLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfGoogleCloudStorageSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfGoogleCloudStorageSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfGreenplumDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfGreenplumDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfGreenplumLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfGreenplumLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfGreenplumSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfGreenplumSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfHBaseDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfHBaseDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfHBaseLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfHBaseLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfHBaseSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfHBaseSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfHdfsDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfHdfsDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfHdfsLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfHdfsLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfHdfsSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfHdfsSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfHdInsightHiveActivityNode_Type {
            get {
                return ResourceManager.GetString("AstAdfHdInsightHiveActivityNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfHdInsightLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfHdInsightLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfHdInsightMapReduceActivityNode_Type {
            get {
                return ResourceManager.GetString("AstAdfHdInsightMapReduceActivityNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfHdInsightOnDemandLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfHdInsightOnDemandLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfHdInsightPigActivityNode_Type {
            get {
                return ResourceManager.GetString("AstAdfHdInsightPigActivityNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfHdInsightSparkActivityNode_Type {
            get {
                return ResourceManager.GetString("AstAdfHdInsightSparkActivityNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfHdInsightStreamingActivityNode_Type {
            get {
                return ResourceManager.GetString("AstAdfHdInsightStreamingActivityNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfHiveDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfHiveDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfHiveLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfHiveLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfHiveSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfHiveSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfHttpDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfHttpDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfHttpLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfHttpLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfHttpSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfHttpSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfHubspotDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfHubspotDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfHubspotLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfHubspotLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfHubspotSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfHubspotSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfIfConditionActivityNode_Type {
            get {
                return ResourceManager.GetString("AstAdfIfConditionActivityNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfImpalaDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfImpalaDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfImpalaLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfImpalaLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfImpalaSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfImpalaSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfInformixDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfInformixDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfInformixLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfInformixLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfInformixSinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfInformixSinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfInformixSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfInformixSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfJiraDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfJiraDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfJiraLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfJiraLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfJiraSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfJiraSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfJsonFormatSinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfJsonFormatSinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfJsonFormatSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfJsonFormatSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfLakehouseTableSinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfLakehouseTableSinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfLakehouseTableSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfLakehouseTableSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfLinkedSelfHostedIntegrationRuntimeNode_Type {
            get {
                return ResourceManager.GetString("AstAdfLinkedSelfHostedIntegrationRuntimeNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfLookupActivityNode_Type {
            get {
                return ResourceManager.GetString("AstAdfLookupActivityNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfMachineLearningBatchExecutionActivityNode_Type {
            get {
                return ResourceManager.GetString("AstAdfMachineLearningBatchExecutionActivityNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfMachineLearningExecutePipelineActivityNode_Type {
            get {
                return ResourceManager.GetString("AstAdfMachineLearningExecutePipelineActivityNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfMachineLearningUpdateResourceActivityNode_Type {
            get {
                return ResourceManager.GetString("AstAdfMachineLearningUpdateResourceActivityNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfMagentoDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfMagentoDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfMagentoLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfMagentoLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfMagentoSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfMagentoSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfMappingDataflowNode_Type {
            get {
                return ResourceManager.GetString("AstAdfMappingDataflowNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfMariaDbDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfMariaDbDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfMariaDbLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfMariaDbLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfMariaDbSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfMariaDbSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfMarketoDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfMarketoDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfMarketoLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfMarketoLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfMarketoSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfMarketoSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfMicrosoftAccessDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfMicrosoftAccessDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfMicrosoftAccessLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfMicrosoftAccessLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfMicrosoftAccessSinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfMicrosoftAccessSinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfMicrosoftAccessSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfMicrosoftAccessSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfMongoDbAtlasDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfMongoDbAtlasDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfMongoDbAtlasLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfMongoDbAtlasLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfMongoDbAtlasSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfMongoDbAtlasSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfMongoDbDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfMongoDbDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfMongoDbLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfMongoDbLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfMongoDbSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfMongoDbSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfMongoDbV2DatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfMongoDbV2DatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfMongoDbV2LinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfMongoDbV2LinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfMongoDbV2SourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfMongoDbV2SourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfMySqlDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfMySqlDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfMySqlLegacyLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfMySqlLegacyLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfMySqlLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfMySqlLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfMySqlSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfMySqlSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfNetezzaDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfNetezzaDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfNetezzaLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfNetezzaLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfNetezzaSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfNetezzaSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfODataDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfODataDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfODataLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfODataLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfODataSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfODataSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfOdbcDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfOdbcDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfOdbcLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfOdbcLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfOdbcSinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfOdbcSinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfOdbcSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfOdbcSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfOffice365DatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfOffice365DatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfOffice365LinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfOffice365LinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfOffice365SourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfOffice365SourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfOracleCloudStorageDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfOracleCloudStorageDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfOracleCloudStorageLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfOracleCloudStorageLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfOracleCloudStorageSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfOracleCloudStorageSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfOracleDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfOracleDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfOracleLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfOracleLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfOracleServiceCloudDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfOracleServiceCloudDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfOracleServiceCloudLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfOracleServiceCloudLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfOracleServiceCloudSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfOracleServiceCloudSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfOracleSinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfOracleSinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfOracleSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfOracleSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfOrcFormatSinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfOrcFormatSinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfOrcFormatSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfOrcFormatSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfParquetFormatSinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfParquetFormatSinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfParquetFormatSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfParquetFormatSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfPaypalDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfPaypalDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfPaypalLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfPaypalLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfPaypalSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfPaypalSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfPhoenixDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfPhoenixDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfPhoenixLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfPhoenixLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfPhoenixSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfPhoenixSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfPostgreSqlDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfPostgreSqlDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfPostgreSqlLegacyLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfPostgreSqlLegacyLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfPostgreSqlLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfPostgreSqlLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfPostgreSqlSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfPostgreSqlSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfPrestoDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfPrestoDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfPrestoLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfPrestoLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfPrestoSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfPrestoSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfQuickBooksDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfQuickBooksDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfQuickBooksLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfQuickBooksLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfQuickBooksSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfQuickBooksSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfResponsysDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfResponsysDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfResponsysLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfResponsysLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfResponsysSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfResponsysSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfRestResourceDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfRestResourceDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfRestServiceLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfRestServiceLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfRestSinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfRestSinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfRestSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfRestSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSalesforceDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSalesforceDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSalesforceLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSalesforceLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSalesforceMarketingCloudDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSalesforceMarketingCloudDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSalesforceMarketingCloudLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSalesforceMarketingCloudLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSalesforceMarketingCloudSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSalesforceMarketingCloudSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSalesforceServiceCloudDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSalesforceServiceCloudDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSalesforceServiceCloudLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSalesforceServiceCloudLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSalesforceServiceCloudSinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSalesforceServiceCloudSinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSalesforceServiceCloudSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSalesforceServiceCloudSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSalesforceSinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSalesforceSinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSalesforceSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSalesforceSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSapBusinessWarehouseDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSapBusinessWarehouseDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSapBusinessWarehouseLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSapBusinessWarehouseLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSapBusinessWarehouseSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSapBusinessWarehouseSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSapCloudForCustomerDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSapCloudForCustomerDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSapCloudForCustomerLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSapCloudForCustomerLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSapCloudForCustomerSinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSapCloudForCustomerSinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSapCloudForCustomerSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSapCloudForCustomerSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSapEccDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSapEccDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSapEccLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSapEccLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSapEccSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSapEccSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSapHanaDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSapHanaDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSapHanaLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSapHanaLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSapHanaSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSapHanaSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSapOpenHubDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSapOpenHubDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSapOpenHubLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSapOpenHubLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSapOpenHubSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSapOpenHubSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSapTableDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSapTableDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSapTableLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSapTableLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSapTableSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSapTableSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfScheduleTriggerNode_Type {
            get {
                return ResourceManager.GetString("AstAdfScheduleTriggerNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfScriptActivityNode_Type {
            get {
                return ResourceManager.GetString("AstAdfScriptActivityNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSelfHostedIntegrationRuntimeNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSelfHostedIntegrationRuntimeNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfServiceNowDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfServiceNowDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfServiceNowLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfServiceNowLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfServiceNowSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfServiceNowSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSetVariableActivityNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSetVariableActivityNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSftpDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSftpDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSftpLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSftpLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSftpSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSftpSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSharePointOnlineListDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSharePointOnlineListDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSharePointOnlineListLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSharePointOnlineListLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSharePointOnlineListSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSharePointOnlineListSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfShopifyDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfShopifyDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfShopifyLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfShopifyLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfShopifySourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfShopifySourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSnowflakeDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSnowflakeDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSnowflakeV2DatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSnowflakeV2DatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSnowflakeLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSnowflakeLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSnowflakeV2LinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSnowflakeV2LinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSnowflakeSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSnowflakeSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSnowflakeV2SourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSnowflakeV2SourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSparkDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSparkDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSparkLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSparkLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSparkSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSparkSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSqlServerDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSqlServerDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSqlServerLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSqlServerLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSqlServerSinkNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSqlServerSinkNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSqlServerSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSqlServerSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSqlServerStoredProcedureActivityNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSqlServerStoredProcedureActivityNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSquareDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSquareDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSquareLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSquareLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSquareSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSquareSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSybaseDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSybaseDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSybaseLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSybaseLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfSybaseSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfSybaseSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfTarFormatSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfTarFormatSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfTarGZipFormatSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfTarGZipFormatSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfTeradataDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfTeradataDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfTeradataLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfTeradataLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfTeradataSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfTeradataSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfTumblingWindowTriggerNode_Type {
            get {
                return ResourceManager.GetString("AstAdfTumblingWindowTriggerNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfUntilActivityNode_Type {
            get {
                return ResourceManager.GetString("AstAdfUntilActivityNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfVerticaDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfVerticaDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfVerticaLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfVerticaLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfVerticaSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfVerticaSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfWaitActivityNode_Type {
            get {
                return ResourceManager.GetString("AstAdfWaitActivityNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfWebActivityNode_Type {
            get {
                return ResourceManager.GetString("AstAdfWebActivityNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfWebTableDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfWebTableDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfWebTableLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfWebTableLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfWebTableSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfWebTableSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfXeroDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfXeroDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfXeroLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfXeroLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfXeroSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfXeroSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfXmlFormatSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfXmlFormatSourceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfZohoDatasetNode_Type {
            get {
                return ResourceManager.GetString("AstAdfZohoDatasetNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfZohoLinkedServiceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfZohoLinkedServiceNode_Type", resourceCulture);
            }
        }
        
        internal static string AstAdfZohoSourceNode_Type {
            get {
                return ResourceManager.GetString("AstAdfZohoSourceNode_Type", resourceCulture);
            }
        }
    }
}

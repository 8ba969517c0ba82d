/*
 * Converts a dataset AST node into the emitter's Model.Dataset. Translate is the entry point: it
 * tests the node's runtime type against a fixed list of dataset node classes and passes the typed
 * node to the matching kind-specific translator. It throws when the node is null or of a kind not
 * on the list. GetDataset builds the parts that every dataset kind shares: the name, a type string
 * looked up from the version resource, the linked-service reference and its ArmTemplate
 * dependency, raw JSON, structure, schema, parameters, folder and annotations. It leaves
 * TypeProperties empty for the caller to fill. AddCompression and AddStructure write into a
 * dataset that GetDataset has already built, so its Properties and TypeProperties must exist
 * before either is called.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ixvatro.Biml.AdfEmitter.IR;
using Ixvatro.Biml.AdfEmitter.Model;
using Ixvatro.Biml.AdfEmitter.Translators.Datasets;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.DataFactory;
using Ixvatro.Utility.Collections;
using Ixvatro.Utility.DataType;

namespace Ixvatro.Biml.AdfEmitter.Translators.Datasets
{
    /// <summary>
    /// Stateless helpers. Every method takes the shared Context and a node, and either returns a
    /// new Model.Dataset or appends to one passed in, so nothing is kept between calls.
    /// </summary>
    internal static class DatasetBaseTranslator
    {
        /// <summary>
        /// Builds the common part of a dataset from its node and the linked service it points at.
        /// The returned object has Properties and an empty TypeProperties ready, and the caller
        /// adds the kind-specific type properties afterwards. Both nodes are dereferenced without
        /// null checks, so both must be non-null. Parameters and AdfAnnotations must also be
        /// non-null collections, because they are counted or enumerated directly.
        /// </summary>
        internal static Model.Dataset GetDataset(Context context, AstAdfDatasetBaseNode datasetNode, AstAdfLinkedServiceBaseNode linkedServiceNode)
        {
            // The null argument gives the dataset no parent item, so it is the root that
            // Properties and every nested property below hang from.
            Model.Dataset dataset = new Model.Dataset(null);
            // The emitted name depends on the output mode. In ArmTemplate mode it is the node's
            // ArmTemplateName. Otherwise it is the node name with trailing whitespace removed, so
            // "Sales  " becomes "Sales".
            dataset.Name = context.EmitArmTemplate ? datasetNode.ArmTemplateName : datasetNode.Name.TrimEnd();
            // RawName is always the trimmed node name, whatever the mode, so code that needs the
            // plain name can read it even when Name holds the ArmTemplate form.
            dataset.RawName = datasetNode.Name.TrimEnd();
            dataset.Properties = new DatasetProperties(dataset);
            // The resource key comes from the node's runtime class name, not the declared type.
            // For an AstAdfSqlServerDatasetNode the key is "AstAdfSqlServerDatasetNode_Type". Each
            // dataset node class therefore needs a matching entry in the version resource.
            dataset.Properties.Type = context.VersionResource.GetString(datasetNode.GetType().Name + "_Type");
            // The reference is created with dataset.Properties as its parent, so it is placed
            // under the properties object rather than at the dataset root.
            dataset.Properties.LinkedServiceName = new LinkedServiceReference(dataset.Properties);
            dataset.Properties.LinkedServiceName.Type = "LinkedServiceReference";
            // The reference carries the linked service's Name as it stands. It is not trimmed and
            // does not switch to an ArmTemplate name.
            dataset.Properties.LinkedServiceName.ReferenceName = linkedServiceNode.Name;
            // Adds the linked service's ArmTemplateId to the dataset's ArmTemplate dependency
            // list. If the same dataset object is built twice, the id is added twice.
            dataset.ArmTemplateDependencies.Add(linkedServiceNode.ArmTemplateId);
            // Raw JSON from the node is attached unchanged, both at the properties level and at
            // the type-properties level, for the later output stage to use.
            dataset.Properties.RawJsonProperties = datasetNode.RawJsonProperties;
            dataset.Properties.RawJsonTypeProperties = datasetNode.RawJsonTypeProperties;
            // TypeProperties must be created here, before any structure or schema work and before
            // GetDataset returns. AddCompression and the kind-specific translators add into
            // dataset.Properties.TypeProperties.Properties and would hit a null without it.
            dataset.Properties.TypeProperties = new TypeProperties(dataset.Properties);
            // Structure is optional on the node. The null check keeps AddStructure from receiving
            // a null collection, and an empty collection adds no columns.
            if (datasetNode.Structure != null && datasetNode.Structure.Count > 0)
            {
                AddStructure(context, dataset, datasetNode.Structure);
            }

            // Schema is handled with no guard. An empty DatasetSchema adds nothing, but a null one
            // would fail when enumerated.
            AddDatasetSchema(context, dataset, datasetNode.DatasetSchema);
            // The parameters container is created only when at least one parameter exists. With
            // zero parameters, dataset.Properties.Parameters is left untouched by this method.
            if (datasetNode.Parameters.Count > 0)
            {
                // A single nested property groups all parameters. Each parameter becomes a child
                // whose Name is the parameter name.
                var parameters = new NestedTypeProperty(dataset.Properties);
                foreach (var p in datasetNode.Parameters)
                {
                    var parameter = new NestedTypeProperty(parameters)
                    {
                        Name = p.Name
                    };
                    // The type is the enum member name of the parameter's DataType in lower case.
                    // A DataType member named String is written as "string".
                    parameter.Properties.AddSimple(context, "type", p.DataType.ToString().ToLower(), null, true, typeof(string));
                    // A default value is written only when Value has at least one non-whitespace
                    // character. Null, "" and "   " all give a parameter with a type and no
                    // defaultValue.
                    if (!string.IsNullOrWhiteSpace(p.Value))
                    {
                        // The parameter node's runtime type and the property name "Value" are
                        // passed along with the value, which ties the emitted entry back to the
                        // node property it came from.
                        parameter.Properties.AddSimple(context, "defaultValue", p.Value, null, true, p?.GetType(), "Value");
                    }

                    // Parameters are added in the node's collection order. Duplicate names are not
                    // checked and produce duplicate children.
                    parameters.Properties.Add(parameter);
                }

                dataset.Properties.Parameters = parameters;
            }

            // A folder is emitted only when AdfFolder has non-whitespace text. It becomes a nested
            // "folder" object holding a single "name" entry.
            if (!string.IsNullOrWhiteSpace(datasetNode.AdfFolder))
            {
                dataset.Properties.Folder = new NestedTypeProperty(dataset.Properties)
                {
                    Name = "folder"
                };
                dataset.Properties.Folder.Properties.AddSimple(context, "name", datasetNode.AdfFolder, null, true, datasetNode?.GetType(), "AdfFolder");
            }

            // Each annotation string becomes one TypeProperty, appended in collection order. An
            // empty collection adds none.
            foreach (var a in datasetNode.AdfAnnotations)
            {
                var annotation = new TypeProperty(dataset.Properties)
                {
                    Value = a
                };
                dataset.Properties.Annotations.Add(annotation);
            }

            return dataset;
        }

        /// <summary>
        /// Appends one schema entry per element of datasetSchema to dataset.Properties.Schema, so
        /// it relies on Properties and Schema already existing. Each entry always has a name and a
        /// type. Length, precision and scale are added only when the type conversion returns them.
        /// </summary>
        private static void AddDatasetSchema(Context context, Model.Dataset dataset, VulcanCollection<AstAdfDatasetSchemaElementNode> datasetSchema)
        {
            foreach (var schemaElement in datasetSchema)
            {
                // The parent passed is the Schema collection itself, cast to IFrameworkItem, so
                // each entry is parented under Schema rather than under Properties. If Schema does
                // not implement that interface, the cast yields null.
                var schemaEntry = new NestedTypeProperty(dataset.Properties.Schema as Flow.FlowFramework.Model.IFrameworkItem);

                schemaEntry.Properties.AddSimple(context, "name", schemaElement.Name, null, true, schemaElement?.GetType(), "Name");
                // Converts the element's DataType and raw type, length, precision and scale into
                // the output type string. Through the out arguments it also returns which of
                // length, precision and scale apply to that type. Each out value is null when it
                // does not apply.
                string type = schemaElement.DataType.AdfCopyActivityMappingDataTypeEnumToString(schemaElement.RawDataType, schemaElement.RawLength, schemaElement.RawPrecision, schemaElement.RawScale, out string length, out string precision, out string scale);
                schemaEntry.Properties.AddSimple(context, "type", type, null, true, typeof(string));
                // Each size attribute is written only when the conversion returned a value for it,
                // so a type with no length keeps "length" out of its entry entirely.
                if (length != null)
                {
                    // The value arrives as a string but is declared with typeof(int) as its type,
                    // which the AddSimple call receives alongside it. The same holds for precision
                    // and scale below.
                    schemaEntry.Properties.AddSimple(context, "length", length, null, true, typeof(int));
                }

                if (precision != null)
                {
                    schemaEntry.Properties.AddSimple(context, "precision", precision, null, true, typeof(int));
                }

                if (scale != null)
                {
                    schemaEntry.Properties.AddSimple(context, "scale", scale, null, true, typeof(int));
                }

                // Entries are appended in the node's element order. That order sets the column
                // order of the emitted schema.
                dataset.Properties.Schema.Add(schemaEntry);
            }
        }

        /// <summary>
        /// Adds an optional "compression" object to the dataset's TypeProperties. A null node adds
        /// nothing, so callers can pass it without checking. Any non-null node always writes both a
        /// type and a level entry. GetDataset must have run on the dataset first, because the
        /// object is added to TypeProperties.
        /// </summary>
        internal static void AddCompression(Context context, Model.Dataset dataset, AstAdfFileCompressionNode compressionNode)
        {
            if (compressionNode != null)
            {
                // The new object is parented under TypeProperties, so it ends up inside the
                // type-specific section rather than at the properties level.
                var compression = new NestedTypeProperty(dataset.Properties.TypeProperties) { Name = "compression" };
                // Unlike the parameter and schema calls, which pass null for the default, the type
                // and level calls pass the node's declared default values next to the configured
                // ones.
                compression.Properties.AddSimple(context, "type", compressionNode.CompressionType, AstAdfFileCompressionNode.CompressionTypeDefaultValue, true, compressionNode?.GetType(), "CompressionType");
                compression.Properties.AddSimple(context, "level", compressionNode.CompressionLevel, AstAdfFileCompressionNode.CompressionLevelDefaultValue, true, compressionNode?.GetType(), "CompressionLevel");
                dataset.Properties.TypeProperties.Properties.Add(compression);
            }
        }

        /// <summary>
        /// Appends one DatasetStructureColumn per column node to dataset.Properties.Structure, in
        /// collection order. The collection must be non-null. GetDataset checks for null before
        /// calling; other callers must check themselves.
        /// </summary>
        internal static void AddStructure(Context context, Model.Dataset dataset, ICollection<AstAdfDatasetStructureColumnNode> columnNodes)
        {
            // An empty collection returns without touching Structure.
            if (columnNodes.Count > 0)
            {
                foreach (var structureColumn in columnNodes)
                {
                    var column = new DatasetStructureColumn(dataset.Properties);
                    column.Name = structureColumn.Name;
                    // A data type beginning with "@" is copied verbatim, so "@dataset().colType"
                    // stays as written. Any other value is parsed as a TypeCode member name,
                    // mapped to its System type, and that type's short Name is written. For
                    // example, "Int32" becomes TypeCode.Int32, then System.Int32, then "Int32". A
                    // value that is not a TypeCode member name must be handled by ToEnum, which
                    // this method relies on.
                    column.Type = structureColumn.DataType.StartsWith("@") ? structureColumn.DataType : structureColumn.DataType.ToEnum<TypeCode>().ToSystemType().Name;
                    // The format string is copied as given, with no checks or defaults.
                    column.Format = structureColumn.Format;
                    dataset.Properties.Structure.Add(column);
                }
            }
        }

        /// <summary>
        /// Selects the translator for a dataset node by testing its runtime type, in the order
        /// written, and returns that translator's result. The first matching test wins. If one node
        /// class derives from another, the derived class's test must come earlier, or the base
        /// translator would handle it. A new dataset node class needs its own branch here; without
        /// one it reaches the NotSupportedException at the end.
        /// </summary>
        internal static Model.Dataset Translate(Context context, AstAdfDatasetBaseNode datasetNode)
        {
            // Each branch uses a type pattern to test the node and bind it, typed, in one step.
            // The translator then receives the specific node class rather than the base type.
            if (datasetNode is AstAdfAmazonMarketplaceWebServiceDatasetNode astAdfAmazonMarketplaceWebserviceDatasetNode)
            {
                return AmazonMarketplaceWebServiceDatasetTranslator.GetDataset(context, astAdfAmazonMarketplaceWebserviceDatasetNode);
            }

            if (datasetNode is AstAdfAmazonRedshiftDatasetNode astAdfAmazonRedshiftDatasetNode)
            {
                return AmazonRedshiftDatasetTranslator.GetDataset(context, astAdfAmazonRedshiftDatasetNode);
            }

            if (datasetNode is AstAdfAmazonS3DatasetNode astAdfAmazonS3DatasetNode)
            {
                return AmazonS3DatasetTranslator.GetDataset(context, astAdfAmazonS3DatasetNode);
            }

            if (datasetNode is AstAdfAmazonS3CompatibleDatasetNode astAdfAmazonS3CompatibleDatasetNode)
            {
                return AmazonS3CompatibleDatasetTranslator.GetDataset(context, astAdfAmazonS3CompatibleDatasetNode);
            }

            if (datasetNode is AstAdfAzureBlobDatasetNode astAdfAzureBlobDatasetNode)
            {
                return AzureBlobDatasetTranslator.GetDataset(context, astAdfAzureBlobDatasetNode);
            }

            if (datasetNode is AstAdfAzureCosmosDbDatasetNode astAdfAzureCosmosDbDatasetNode)
            {
                return AzureCosmosDbDatasetTranslator.GetDataset(context, astAdfAzureCosmosDbDatasetNode);
            }

            if (datasetNode is AstAdfAzureCosmosDbMongoDbDatasetNode astAdfAzureCosmosDbMongoDbDatasetNode)
            {
                return AzureCosmosDbMongoDbDatasetTranslator.GetDataset(context, astAdfAzureCosmosDbMongoDbDatasetNode);
            }

            if (datasetNode is AstAdfAzureDatabricksDeltaLakeDatasetNode astAdfAzureDatabricksDeltaLakeDatasetNode)
            {
                return AzureDatabricksDeltaLakeDatasetTranslator.GetDataset(context, astAdfAzureDatabricksDeltaLakeDatasetNode);
            }

            if (datasetNode is AstAdfAzureDataExplorerDatasetNode astAdfAzureDataExplorerDatasetNode)
            {
                return AzureDataExplorerDatasetTranslator.GetDataset(context, astAdfAzureDataExplorerDatasetNode);
            }

            if (datasetNode is AstAdfAzureDataLakeGen1DatasetNode astAdfAzureDataLakeGen1DatasetNode)
            {
                return AzureDataLakeGen1DatasetTranslator.GetDataset(context, astAdfAzureDataLakeGen1DatasetNode);
            }

            if (datasetNode is AstAdfAzureDataLakeGen2DatasetNode astAdfAzureDataLakeGen2DatasetNode)
            {
                return AzureDataLakeGen2DatasetTranslator.GetDataset(context, astAdfAzureDataLakeGen2DatasetNode);
            }

            if (datasetNode is AstAdfAzureFileStorageDatasetNode astAdfAzureFileStorageDatasetNode)
            {
                return AzureFileStorageDatasetTranslator.GetDataset(context, astAdfAzureFileStorageDatasetNode);
            }

            if (datasetNode is AstAdfAzureMariaDbDatasetNode astAdfAzureMariaDbDatasetNode)
            {
                return AzureMariaDbDatasetTranslator.GetDataset(context, astAdfAzureMariaDbDatasetNode);
            }

            if (datasetNode is AstAdfAzureMySqlDatasetNode astAdfAzureMySqlDatasetNode)
            {
                return AzureMySqlDatasetTranslator.GetDataset(context, astAdfAzureMySqlDatasetNode);
            }

            if (datasetNode is AstAdfAzurePostgreSqlDatasetNode astAdfAzurePostgreSqlDatasetNode)
            {
                return AzurePostgreSqlDatasetTranslator.GetDataset(context, astAdfAzurePostgreSqlDatasetNode);
            }

            if (datasetNode is AstAdfAzureSearchIndexDatasetNode astAdfAzureSearchIndexDatasetNode)
            {
                return AzureSearchIndexDatasetTranslator.GetDataset(context, astAdfAzureSearchIndexDatasetNode);
            }

            if (datasetNode is AstAdfAzureSqlDatabaseDatasetNode astAdfAzureSqlDatabaseDatasetNode)
            {
                return AzureSqlDatabaseDatasetTranslator.GetDataset(context, astAdfAzureSqlDatabaseDatasetNode);
            }

            if (datasetNode is AstAdfAzureSqlDataWarehouseDatasetNode astAdfAzureSqlDataWarehouseDatasetNode)
            {
                return AzureSqlDataWarehouseDatasetTranslator.GetDataset(context, astAdfAzureSqlDataWarehouseDatasetNode);
            }

            if (datasetNode is AstAdfAzureSqlMiDatasetNode astAdfAzureSqlMiDatasetNode)
            {
                return AzureSqlMiDatasetTranslator.GetDataset(context, astAdfAzureSqlMiDatasetNode);
            }

            if (datasetNode is AstAdfAzureTableDatasetNode astAdfAzureTableDatasetNode)
            {
                return AzureTableDatasetTranslator.GetDataset(context, astAdfAzureTableDatasetNode);
            }

            if (datasetNode is AstAdfCassandraDatasetNode astAdfCassandraDatasetNode)
            {
                return CassandraDatasetTranslator.GetDataset(context, astAdfCassandraDatasetNode);
            }

            if (datasetNode is AstAdfCommonDataServiceForAppsDatasetNode astAdfCommonDataServiceForAppsDatasetNode)
            {
                return CommonDataServiceForAppsDatasetTranslator.GetDataset(context, astAdfCommonDataServiceForAppsDatasetNode);
            }

            if (datasetNode is AstAdfConcurDatasetNode astAdfConcurDatasetNode)
            {
                return ConcurDatasetTranslator.GetDataset(context, astAdfConcurDatasetNode);
            }

            if (datasetNode is AstAdfCouchbaseDatasetNode astAdfCouchbaseDatasetNode)
            {
                return CouchbaseDatasetTranslator.GetDataset(context, astAdfCouchbaseDatasetNode);
            }

            if (datasetNode is AstAdfDb2DatasetNode astAdfDb2DatasetNode)
            {
                return Db2DatasetTranslator.GetDataset(context, astAdfDb2DatasetNode);
            }

            if (datasetNode is AstAdfDrillDatasetNode astAdfDrillDatasetNode)
            {
                return DrillDatasetTranslator.GetDataset(context, astAdfDrillDatasetNode);
            }

            if (datasetNode is AstAdfDynamicsAxDatasetNode astAdfDynamicsAxDatasetNode)
            {
                return DynamicsAxDatasetTranslator.GetDataset(context, astAdfDynamicsAxDatasetNode);
            }

            if (datasetNode is AstAdfDynamicsDatasetNode astAdfDynamicsDatasetNode)
            {
                return DynamicsDatasetTranslator.GetDataset(context, astAdfDynamicsDatasetNode);
            }

            if (datasetNode is AstAdfDynamicsCrmDatasetNode astAdfDynamicsCrmDatasetNode)
            {
                return DynamicsCrmDatasetTranslator.GetDataset(context, astAdfDynamicsCrmDatasetNode);
            }

            if (datasetNode is AstAdfEloquaDatasetNode astAdfEloquaDatasetNode)
            {
                return EloquaDatasetTranslator.GetDataset(context, astAdfEloquaDatasetNode);
            }

            // Branches are independent of one another. Their relative order matters only between
            // node classes related by inheritance, so a new branch can go anywhere that keeps a
            // derived class ahead of its base.
            if (datasetNode is AstAdfFileShareDatasetNode astAdfFileShareDatasetNode)
            {
                return FileShareDatasetTranslator.GetDataset(context, astAdfFileShareDatasetNode);
            }

            if (datasetNode is AstAdfFtpDatasetNode astAdfFtpDatasetNode)
            {
                return FtpDatasetTranslator.GetDataset(context, astAdfFtpDatasetNode);
            }

            if (datasetNode is AstAdfGoogleAdWordsDatasetNode astAdfGoogleAdWordsDatasetNode)
            {
                return GoogleAdWordsDatasetTranslator.GetDataset(context, astAdfGoogleAdWordsDatasetNode);
            }

            if (datasetNode is AstAdfGoogleBigQueryDatasetNode astAdfGoogleBigQueryDatasetNode)
            {
                return GoogleBigQueryDatasetTranslator.GetDataset(context, astAdfGoogleBigQueryDatasetNode);
            }

            if (datasetNode is AstAdfGoogleCloudStorageDatasetNode astAdfGoogleCloudStorageDatasetNode)
            {
                return GoogleCloudStorageDatasetTranslator.GetDataset(context, astAdfGoogleCloudStorageDatasetNode);
            }

            if (datasetNode is AstAdfGreenplumDatasetNode astAdfGreenplumDatasetNode)
            {
                return GreenplumDatasetTranslator.GetDataset(context, astAdfGreenplumDatasetNode);
            }

            if (datasetNode is AstAdfHBaseDatasetNode astAdfHBaseDatasetNode)
            {
                return HBaseDatasetTranslator.GetDataset(context, astAdfHBaseDatasetNode);
            }

            if (datasetNode is AstAdfHdfsDatasetNode astAdfHdfsDatasetNode)
            {
                return HdfsDatasetTranslator.GetDataset(context, astAdfHdfsDatasetNode);
            }

            if (datasetNode is AstAdfHiveDatasetNode astAdfHiveDatasetNode)
            {
                return HiveDatasetTranslator.GetDataset(context, astAdfHiveDatasetNode);
            }

            if (datasetNode is AstAdfHttpDatasetNode astAdfHttpDatasetNode)
            {
                return HttpDatasetTranslator.GetDataset(context, astAdfHttpDatasetNode);
            }

            if (datasetNode is AstAdfHubspotDatasetNode astAdfHubspotDatasetNode)
            {
                return HubspotDatasetTranslator.GetDataset(context, astAdfHubspotDatasetNode);
            }

            if (datasetNode is AstAdfImpalaDatasetNode astAdfImpalaDatasetNode)
            {
                return ImpalaDatasetTranslator.GetDataset(context, astAdfImpalaDatasetNode);
            }

            if (datasetNode is AstAdfInformixDatasetNode astAdfInformixDatasetNode)
            {
                return InformixDatasetTranslator.GetDataset(context, astAdfInformixDatasetNode);
            }

            if (datasetNode is AstAdfJiraDatasetNode astAdfJiraDatasetNode)
            {
                return JiraDatasetTranslator.GetDataset(context, astAdfJiraDatasetNode);
            }

            if (datasetNode is AstAdfMagentoDatasetNode astAdfMagentoDatasetNode)
            {
                return MagentoDatasetTranslator.GetDataset(context, astAdfMagentoDatasetNode);
            }

            if (datasetNode is AstAdfMariaDbDatasetNode astAdfMariaDbDatasetNode)
            {
                return MariaDbDatasetTranslator.GetDataset(context, astAdfMariaDbDatasetNode);
            }

            if (datasetNode is AstAdfMarketoDatasetNode astAdfMarketoDatasetNode)
            {
                return MarketoDatasetTranslator.GetDataset(context, astAdfMarketoDatasetNode);
            }

            if (datasetNode is AstAdfMicrosoftAccessDatasetNode astAdfMicrosoftAccessDatasetNode)
            {
                return MicrosoftAccessDatasetTranslator.GetDataset(context, astAdfMicrosoftAccessDatasetNode);
            }

            if (datasetNode is AstAdfMongoDbDatasetNode astAdfMongoDbDatasetNode)
            {
                return MongoDbDatasetTranslator.GetDataset(context, astAdfMongoDbDatasetNode);
            }

            if (datasetNode is AstAdfMongoDbAtlasDatasetNode astAdfMongoDbAtlasDatasetNode)
            {
                return MongoDbAtlasDatasetTranslator.GetDataset(context, astAdfMongoDbAtlasDatasetNode);
            }

            if (datasetNode is AstAdfMongoDbV2DatasetNode astAdfMongoDbV2DatasetNode)
            {
                return MongoDbV2DatasetTranslator.GetDataset(context, astAdfMongoDbV2DatasetNode);
            }

            if (datasetNode is AstAdfMySqlDatasetNode astAdfMySqlDatasetNode)
            {
                return MySqlDatasetTranslator.GetDataset(context, astAdfMySqlDatasetNode);
            }

            if (datasetNode is AstAdfNetezzaDatasetNode astAdfNetezzaDatasetNode)
            {
                return NetezzaDatasetTranslator.GetDataset(context, astAdfNetezzaDatasetNode);
            }

            if (datasetNode is AstAdfODataDatasetNode astAdfODataDatasetNode)
            {
                return ODataDatasetTranslator.GetDataset(context, astAdfODataDatasetNode);
            }

            if (datasetNode is AstAdfOdbcDatasetNode astAdfOdbcDatasetNode)
            {
                return OdbcDatasetTranslator.GetDataset(context, astAdfOdbcDatasetNode);
            }

            if (datasetNode is AstAdfOffice365DatasetNode astAdfOffice365DatasetNode)
            {
                return Office365DatasetTranslator.GetDataset(context, astAdfOffice365DatasetNode);
            }

            if (datasetNode is AstAdfOracleDatasetNode astAdfOracleDatasetNode)
            {
                return OracleDatasetTranslator.GetDataset(context, astAdfOracleDatasetNode);
            }

            if (datasetNode is AstAdfOracleCloudStorageDatasetNode astAdfOracleCloudStorageDatasetNode)
            {
                return OracleCloudStorageDatasetTranslator.GetDataset(context, astAdfOracleCloudStorageDatasetNode);
            }

            if (datasetNode is AstAdfOracleServiceCloudDatasetNode astAdfOracleServiceCloudDatasetNode)
            {
                return OracleServiceCloudDatasetTranslator.GetDataset(context, astAdfOracleServiceCloudDatasetNode);
            }

            if (datasetNode is AstAdfPaypalDatasetNode astAdfPaypalDatasetNode)
            {
                return PaypalDatasetTranslator.GetDataset(context, astAdfPaypalDatasetNode);
            }

            if (datasetNode is AstAdfPhoenixDatasetNode astAdfPhoenixDatasetNode)
            {
                return PhoenixDatasetTranslator.GetDataset(context, astAdfPhoenixDatasetNode);
            }

            if (datasetNode is AstAdfPostgreSqlDatasetNode astAdfPostgreSqlDatasetNode)
            {
                return PostgreSqlDatasetTranslator.GetDataset(context, astAdfPostgreSqlDatasetNode);
            }

            if (datasetNode is AstAdfPrestoDatasetNode astAdfPrestoDatasetNode)
            {
                return PrestoDatasetTranslator.GetDataset(context, astAdfPrestoDatasetNode);
            }

            if (datasetNode is AstAdfQuickBooksDatasetNode astAdfQuickBooksDatasetNode)
            {
                return QuickBooksDatasetTranslator.GetDataset(context, astAdfQuickBooksDatasetNode);
            }

            if (datasetNode is AstAdfResponsysDatasetNode astAdfResponsysDatasetNode)
            {
                return ResponsysDatasetTranslator.GetDataset(context, astAdfResponsysDatasetNode);
            }

            if (datasetNode is AstAdfRestResourceDatasetNode astAdfRestResourceDatasetNode)
            {
                return RestResourceDatasetTranslator.GetDataset(context, astAdfRestResourceDatasetNode);
            }

            if (datasetNode is AstAdfSalesforceDatasetNode astAdfSalesforceDatasetNode)
            {
                return SalesforceDatasetTranslator.GetDataset(context, astAdfSalesforceDatasetNode);
            }

            if (datasetNode is AstAdfSalesforceMarketingCloudDatasetNode astAdfSalesforceMarketingCloudDatasetNode)
            {
                return SalesforceMarketingCloudDatasetTranslator.GetDataset(context, astAdfSalesforceMarketingCloudDatasetNode);
            }

            if (datasetNode is AstAdfSalesforceServiceCloudDatasetNode astAdfSalesforceServiceCloudDatasetNode)
            {
                return SalesforceServiceCloudDatasetTranslator.GetDataset(context, astAdfSalesforceServiceCloudDatasetNode);
            }

            if (datasetNode is AstAdfSapBusinessWarehouseDatasetNode astAdfSapBusinessWarehouseDatasetNode)
            {
                return SapBusinessWarehouseDatasetTranslator.GetDataset(context, astAdfSapBusinessWarehouseDatasetNode);
            }

            if (datasetNode is AstAdfSapCloudForCustomerDatasetNode astAdfSapCloudForCustomerDatasetNode)
            {
                return SapCloudForCustomerDatasetTranslator.GetDataset(context, astAdfSapCloudForCustomerDatasetNode);
            }

            if (datasetNode is AstAdfSapEccDatasetNode astAdfSapEccDatasetNode)
            {
                return SapEccDatasetTranslator.GetDataset(context, astAdfSapEccDatasetNode);
            }

            if (datasetNode is AstAdfSapHanaDatasetNode astAdfSapHanaDatasetNode)
            {
                return SapHanaDatasetTranslator.GetDataset(context, astAdfSapHanaDatasetNode);
            }

            if (datasetNode is AstAdfSapOpenHubDatasetNode astAdfSapOpenHubDatasetNode)
            {
                return SapOpenHubDatasetTranslator.GetDataset(context, astAdfSapOpenHubDatasetNode);
            }

            if (datasetNode is AstAdfSapTableDatasetNode astAdfSapTableDatasetNode)
            {
                return SapTableDatasetTranslator.GetDataset(context, astAdfSapTableDatasetNode);
            }

            if (datasetNode is AstAdfServiceNowDatasetNode astAdfServiceNowDatasetNode)
            {
                return ServiceNowDatasetTranslator.GetDataset(context, astAdfServiceNowDatasetNode);
            }

            if (datasetNode is AstAdfSftpDatasetNode astAdfSftpDatasetNode)
            {
                return SftpDatasetTranslator.GetDataset(context, astAdfSftpDatasetNode);
            }

            if (datasetNode is AstAdfSharePointOnlineListDatasetNode astAdfSharePointOnlineListDatasetNode)
            {
                return SharePointOnlineListDatasetTranslator.GetDataset(context, astAdfSharePointOnlineListDatasetNode);
            }

            if (datasetNode is AstAdfShopifyDatasetNode astAdfShopifyDatasetNode)
            {
                return ShopifyDatasetTranslator.GetDataset(context, astAdfShopifyDatasetNode);
            }

            if (datasetNode is AstAdfSnowflakeDatasetNode astAdfSnowflakeDatasetNode)
            {
                return SnowflakeDatasetTranslator.GetDataset(context, astAdfSnowflakeDatasetNode);
            }

            if (datasetNode is AstAdfSnowflakeV2DatasetNode astAdfSnowflakeV2DatasetNode)
            {
                return SnowflakeV2DatasetTranslator.GetDataset(context, astAdfSnowflakeV2DatasetNode);
            }

            if (datasetNode is AstAdfSparkDatasetNode astAdfSparkDatasetNode)
            {
                return SparkDatasetTranslator.GetDataset(context, astAdfSparkDatasetNode);
            }

            if (datasetNode is AstAdfSqlServerDatasetNode astAdfSqlServerDatasetNode)
            {
                return SqlServerDatasetTranslator.GetDataset(context, astAdfSqlServerDatasetNode);
            }

            if (datasetNode is AstAdfSquareDatasetNode astAdfSquareDatasetNode)
            {
                return SquareDatasetTranslator.GetDataset(context, astAdfSquareDatasetNode);
            }

            if (datasetNode is AstAdfSybaseDatasetNode astAdfSybaseDatasetNode)
            {
                return SybaseDatasetTranslator.GetDataset(context, astAdfSybaseDatasetNode);
            }

            if (datasetNode is AstAdfTeradataDatasetNode astAdfTeradataDatasetNode)
            {
                return TeradataDatasetTranslator.GetDataset(context, astAdfTeradataDatasetNode);
            }

            if (datasetNode is AstAdfVerticaDatasetNode astAdfVerticaDatasetNode)
            {
                return VerticaDatasetTranslator.GetDataset(context, astAdfVerticaDatasetNode);
            }

            if (datasetNode is AstAdfWebTableDatasetNode astAdfWebTableDatasetNode)
            {
                return WebTableDatasetTranslator.GetDataset(context, astAdfWebTableDatasetNode);
            }

            if (datasetNode is AstAdfXeroDatasetNode astAdfXeroDatasetNode)
            {
                return XeroDatasetTranslator.GetDataset(context, astAdfXeroDatasetNode);
            }

            if (datasetNode is AstAdfZohoDatasetNode astAdfZohoDatasetNode)
            {
                return ZohoDatasetTranslator.GetDataset(context, astAdfZohoDatasetNode);
            }

            // A null node fails every type pattern above, so it only reaches this point after all
            // tests. It is reported as an ArgumentException naming the parameter.
            if (datasetNode == null)
            {
                throw new ArgumentException("Cannot be null", nameof(datasetNode));
            }

            // Any non-null node whose runtime class has no branch ends up here. The message
            // carries the runtime type name, for example "There is no translator for the dataset
            // type: AstAdfFooDatasetNode".
            throw new NotSupportedException("There is no translator for the dataset type: " + datasetNode.GetType().Name);

        }
    }
}

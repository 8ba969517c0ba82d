/*
 * Builds the "sink" property tree of a copy activity from Biml sink nodes.
 * DatasetSinkBaseTranslator.Translate tests the node's runtime type in a fixed order and hands it
 * to the matching per-kind translator. Each per-kind GetSink first calls a base translator, either
 * DatasetSinkBaseTranslator.GetSink directly or one layered on top of it. That base creates the
 * node named "sink" and fills the fields every sink shares. The per-kind translator then adds its
 * own properties to the node it got back. The base has to run first, because the later steps add
 * to, or search, the properties it created.
 */
namespace Ixvatro.Biml.AdfEmitter.Translators.Sinks
{
    using System;
    using System.Linq;
    using Ixvatro.Biml.AdfEmitter.IR;
    using Ixvatro.Biml.AdfEmitter.Model;
    using Ixvatro.Flow.FlowFramework.Model;
    using Ixvatro.Languages.Biml;
    using Ixvatro.Languages.Biml.DataFactory;

    /// <summary>
    /// Emits the Synapse-style warehouse sink, adding PolyBase or COPY command options on top of
    /// the pre-copy-script sink.
    /// </summary>
    internal class AzureSqlDataWarehouseSinkTranslator
    {
        /// <summary>
        /// Returns the pre-copy-script sink, extended according to the node's CopyMethod string; a
        /// CopyMethod naming neither PolyBase nor CopyCommand leaves only the base properties.
        /// </summary>
        internal static NestedTypeProperty GetSink(Context context, IFrameworkItem parentItem, AstAdfAzureSqlDataWarehouseSinkNode sinkNode)
        {
            // The base result already carries the common retry, batch and connection fields plus
            // preCopyScript, so only method-specific entries are added below.
            NestedTypeProperty sink = PreCopyScriptSinkBaseTranslator.GetSink(context, parentItem, sinkNode);

            // CopyMethod is held as a string and compared with the enum member's name, so the
            // match depends on the exact text of that name.
            if (sinkNode.CopyMethod == (AdfSynapseSinkCopyMethod.PolyBase).ToString())
            {
                sink.Properties.AddSimple(context, "allowPolyBase", true, true);

                // The settings object is emitted only when the settings node is of the PolyBase
                // type; settings of any other type under a PolyBase method produce just the
                // allowPolyBase flag.
                if (sinkNode.CopyMethodSettings is AstAdfPolyBaseSettingsNode polyBaseSettingsNode)
                {
                    NestedTypeProperty polyBaseSettings = new NestedTypeProperty(sink) { Name = "polyBaseSettings" };

                    // Each AddSimple call receives the node's value, its declared default, the
                    // node type and the member name.
                    polyBaseSettings.Properties.AddSimple(context, "rejectValue", polyBaseSettingsNode.RejectValue, AstAdfPolyBaseSettingsNode.RejectValueDefaultValue, isLiteral: true, polyBaseSettingsNode?.GetType(), nameof(polyBaseSettingsNode.RejectValue));
                    // The reject type is lowercased before it is emitted, so a value of
                    // "Percentage" is written as "percentage"; it is passed with typeof(string)
                    // and without a member name.
                    polyBaseSettings.Properties.AddSimple(context, "rejectType", polyBaseSettingsNode.RejectType.ToString().ToLower(), AstAdfPolyBaseSettingsNode.RejectTypeDefaultValue.ToString(), isLiteral: true, typeof(string));
                    polyBaseSettings.Properties.AddSimple(context, "useTypeDefault", polyBaseSettingsNode.UseTypeDefault, AstAdfPolyBaseSettingsNode.UseTypeDefaultDefaultValue, isLiteral: true, polyBaseSettingsNode?.GetType(), nameof(polyBaseSettingsNode.UseTypeDefault));

                    // rejectSampleValue is only written for percentage rejection, where a sample
                    // size is meaningful; a row-count reject type omits it.
                    if (polyBaseSettingsNode.RejectType == (AdfDatasetSinkPolyBaseSettingRejectType.Percentage).ToString())
                    {
                        polyBaseSettings.Properties.AddSimple(context, "rejectSampleValue", polyBaseSettingsNode.RejectSampleValue, AstAdfPolyBaseSettingsNode.RejectSampleValueDefaultValue, isLiteral: true, polyBaseSettingsNode?.GetType(), nameof(polyBaseSettingsNode.RejectSampleValue));
                    }

                    // The nested PolyBase object is attached to the sink only after all of its
                    // children have been added.
                    sink.Properties.Add(polyBaseSettings);
                }
            }
            else if (sinkNode.CopyMethod == (AdfSynapseSinkCopyMethod.CopyCommand).ToString())
            {
                // Marks the sink as using the COPY command; any options follow only when a
                // matching settings node is present.
                sink.Properties.AddSimple(context, "allowCopyCommand", true, true);

                // As with PolyBase, a settings node of any other type is ignored here.
                if (sinkNode.CopyMethodSettings is AstAdfCopyCommandSettingsNode copyCommandSettingsNode)
                {
                    NestedTypeProperty copyCommandSettings = new NestedTypeProperty(sink) { Name = "copyCommandSettings" };

                    // The additionalOptions object is created only if at least one of the three
                    // settings differs from its default. Once that happens, all three AddSimple
                    // calls below run, each still receiving its default for comparison.
                    if (copyCommandSettingsNode.DateFormat != AdfCopyCommandDateFormat.Default.ToString()
                     || copyCommandSettingsNode.MaxErrorCount != AstAdfCopyCommandSettingsNode.MaxErrorCountDefaultValue
                     || copyCommandSettingsNode.InsertIdentity != AdfCopyCommandInsertIdentity.Default.ToString())
                    {
                        NestedTypeProperty additionalOptions = new NestedTypeProperty(copyCommandSettings) { Name = "additionalOptions" };
                        // Options are built as text. DATEFORMAT is lowercased and wrapped in
                        // single quotes, and IDENTITY_INSERT is uppercased and quoted, so an
                        // InsertIdentity of "On" becomes "'ON'". MAXERRORS is the bare number, for
                        // example "10".
                        additionalOptions.Properties.AddSimple(context, "DATEFORMAT", $"'{copyCommandSettingsNode.DateFormat.ToString().ToLower()}'", $"'{AstAdfCopyCommandSettingsNode.DateFormatDefaultValue.ToString().ToLower()}'", isLiteral: false, typeof(string));
                        // The defaults are formatted the same way as the values, which keeps the
                        // value-to-default comparison consistent for each option.
                        additionalOptions.Properties.AddSimple(context, "MAXERRORS", copyCommandSettingsNode.MaxErrorCount.ToString(), AstAdfCopyCommandSettingsNode.MaxErrorCountDefaultValue.ToString(), isLiteral: false, typeof(string));
                        additionalOptions.Properties.AddSimple(context, "IDENTITY_INSERT", $"'{copyCommandSettingsNode.InsertIdentity.ToString().ToUpper()}'", $"'{AstAdfCopyCommandSettingsNode.InsertIdentityDefaultValue.ToString().ToUpper()}'", isLiteral: false, typeof(string));

                        // additionalOptions goes under copyCommandSettings and not directly under
                        // the sink.
                        copyCommandSettings.Properties.Add(additionalOptions);
                    }

                    // A null or empty DefaultValues collection skips the list entirely, so no
                    // empty defaultValues array is emitted.
                    if (copyCommandSettingsNode.DefaultValues != null && copyCommandSettingsNode.DefaultValues.Count > 0)
                    {
                        // A list property that holds one unnamed object per default-value node,
                        // kept in the collection's order.
                        TypePropertyList defaultValues = new TypePropertyList(copyCommandSettings) { Name = "defaultValues" };

                        foreach (var defaultValueNode in copyCommandSettingsNode.DefaultValues)
                        {
                            // Each entry is created without a Name, so it serializes as an
                            // anonymous element of the array.
                            NestedTypeProperty defaultValue = new NestedTypeProperty(defaultValues);

                            // Maps Column to columnName and Value to defaultValue for this entry.
                            defaultValue.Properties.AddSimple(context, "columnName", defaultValueNode.Column, AstAdfCopyCommandDefaultValueNode.ColumnDefaultValue, isLiteral: true, defaultValueNode?.GetType(), nameof(defaultValueNode.Column));
                            defaultValue.Properties.AddSimple(context, "defaultValue", defaultValueNode.Value, AstAdfCopyCommandDefaultValueNode.ValueDefaultValue, isLiteral: true, defaultValueNode?.GetType(), nameof(defaultValueNode.Value));

                            defaultValues.Properties.Add(defaultValue);
                        }

                        copyCommandSettings.Properties.Add(defaultValues);
                    }

                    // Added last, after the optional additionalOptions and defaultValues children
                    // have been filled in.
                    sink.Properties.Add(copyCommandSettings);
                }
            }

            return sink;
        }
    }

    /// <summary>
    /// Emits a file-share sink: it takes the format-based sink and stamps a store type onto its
    /// storeSettings.
    /// </summary>
    internal class FileShareSinkTranslator
    {
        internal static NestedTypeProperty GetSink(Context context, IFrameworkItem parentItem, AstAdfFileShareSinkNode sinkNode)
        {
            // The format base creates the sink, and possibly a storeSettings child, which the next
            // step looks up by name.
            var sink = FormatDatasetSinkBaseTranslator.GetSink(context, parentItem, sinkNode);

            // Only a nested property named "storeSettings" is extended. If the base produced none,
            // or produced a property of a different kind, the sink is returned without a store
            // type.
            if (sink.Properties.FirstOrDefault(x => x.Name == "storeSettings") is NestedTypeProperty storeSettings)
            {
                // The type string comes from the version resource under the node's runtime type
                // name plus "_Type", for example "AstAdfFileShareSinkNode_Type".
                storeSettings.Properties.AddSimple(context, "type", context.VersionResource.GetString(sinkNode.GetType().Name + "_Type"), isLiteral: true);
            }

            return sink;
        }
    }

    /// <summary>
    /// Emits a Data Lake Gen1 sink, adding a store type and expiry to storeSettings.
    /// </summary>
    internal class AzureDataLakeGen1SinkTranslator
    {
        internal static NestedTypeProperty GetSink(Context context, IFrameworkItem parentItem, AstAdfAzureDataLakeGen1SinkNode sinkNode)
        {
            var sink = FormatDatasetSinkBaseTranslator.GetSink(context, parentItem, sinkNode);

            if (sink.Properties.FirstOrDefault(x => x.Name == "storeSettings") is NestedTypeProperty storeSettings)
            {
                storeSettings.Properties.AddSimple(context, "type", context.VersionResource.GetString(sinkNode.GetType().Name + "_Type"), isLiteral: true);
                // expiryDateTime goes under storeSettings and not on the sink itself; it is
                // skipped along with the type when no storeSettings child exists.
                storeSettings.Properties.AddSimple(context, "expiryDateTime", sinkNode.ExpiryDateTime, AstAdfAzureDataLakeGen1SinkNode.ExpiryDateTimeDefaultValue, isLiteral: false, sinkNode?.GetType(), nameof(sinkNode.ExpiryDateTime));
            }

            return sink;
        }
    }

    /// <summary>
    /// Emits a Blob sink, adding a store type and block size to storeSettings.
    /// </summary>
    internal class AzureBlobSinkTranslator
    {
        internal static NestedTypeProperty GetSink(Context context, IFrameworkItem parentItem, AstAdfAzureBlobSinkNode sinkNode)
        {
            var sink = FormatDatasetSinkBaseTranslator.GetSink(context, parentItem, sinkNode);

            if (sink.Properties.FirstOrDefault(x => x.Name == "storeSettings") is NestedTypeProperty storeSettings)
            {
                storeSettings.Properties.AddSimple(context, "type", context.VersionResource.GetString(sinkNode.GetType().Name + "_Type"), isLiteral: true);
                // The node's BlockSize is written under the key blockSizeInMB.
                storeSettings.Properties.AddSimple(context, "blockSizeInMB", sinkNode.BlockSize, AstAdfAzureBlobSinkNode.BlockSizeDefaultValue, isLiteral: false, sinkNode?.GetType(), nameof(sinkNode.BlockSize));
            }

            return sink;
        }
    }

    /// <summary>
    /// Root of every sink translation: it creates the sink node and dispatches each node type to
    /// its translator.
    /// </summary>
    internal static class DatasetSinkBaseTranslator
    {
        /// <summary>
        /// Every other GetSink in this namespace starts, directly or through another base, by
        /// calling this method.
        /// </summary>
        internal static NestedTypeProperty GetSink(Context context, IFrameworkItem parentItem, AstAdfDatasetSinkBaseNode sinkNode)
        {
            // The sink is created as a nested property named "sink" under the given parent item.
            var sink = new NestedTypeProperty(parentItem) { Name = "sink" };

            // The type is looked up by the concrete runtime type name and not by the parameter's
            // static type, so derived translators that call this still get their own sink type
            // string.
            sink.Properties.AddSimple(context, "type", context.VersionResource.GetString(sinkNode.GetType().Name + "_Type"), isLiteral: true);
            // The common fields come from the base node. Each is passed with its default, the node
            // type and the member name, in the same way as the kind-specific fields.
            sink.Properties.AddSimple(context, "sinkRetryCount", sinkNode.RetryCount, AstAdfDatasetSinkBaseNode.RetryCountDefaultValue, isLiteral: false, sinkNode?.GetType(), nameof(sinkNode.RetryCount));
            sink.Properties.AddSimple(context, "sinkRetryWait", sinkNode.RetryWait, AstAdfDatasetSinkBaseNode.RetryWaitDefaultValue, isLiteral: false, sinkNode?.GetType(), nameof(sinkNode.RetryWait));
            sink.Properties.AddSimple(context, "writeBatchSize", sinkNode.WriteBatchSize, AstAdfDatasetSinkBaseNode.WriteBatchSizeDefaultValue, isLiteral: false, sinkNode?.GetType(), nameof(sinkNode.WriteBatchSize));
            sink.Properties.AddSimple(context, "writeBatchTimeout", sinkNode.WriteBatchTimeout, AstAdfDatasetSinkBaseNode.WriteBatchTimeoutDefaultValue, isLiteral: false, sinkNode?.GetType(), nameof(sinkNode.WriteBatchTimeout));
            sink.Properties.AddSimple(context, "maxConcurrentConnections", sinkNode.MaxConcurrentConnections, AstAdfDatasetSinkBaseNode.MaxConcurrentConnectionsDefaultValue, isLiteral: false, sinkNode?.GetType(), nameof(sinkNode.MaxConcurrentConnections));

            // The node's raw JSON properties are assigned to the sink as they are, with no
            // translation.
            sink.RawJsonProperties = sinkNode.RawJsonProperties;

            return sink;
        }

        /// <summary>
        /// Dispatches on the node's runtime type; the first successful type test wins, so the order
        /// of these checks decides which translator handles a type that matches more than one test.
        /// </summary>
        internal static NestedTypeProperty Translate(Context context, IFrameworkItem parentItem, AstAdfDatasetSinkBaseNode sinkNode)
        {
            // Each branch returns at once, so at most one translator runs for a given node.
            if (sinkNode is AstAdfAzureBlobSinkNode blobSink)
            {
                return AzureBlobSinkTranslator.GetSink(context, parentItem, blobSink);
            }

            if (sinkNode is AstAdfAzureCosmosDbSinkNode cosmosDbSink)
            {
                return AzureCosmosDbSinkTranslator.GetSink(context, parentItem, cosmosDbSink);
            }

            if (sinkNode is AstAdfAzureCosmosDbMongoDbSinkNode mongoDbSink)
            {
                return AzureCosmosDbMongoDbSinkTranslator.GetSink(context, parentItem, mongoDbSink);
            }

            if (sinkNode is AstAdfAzureDatabricksDeltaLakeSinkNode deltaLakeSink)
            {
                return AzureDatabricksDeltaLakeSinkTranslator.GetSink(context, parentItem, deltaLakeSink);
            }

            if (sinkNode is AstAdfAzureDataExplorerSinkNode dataExplorerSink)
            {
                return AzureDataExplorerSinkTranslator.GetSink(context, parentItem, dataExplorerSink);
            }

            if (sinkNode is AstAdfAzureDataLakeGen1SinkNode datalakeGen1Sink)
            {
                return AzureDataLakeGen1SinkTranslator.GetSink(context, parentItem, datalakeGen1Sink);
            }

            if (sinkNode is AstAdfAzureDataLakeGen2SinkNode datalakeGen2Sink)
            {
                return AzureDataLakeGen2SinkTranslator.GetSink(context, parentItem, datalakeGen2Sink);
            }

            if (sinkNode is AstAdfAzureFileStorageSinkNode fileStorageSink)
            {
                return AzureFileStorageSinkTranslator.GetSink(context, parentItem, fileStorageSink);
            }

            if (sinkNode is AstAdfAzureSqlMiSinkNode sqlMiSink)
            {
                return AzureSqlMiSinkTranslator.GetSink(context, parentItem, sqlMiSink);
            }

            if (sinkNode is AstAdfAzurePostgreSqlSinkNode postgreSqlSink)
            {
                return AzurePostgreSqlSinkTranslator.GetSink(context, parentItem, postgreSqlSink);
            }

            if (sinkNode is AstAdfAzureSearchIndexSinkNode searchIndexSink)
            {
                return AzureSearchIndexSinkTranslator.GetSink(context, parentItem, searchIndexSink);
            }

            if (sinkNode is AstAdfAzureSqlDatabaseSinkNode sqlDatabaseSink)
            {
                return AzureSqlDatabaseSinkTranslator.GetSink(context, parentItem, sqlDatabaseSink);
            }

            if (sinkNode is AstAdfAzureSqlDataWarehouseSinkNode sqlDwSink)
            {
                return AzureSqlDataWarehouseSinkTranslator.GetSink(context, parentItem, sqlDwSink);
            }

            if (sinkNode is AstAdfAzureTableSinkNode azureTableSink)
            {
                return AzureTableSinkTranslator.GetSink(context, parentItem, azureTableSink);
            }

            if (sinkNode is AstAdfDataWarehouseSinkNode dataWarehouseSink)
            {
                return DataWarehouseSinkTranslator.GetSink(context, parentItem, dataWarehouseSink);
            }

            if (sinkNode is AstAdfDynamicsCrmSinkNode dynamicsCrmSink)
            {
                return DynamicsCrmSinkTranslator.GetSink(context, parentItem, dynamicsCrmSink);
            }

            if (sinkNode is AstAdfDynamicsSinkNode dynamicsSink)
            {
                return DynamicsSinkTranslator.GetSink(context, parentItem, dynamicsSink);
            }

            if (sinkNode is AstAdfCommonDataServiceForAppsSinkNode cdsforAppsSink)
            {
                return CommonDataServiceForAppsSinkTranslator.GetSink(context, parentItem, cdsforAppsSink);
            }

            if (sinkNode is AstAdfFabricSqlDatabaseSinkNode fabricSqlDatabaseSink)
            {
                return FabricSqlDatabaseSinkTranslator.GetSink(context, parentItem, fabricSqlDatabaseSink);
            }

            if (sinkNode is AstAdfFileShareSinkNode fileShareSink)
            {
                return FileShareSinkTranslator.GetSink(context, parentItem, fileShareSink);
            }

            if (sinkNode is AstAdfInformixSinkNode informixSink)
            {
                return InformixSinkTranslator.GetSink(context, parentItem, informixSink);
            }

            if (sinkNode is AstAdfLakehouseTableSinkNode lakeHouseTableSink)
            {
                return LakehouseTableSinkTranslator.GetSink(context, parentItem, lakeHouseTableSink);
            }

            if (sinkNode is AstAdfMicrosoftAccessSinkNode microsoftAccessSink)
            {
                return MicrosoftAccessSinkTranslator.GetSink(context, parentItem, microsoftAccessSink);
            }

            if (sinkNode is AstAdfOdbcSinkNode odbcSink)
            {
                return OdbcSinkTranslator.GetSink(context, parentItem, odbcSink);
            }

            if (sinkNode is AstAdfOracleSinkNode oracleSink)
            {
                return OracleSinkTranslator.GetSink(context, parentItem, oracleSink);
            }

            if (sinkNode is AstAdfRestSinkNode restSink)
            {
                return RestSinkTranslator.GetSink(context, parentItem, restSink);
            }

            if (sinkNode is AstAdfSalesforceSinkNode salesforceSink)
            {
                return SalesforceSinkTranslator.GetSink(context, parentItem, salesforceSink);
            }

            if (sinkNode is AstAdfSalesforceServiceCloudSinkNode salesforceServiceCloudSink)
            {
                return SalesforceServiceCloudSinkTranslator.GetSink(context, parentItem, salesforceServiceCloudSink);
            }

            if (sinkNode is AstAdfSapCloudForCustomerSinkNode sapCloudCustomerSink)
            {
                return SapCloudForCustomerSinkTranslator.GetSink(context, parentItem, sapCloudCustomerSink);
            }

            if (sinkNode is AstAdfSqlServerSinkNode sqlServerSink)
            {
                return SqlServerSinkTranslator.GetSink(context, parentItem, sqlServerSink);
            }

            // A null node fails every `is` test, so it only reaches this point after all of them.
            // It gets an ArgumentException, while a non-null node of an unlisted type gets a
            // NotSupportedException naming that type.
            if (sinkNode == null)
            {
                throw new ArgumentException("Cannot be null", nameof(sinkNode));
            }
            else
            {
                throw new NotSupportedException("There is no translator for the sink type: " + sinkNode.GetType().Name);
            }
        }
    }

    /// <summary>
    /// Base for sinks that carry a copyBehavior setting on top of the common dataset sink fields.
    /// </summary>
    internal class CopyBehaviorSinkBaseTranslator
    {
        internal static NestedTypeProperty GetSink(Context context, IFrameworkItem parentItem, AstAdfCopyBehaviorSinkBaseNode sinkNode)
        {
            var sink = DatasetSinkBaseTranslator.GetSink(context, parentItem, sinkNode);

            // An explicit check skips copyBehavior when it equals its default, so the default
            // behavior never reaches the sink.
            if (sinkNode.CopyBehavior != AstAdfCopyBehaviorSinkBaseNode.CopyBehaviorDefaultValue)
            {
                sink.Properties.AddSimple(context, "copyBehavior", sinkNode.CopyBehavior, AstAdfCopyBehaviorSinkBaseNode.CopyBehaviorDefaultValue, isLiteral: false, sinkNode?.GetType(), nameof(sinkNode.CopyBehavior));
            }

            return sink;
        }
    }

    /// <summary>
    /// Azure SQL Database sinks add nothing of their own; the SQL Server database base does all the
    /// work.
    /// </summary>
    internal class AzureSqlDatabaseSinkTranslator
    {
        internal static NestedTypeProperty GetSink(Context context, IFrameworkItem parentItem, AstAdfAzureSqlDatabaseSinkNode sinkNode)
        {
            return SqlServerDatabaseSinkBaseTranslator.GetSink(context, parentItem, sinkNode);
        }
    }

    /// <summary>
    /// Base for sinks that accept a pre-copy script; the warehouse sink builds on it.
    /// </summary>
    internal class PreCopyScriptSinkBaseTranslator
    {
        internal static NestedTypeProperty GetSink(Context context, IFrameworkItem parentItem, AstAdfPreCopyScriptSinkBaseNode sinkNode)
        {
            var sink = DatasetSinkBaseTranslator.GetSink(context, parentItem, sinkNode);

            // The script is added with isLiteral false, alongside its default, the node type and
            // the member name.
            sink.Properties.AddSimple(context, "preCopyScript", sinkNode.PreCopyScript, AstAdfPreCopyScriptSinkBaseNode.PreCopyScriptDefaultValue, isLiteral: false, sinkNode?.GetType(), nameof(sinkNode.PreCopyScript));

            return sink;
        }
    }

    /// <summary>
    /// Emits a Cosmos DB sink: the common fields plus the nesting separator.
    /// </summary>
    internal class AzureCosmosDbSinkTranslator
    {
        internal static NestedTypeProperty GetSink(Context context, IFrameworkItem parentItem, AstAdfAzureCosmosDbSinkNode sinkNode)
        {
            var sink = DatasetSinkBaseTranslator.GetSink(context, parentItem, sinkNode);

            // nestingSeparator is taken from the Cosmos DB node and compared with that node type's
            // own default.
            sink.Properties.AddSimple(context, "nestingSeparator", sinkNode.NestingSeparator, AstAdfAzureCosmosDbSinkNode.NestingSeparatorDefaultValue, isLiteral: false, sinkNode?.GetType(), nameof(sinkNode.NestingSeparator));
            sink.Properties.AddSimple(context, "writeBatchTimeout", sinkNode.WriteBatchTimeout, AstAdfDatasetSinkBaseNode.WriteBatchTimeoutDefaultValue, isLiteral: false, sinkNode?.GetType(), nameof(sinkNode.WriteBatchTimeout));

            return sink;
        }
    }

    /// <summary>
    /// Dynamics CRM sinks reuse the Dynamics sink base without adding anything.
    /// </summary>
    internal class DynamicsCrmSinkTranslator
    {
        internal static NestedTypeProperty GetSink(Context context, IFrameworkItem parentItem, AstAdfDynamicsCrmSinkNode sinkNode)
        {
            // The base result is returned unchanged.
            var sink = DynamicsSinkBaseTranslator.GetSink(context, parentItem, sinkNode);

            return sink;
        }
    }
}

/*
 * Turns an SSIS executable whose object data holds a CopyToDwTask element into an
 * AstAzureSqlDataWarehouseUploadTaskNode. After ExecutableTranslator applies the shared executable
 * settings, the method resolves the storage and warehouse connections and reads scalar settings,
 * most with the node's default constants as fallbacks. It then sets the optional destination
 * table, the create flag and the distribution type. Finally it builds one column mapping per
 * source column from parallel newline-separated attribute lists, matching each source to a
 * destination slot through MappedDestinationColumnIndex.
 */
using System;
using System.Data.OleDb;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Utility.DataType;

namespace Ixvatro.Biml.SsisImporter.Translator.Tasks
{
    internal static class AzureSqlDataWarehouseUploadTranslator
    {
        [ComponentTranslatorMapping("")]
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            return TranslateAzureSqlDataWarehouseUploadTask(executable, parentItem, context);
        }

        public static AstAzureSqlDataWarehouseUploadTaskNode TranslateAzureSqlDataWarehouseUploadTask(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            // A missing CopyToDwTask child makes the method return null.
            var taskElement = Utility.GetObjectDataElement(executable.ObjectData.Xml, out _).Element("CopyToDwTask");

            if (taskElement != null)
            {
                AstAzureSqlDataWarehouseUploadTaskNode azureSqlDataWarehouseUploadTask = new(parentItem)
                {
                    ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
                };

                ExecutableTranslator.Translate(executable, azureSqlDataWarehouseUploadTask, context);

                // Each connection id is cast to the expected node type; a reference that resolves
                // to another kind of connection leaves the property null.
                azureSqlDataWarehouseUploadTask.StorageConnection = context.ConnectionManagerTranslator.TranslateReference(context, Utility.GetAttributeValue<string>(taskElement, "BlobConnectionId"), azureSqlDataWarehouseUploadTask, "StorageConnection") as AstAzureStorageConnectionNode;
                azureSqlDataWarehouseUploadTask.DataWarehouseConnection = context.ConnectionManagerTranslator.TranslateReference(context, Utility.GetAttributeValue<string>(taskElement, "DwConnectionId"), azureSqlDataWarehouseUploadTask, "DataWarehouseConnection") as AstAdoNetConnectionNode;

                azureSqlDataWarehouseUploadTask.BlobDirectory = Utility.GetAttributeValue<string>(taskElement, "BlobDirectory");
                // From here on, the third argument is the node's own default constant, passed as
                // the fallback for the attribute.
                azureSqlDataWarehouseUploadTask.BlobContainer = Utility.GetAttributeValue<string>(taskElement, "BlobContainer", AstAzureSqlDataWarehouseUploadTaskNode.BlobContainerDefaultValue);
                azureSqlDataWarehouseUploadTask.LocalDirectory = Utility.GetAttributeValue<string>(taskElement, "LocalDirectory", AstAzureSqlDataWarehouseUploadTaskNode.LocalDirectoryDefaultValue);

                azureSqlDataWarehouseUploadTask.IsRecursive = Utility.GetAttributeValue<bool>(taskElement, "Recursively", AstAzureSqlDataWarehouseUploadTaskNode.IsRecursiveDefaultValue);
                azureSqlDataWarehouseUploadTask.FileFilter = Utility.GetAttributeValue<string>(taskElement, "FileName", AstAzureSqlDataWarehouseUploadTaskNode.FileFilterDefaultValue);
                azureSqlDataWarehouseUploadTask.RowDelimiter = Utility.GetAttributeValue<string>(taskElement, "RowDelimiterType", AstAzureSqlDataWarehouseUploadTaskNode.RowDelimiterDefaultValue);
                azureSqlDataWarehouseUploadTask.ColumnDelimiter = Utility.GetAttributeValue<string>(taskElement, "ColumnDelimiter", AstAzureSqlDataWarehouseUploadTaskNode.ColumnDelimiterDefaultValue);
                azureSqlDataWarehouseUploadTask.FirstRowAsHeader = Utility.GetAttributeValue<bool>(taskElement, "IsFirstRowHeader", AstAzureSqlDataWarehouseUploadTaskNode.FirstRowAsHeaderDefaultValue);
                azureSqlDataWarehouseUploadTask.RetainFiles = Utility.GetAttributeValue<bool>(taskElement, "RetainFiles", AstAzureSqlDataWarehouseUploadTaskNode.RetainFilesDefaultValue);
                azureSqlDataWarehouseUploadTask.CompressionType = Utility.GetAttributeValue<AzureSqlDataWarehouseFileCompressionType>(taskElement, "CompressionType", AstAzureSqlDataWarehouseUploadTaskNode.CompressionTypeDefaultValue);
                azureSqlDataWarehouseUploadTask.CompressionLevel = Utility.GetAttributeValue<AzureSqlDataWarehouseFileCompressionLevel>(taskElement, "CompressionLevel", AstAzureSqlDataWarehouseUploadTaskNode.CompressionLevelDefaultValue);

                var table = Utility.GetAttributeValue<string>(taskElement, "TableName");

                // A table node is only created for a non-blank name; otherwise Table is left
                // unset.
                if (!string.IsNullOrWhiteSpace(table))
                {
                    AstUnmanagedTableResourceNode tableObject = new(azureSqlDataWarehouseUploadTask)
                    {
                        Table = table
                    };

                    azureSqlDataWarehouseUploadTask.Table = tableObject;
                }

                var operationsType = Utility.GetAttributeValue<string>(taskElement, "OperationType");
                // IsNewTable is true only when OperationType equals "Create" ignoring case; any
                // other value, or a missing attribute, gives false.
                azureSqlDataWarehouseUploadTask.IsNewTable = string.Equals("Create", operationsType, StringComparison.CurrentCultureIgnoreCase);

                var distributionType = Utility.GetAttributeValue<string>(taskElement, "TableDistribution");
                // Only "HASH" (case-insensitive) selects Hash; every other value, including a
                // missing attribute, becomes RoundRobin.
                azureSqlDataWarehouseUploadTask.TableDistribution = string.Equals("HASH", distributionType, StringComparison.CurrentCultureIgnoreCase) ? AzureSqlDataWarehouseUploadTableDistribution.Hash : AzureSqlDataWarehouseUploadTableDistribution.RoundRobin;

                // HashColumn is read only for Hash distribution, so for RoundRobin it keeps
                // whatever the node holds.
                if (azureSqlDataWarehouseUploadTask.TableDistribution == AzureSqlDataWarehouseUploadTableDistribution.Hash)
                {
                    azureSqlDataWarehouseUploadTask.HashColumn = Utility.GetAttributeValue<string>(taskElement, "HashColumnName", AstAzureSqlDataWarehouseUploadTaskNode.HashColumnDefaultValue);
                }

                // Each list is split on newlines with empty entries dropped, so "Id\n\nName" gives
                // ["Id", "Name"]. The name lists fall back to empty arrays, which makes the loop
                // run zero times when source names are absent; the other lists stay null when
                // their attribute is missing.
                var sourceColumnNames = Utility.GetAttributeValue<string>(taskElement, "SourceColumnNames")?.Split(new[] { "\n" }, StringSplitOptions.RemoveEmptyEntries) ?? Array.Empty<string>();
                var sourceColumnTypes = Utility.GetAttributeValue<string>(taskElement, "SourceColumnTypes")?.Split(new[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
                var sourceColumnWidths = Utility.GetAttributeValue<string>(taskElement, "SourceColumnWidths")?.Split(new[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
                var sourceColumnPrecisions = Utility.GetAttributeValue<string>(taskElement, "SourceColumnPrecisions")?.Split(new[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
                var sourceColumnScales = Utility.GetAttributeValue<string>(taskElement, "SourceColumnScales")?.Split(new[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);

                var destinationColumnNames = Utility.GetAttributeValue<string>(taskElement, "DestinationColumnNames")?.Split(new[] { "\n" }, StringSplitOptions.RemoveEmptyEntries) ?? Array.Empty<string>();
                var destinationColumnTypes = Utility.GetAttributeValue<string>(taskElement, "DestinationColumnTypes")?.Split(new[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
                var destinationColumnWidths = Utility.GetAttributeValue<string>(taskElement, "DestinationColumnWidths")?.Split(new[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
                var destinationColumnPrecisions = Utility.GetAttributeValue<string>(taskElement, "DestinationColumnPrecisions")?.Split(new[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
                var destinationColumnScales = Utility.GetAttributeValue<string>(taskElement, "DestinationColumnScales")?.Split(new[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);

                // Holds, for each source position, the index of the destination column it maps to.
                var mappedDestinationColumnIndex = Utility.GetAttributeValue<string>(taskElement, "MappedDestinationColumnIndex")?.Split(new[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);

                // One mapping is built per source name, and the source type, width, precision,
                // scale and mapping-index lists are indexed by the same i.
                for (var i = 0; i < sourceColumnNames.Length; i++)
                {
                    // int.TryParse sets its out value to 0 when parsing fails, so an entry that
                    // does not parse maps to destination 0 rather than keeping i; for example,
                    // entry "x" at i = 2 gives targetIndex 0.
                    var targetIndex = i;

                    int.TryParse(mappedDestinationColumnIndex[i], out targetIndex);

                    AstAzureSqlDataWarehouseUploadMappingNode dataWarehouseUploadMapping = new(azureSqlDataWarehouseUploadTask)
                    {
                        SourceColumn = sourceColumnNames[i],
                        SourceDataType = DataTypeConversion.ToDbType((OleDbType)Enum.Parse(typeof(OleDbType), sourceColumnTypes[i], true)),
                    };

                    // A width, precision or scale that fails to parse is stored as 0.
                    int.TryParse(sourceColumnWidths[i], out var sourceLength);
                    dataWarehouseUploadMapping.SourceLength = sourceLength;

                    int.TryParse(sourceColumnPrecisions[i], out var sourcePrecision);
                    dataWarehouseUploadMapping.SourcePrecision = sourcePrecision;

                    int.TryParse(sourceColumnScales[i], out var sourceScale);
                    dataWarehouseUploadMapping.SourceScale = sourceScale;

                    // The destination name is looked up by the mapped index, not by the source
                    // position.
                    dataWarehouseUploadMapping.TargetColumn = destinationColumnNames[targetIndex];

                    // The destination type list is optional. When it is missing or too short, for
                    // example targetIndex 3 with only two types, the target type becomes
                    // AnsiString.
                    if (destinationColumnTypes != null && destinationColumnTypes.Length > targetIndex)
                    {
                        dataWarehouseUploadMapping.TargetDataType = DataTypeConversion.ToDbType((OleDbType)Enum.Parse(typeof(OleDbType), destinationColumnTypes[targetIndex], true));
                    }
                    else
                    {
                        dataWarehouseUploadMapping.TargetDataType = System.Data.DbType.AnsiString;
                    }

                    // Destination width, precision and scale follow the same rule and fall back to
                    // 0 when the list is absent or shorter than targetIndex.
                    if (destinationColumnWidths != null && destinationColumnWidths.Length > targetIndex)
                    {
                        int.TryParse(destinationColumnWidths[targetIndex], out var targetLength);
                        dataWarehouseUploadMapping.TargetLength = targetLength;
                    }
                    else
                    {
                        dataWarehouseUploadMapping.TargetLength = 0;
                    }

                    if (destinationColumnPrecisions != null && destinationColumnPrecisions.Length > targetIndex)
                    {
                        int.TryParse(destinationColumnPrecisions[targetIndex], out var targetPrecision);
                        dataWarehouseUploadMapping.TargetPrecision = targetPrecision;
                    }
                    else
                    {
                        dataWarehouseUploadMapping.TargetPrecision = 0;
                    }

                    if (destinationColumnScales != null && destinationColumnScales.Length > targetIndex)
                    {
                        int.TryParse(destinationColumnScales[targetIndex], out var targetScale);
                        dataWarehouseUploadMapping.TargetScale = targetScale;
                    }
                    else
                    {
                        dataWarehouseUploadMapping.TargetScale = 0;
                    }

                    // Mappings are appended in source-column order.
                    azureSqlDataWarehouseUploadTask.ColumnMappings.Add(dataWarehouseUploadMapping);
                }

                // SQL is read last, with the node's default constant as the fallback.
                azureSqlDataWarehouseUploadTask.SQL = Utility.GetAttributeValue<string>(taskElement, "SQL", AstAzureSqlDataWarehouseUploadTaskNode.SQLDefaultValue);
                return azureSqlDataWarehouseUploadTask;
            }

            return null;
        }
    }
}

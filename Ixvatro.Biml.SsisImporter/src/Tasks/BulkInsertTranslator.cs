/*
 * Converts an SSIS bulk insert executable into a Biml AstBulkInsertTaskNode.
 * TranslateBulkInsertTask finds the BulkInsertTaskData element and lets ExecutableTranslator fill
 * the common executable properties. It then copies each namespaced attribute onto the node,
 * resolving connection names through the context's connection manager translator. The source file,
 * the destination table and the optional format file become child resource nodes owned by the
 * task. Delimiter attributes pass through ConvertBulkInsertDelimiterStringToDelimiter, which maps
 * SSIS display strings to Biml delimiter names.
 */
namespace Ixvatro.Biml.SsisImporter.Translator.Tasks
{
    using System;
    using Flow.FlowFramework.Model;
    using Languages.Biml.Task;
    using Languages.Biml;
    using Languages.Biml.Connection;
    using PlugIns;
    using SsisEmitter.Model;
    using SsisEmitter.Model.Interfaces.ControlFlow;
    using Ixvatro.Utility.Extensions;
    using static System.StringComparison;
    using static SsisEmitter.Model.SsisNamespaces;
    using static Utility;

    static class BulkInsertTranslator
    {
        /// <summary>
        /// Written in LINQ to XML expanded-name form, so TaskNamespace + "BatchSize" converts to an
        /// XName in this namespace with local name BatchSize; every element and attribute lookup in
        /// this class depends on that prefix.
        /// </summary>
        private const string TaskNamespace = "{www.microsoft.com/sqlserver/dts/tasks/bulkinserttask}";

        [ComponentTranslatorMapping(LanguageConstants.BulkInsertTask, CatalogConstants.BulkInsertTask)]
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, IR.Context context)
        {
            return TranslateBulkInsertTask(executable, parentItem, context);
        }

        public static AstBulkInsertTaskNode TranslateBulkInsertTask(IExecutable executable, IFrameworkItem parentItem, IR.Context context)
        {
            var objectDataPacketElement = executable.ObjectData.Xml.GetObjectDataElement(out var namespaceManager);
            // A missing BulkInsertTaskData element ends the method with null rather than a
            // partially filled node.
            var objectDataElement = objectDataPacketElement.Element(TaskNamespace + "BulkInsertTaskData");

            if (objectDataElement != null)
            {
                var bulkInsertTask = new AstBulkInsertTaskNode(parentItem) { ForceDisableIncrementalChangeTracking = ForceDisableIncrementalChangeTracking };
                ExecutableTranslator.Translate(executable, bulkInsertTask, context);

                bulkInsertTask.BatchSize = objectDataElement.ConvertAttributeValueToBiml(TaskNamespace + "BatchSize", AstBulkInsertTaskNode.BatchSizeDefaultValue);
                bulkInsertTask.CheckConstraints = objectDataElement.ConvertAttributeValueToBiml(TaskNamespace + "CheckConstraints", AstBulkInsertTaskNode.CheckConstraintsDefaultValue);
                bulkInsertTask.CodePage = objectDataElement.ConvertAttributeValueToBiml(TaskNamespace + "CodePage", AstBulkInsertTaskNode.CodePageDefaultValue);
                // Unlike its neighbours, this value is read straight into the SSIS enum, with Char
                // given as the default argument.
                bulkInsertTask.DataFileType = objectDataElement.GetAttributeValue(TaskNamespace + "DataFileType", SsisBulkInsertDataFileType.Char);
                bulkInsertTask.FireTriggers = objectDataElement.ConvertAttributeValueToBiml(TaskNamespace + "FireTriggers", AstBulkInsertTaskNode.FireTriggersDefaultValue);
                bulkInsertTask.FirstRow = objectDataElement.ConvertAttributeValueToBiml(TaskNamespace + "FirstRow", AstBulkInsertTaskNode.FirstRowDefaultValue);
                bulkInsertTask.KeepIdentity = objectDataElement.ConvertAttributeValueToBiml(TaskNamespace + "KeepIdentity", AstBulkInsertTaskNode.KeepIdentityDefaultValue);
                bulkInsertTask.KeepNulls = objectDataElement.ConvertAttributeValueToBiml(TaskNamespace + "KeepNulls", AstBulkInsertTaskNode.KeepNullsDefaultValue);
                bulkInsertTask.LastRow = objectDataElement.ConvertAttributeValueToBiml(TaskNamespace + "LastRow", AstBulkInsertTaskNode.LastRowDefaultValue);
                bulkInsertTask.MaximumErrors = objectDataElement.ConvertAttributeValueToBiml(TaskNamespace + "MaximumErrors", AstBulkInsertTaskNode.MaximumErrorsDefaultValue);
                bulkInsertTask.SortedData = objectDataElement.ConvertAttributeValueToBiml(TaskNamespace + "SortedData", AstBulkInsertTaskNode.SortedDataDefaultValue);
                bulkInsertTask.TableLock = objectDataElement.ConvertAttributeValueToBiml(TaskNamespace + "TableLock", AstBulkInsertTaskNode.TableLockDefaultValue);
                // The as cast leaves Connection null when the destination name resolves to
                // something other than an OLE DB connection.
                bulkInsertTask.Connection = context.ConnectionManagerTranslator.TranslateReference(context, objectDataElement.GetAttributeValue<string>(TaskNamespace + "DestinationConnectionName"), bulkInsertTask) as AstOleDbConnectionNode;
                // Field and row terminators share the same mapping, so a row terminator of "{LF}"
                // becomes "LF".
                bulkInsertTask.FieldTerminator = ConvertBulkInsertDelimiterStringToDelimiter(objectDataElement.GetAttributeValue<string>(TaskNamespace + "FieldTerminator"));
                bulkInsertTask.RowTerminator = ConvertBulkInsertDelimiterStringToDelimiter(objectDataElement.GetAttributeValue<string>(TaskNamespace + "RowTerminator"));

                // Inside the object initializer the new resource node is not yet available, so
                // TranslateReference receives its type and the property name FileConnection in
                // place of the node.
                bulkInsertTask.Source = new AstFileResourceNode(bulkInsertTask)
                { 
                    ForceDisableIncrementalChangeTracking = ForceDisableIncrementalChangeTracking,
                    FileConnection = context.ConnectionManagerTranslator.TranslateReference(context, objectDataElement.GetAttributeValue<string>(TaskNamespace + "SourceConnectionName"), typeof(AstFileResourceNode), "FileConnection") as AstFileConnectionNode
                };
                // The destination is kept as a plain table name, wrapped in an unmanaged table
                // resource parented to the task.
                bulkInsertTask.Destination = new AstUnmanagedTableResourceNode(bulkInsertTask) { ForceDisableIncrementalChangeTracking = ForceDisableIncrementalChangeTracking, Table = objectDataElement.GetAttributeValue<string>(TaskNamespace + "DestinationTableName") };

                // FormatFile is only assigned when UseFormatFile reads true; otherwise this method
                // leaves it untouched and ignores the FormatFile attribute.
                var useFormatFile = objectDataElement.GetAttributeValue<bool>(TaskNamespace + "UseFormatFile");
                if (useFormatFile)
                {
                    bulkInsertTask.FormatFile = new AstFileResourceNode(bulkInsertTask) { ForceDisableIncrementalChangeTracking = ForceDisableIncrementalChangeTracking, FileConnection = context.ConnectionManagerTranslator.TranslateReference(context, objectDataElement.GetAttributeValue<string>(TaskNamespace + "FormatFile"), typeof(AstFileResourceNode), "FileConnection") as AstFileConnectionNode };
                }

                return bulkInsertTask;
            }

            return null;
        }

        /// <summary>
        /// Matches are exact and case sensitive. For example, "{CR}{LF}" becomes "CRLF" and
        /// "Vertical Bar {|}" becomes "VerticalBar", while an unlisted string such as "~" is
        /// returned unchanged.
        /// </summary>
        private static string ConvertBulkInsertDelimiterStringToDelimiter(string bulkInsertDelimiterString)
        {
            // Null, empty or whitespace-only input yields an empty string before the switch, so
            // the switch never sees null.
            if (bulkInsertDelimiterString.IsNullOrWhiteSpace())
            {
                return string.Empty;
            }

            switch (bulkInsertDelimiterString)
            {
                case "{CR}{LF}":
                    return "CRLF";
                case "{CR}":
                    return "CR";
                case "{LF}":
                    return "LF";
                case "Semicolon {;}":
                    return "Semicolon";
                case "Comma {,}":
                    return "Comma";
                case "Tab":
                    return "Tab";
                case "Vertical Bar {|}":
                    return "VerticalBar";
                default:
                    return bulkInsertDelimiterString;
            }
        }
    }
}

/*
 * Converts a transfer-database executable from an imported package into an
 * AstTransferDatabaseTaskNode. Translate is the mapped entry point and hands off to
 * TranslateTransferDatabaseTask. That method finds the TransferDatabasesTaskData element, applies
 * the shared executable translation, copies the scalar attributes and resolves both connection
 * references through the context. It then fills the source and destination file lists with
 * GetDatabaseFiles. Without the data element it builds nothing and returns null.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Collections.Generic;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Task;
using Ixvatro.Flow.FlowFramework.Model;

namespace Ixvatro.Biml.SsisImporter.Translator.Tasks
{
    static class TransferDatabaseTranslator
    {
        /// <summary>
        /// Registered under an empty mapping key and typed to return the base AstNode, so the
        /// plug-in layer can call it like every other translator.
        /// </summary>
        [ComponentTranslatorMapping("")]
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, IR.Context context)
        {
            return TranslateTransferDatabaseTask(executable, parentItem, context);
        }

        public static AstTransferDatabaseTaskNode TranslateTransferDatabaseTask(IExecutable executable, IFrameworkItem parentItem, IR.Context context)
        {
            XmlNamespaceManager nsmgr;
            XElement dataXml = Utility.GetObjectDataElement(executable.ObjectData.Xml, out nsmgr).Element("TransferDatabasesTaskData");

            if (dataXml != null)
            {
                var transferDatabaseTask = new AstTransferDatabaseTaskNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

                // Runs before the task-specific properties, so the generic executable settings are
                // already on the node when the rest is filled in.
                ExecutableTranslator.Translate(executable, transferDatabaseTask, context);

                transferDatabaseTask.Action = Utility.ConvertAttributeValueToBiml<TransferDatabaseTaskAction>(dataXml, "Action", AstTransferDatabaseTaskNode.ActionDefaultValue);
                transferDatabaseTask.DestinationOverwrite = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "DestOverwrite", AstTransferDatabaseTaskNode.DestinationOverwriteDefaultValue);
                // Read raw, with no fallback default: a Method value of 0 gives true, and any
                // other value, for example 1, gives false.
                transferDatabaseTask.TakeDatabaseOffline = Utility.GetAttributeValue<int>(dataXml, "Method") == 0;
                transferDatabaseTask.ReattachSourceDatabase = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "ReattachSrcDB", AstTransferDatabaseTaskNode.ReattachSourceDatabaseDefaultValue);
                // The as cast leaves null when the reference resolves to anything other than a SQL
                // Server management connection.
                transferDatabaseTask.SourceConnection = context.ConnectionManagerTranslator.TranslateReference(context, Utility.GetAttributeValue<string>(dataXml, "SrcConn"), transferDatabaseTask, "SourceConnection") as AstSqlServerManagementConnectionNode;
                transferDatabaseTask.SourceDatabaseName = Utility.ConvertAttributeValueToBiml<string>(dataXml, "SrcDBName", AstTransferDatabaseTaskNode.SourceDatabaseNameDefaultValue);
                transferDatabaseTask.DestinationConnection = context.ConnectionManagerTranslator.TranslateReference(context, Utility.GetAttributeValue<string>(dataXml, "DestConn"), transferDatabaseTask, "DestinationConnection") as AstSqlServerManagementConnectionNode;
                transferDatabaseTask.DestinationDatabaseName = Utility.ConvertAttributeValueToBiml<string>(dataXml, "DestDBName", AstTransferDatabaseTaskNode.DestinationDatabaseNameDefaultValue);

                GetDatabaseFiles(Utility.GetAttributeValue<string>(dataXml, "SrcDBFiles"), transferDatabaseTask, transferDatabaseTask.SourceDatabaseFiles);
                GetDatabaseFiles(Utility.GetAttributeValue<string>(dataXml, "DestDBFiles"), transferDatabaseTask, transferDatabaseTask.DestinationDatabaseFiles);

                return transferDatabaseTask;
            }
            else
            {
                return null;
            }
        }

        private static void GetDatabaseFiles(string input, IFrameworkItem parentItem, IList<AstTransferDatabaseFileNode> databaseFiles)
        {
            string[] newline = new[] { ";" };
            string[] comma = new[] { "," };

            // Input such as "a.mdf","D:\Data","\\srv\s";"a.ldf","E:\Log","\\srv\s" yields two
            // entries, one per file; the empty entry after a trailing semicolon is dropped.
            string[] lines = input.Split(newline, StringSplitOptions.RemoveEmptyEntries);

            foreach (var line in lines)
            {
                var values = line.Split(comma, StringSplitOptions.RemoveEmptyEntries);

                // Only entries with exactly three non-empty fields become file nodes. The split
                // drops empty fields, so a,,c gives two values and is skipped, and a comma inside
                // a quoted value also changes the count because quotes are trimmed only
                // afterwards.
                if (values.Length == 3)
                {
                    // Fields are taken in the order file, folder, network share, and each node
                    // gets the task as parent plus the global change-tracking flag.
                    databaseFiles.Add(new AstTransferDatabaseFileNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking, File = Utility.TrimQuotes(values[0]), Folder = Utility.TrimQuotes(values[1]), NetworkShare = Utility.TrimQuotes(values[2])});
                }
            }
        }
    }
}

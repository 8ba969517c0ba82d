/*
 * Turns an SSIS executable whose object data holds a SqlTaskData element in the sqltask namespace
 * into an AstBackupDatabaseTaskNode. After the shared executable settings, integer codes are
 * mapped to backup action, compression and device enums, and flags are copied, with two of them
 * read only for SSIS 2016 or later. RetainDays is normalised, then a manual destination list or
 * automatic folder settings are built, depending on BackupDestinationType. Filegroup and file
 * names and the database selection are read last; GetBackupAction and GetBackupCompressionOption
 * turn the raw codes into enum values.
 */
using System;
using System.Globalization;
using System.Linq;
using Ixvatro.Biml.SsisEmitter.Model.Interfaces.ControlFlow;
using Ixvatro.Biml.SsisImporter.IR;
using Ixvatro.Biml.SsisImporter.Translator.PlugIns;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Platform;
using Ixvatro.Languages.Biml.Task;

namespace Ixvatro.Biml.SsisImporter.Translator.Tasks
{
    internal static class BackupDatabaseTranslator
    {
        [ComponentTranslatorMapping("")]
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            return TranslateBackupDatabaseTask(executable, parentItem, context);
        }

        public static AstBackupDatabaseTaskNode TranslateBackupDatabaseTask(IExecutable executable, IFrameworkItem parentItem, Context context)
        {
            // Without a SqlTaskData element the method returns null.
            var taskElement = Utility.GetObjectDataElement(executable.ObjectData.Xml, out _).Element("{www.microsoft.com/sqlserver/dts/tasks/sqltask}SqlTaskData");

            if (taskElement != null)
            {
                AstBackupDatabaseTaskNode backupDB = new(parentItem)
                {
                    ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking
                };

                ExecutableTranslator.Translate(executable, backupDB, context);

                // The action code and the incremental flag are combined, because only certain
                // pairs map to a non-default action.
                backupDB.BackupAction = GetBackupAction(Utility.GetAttributeValue<int>(taskElement, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}BackupAction"), Utility.GetAttributeValue<bool>(taskElement, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}BackupIsIncremental"));
                backupDB.BackupCompressionOption = GetBackupCompressionOption(Utility.GetAttributeValue<int>(taskElement, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}BackupCompressionAction"));
                // Device code 1 means Tape; any other value, including a missing attribute read as
                // int, means Disk.
                backupDB.BackupDeviceType = Utility.GetAttributeValue<int>(taskElement, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}BackupDeviceType") == 1 ? BackupDatabaseTaskDevice.Tape : BackupDatabaseTaskDevice.Disk;
                backupDB.BackupTailLog = Utility.ConvertAttributeValueToBiml<bool>(taskElement, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}BackupTailLog", AstBackupDatabaseTaskNode.BackupTailLogDefaultValue);
                // The as-cast leaves Connection null when the reference does not resolve to an
                // ADO.NET connection.
                backupDB.Connection = context.ConnectionManagerTranslator.TranslateReference(context, Utility.GetAttributeValue<string>(taskElement, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}Connection"), backupDB) as AstAdoNetConnectionNode;
                backupDB.ExpireDate = Utility.ConvertAttributeValueToBiml<DateTime>(taskElement, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}ExpireDate", AstBackupDatabaseTaskNode.ExpireDateDefaultValue);
                backupDB.IgnoreDatabasesInNotOnlineState = Utility.ConvertAttributeValueToBiml<bool>(taskElement, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}IgnoreDatabasesInNotOnlineState", AstBackupDatabaseTaskNode.IgnoreDatabasesInNotOnlineStateDefaultValue);
                backupDB.VerifyIntegrity = Utility.ConvertAttributeValueToBiml<bool>(taskElement, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}BackupVerifyIntegrity", AstBackupDatabaseTaskNode.VerifyIntegrityDefaultValue);
                backupDB.ServerVersion = Utility.ConvertAttributeValueToBiml<int>(taskElement, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}ServerVersion", AstBackupDatabaseTaskNode.ServerVersionDefaultValue);

                // Copy-only and replica-type settings are only read when the import targets SS2016
                // or later; for older targets the node keeps its own values.
                if (context.SsisImportOptions.SsisVersion >= SsisVersion.SS2016)
                {
                    backupDB.CopyOnlyBackup = Utility.ConvertAttributeValueToBiml<bool>(taskElement, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}CopyOnlyBackup", AstBackupDatabaseTaskNode.CopyOnlyBackupDefaultValue);
                    backupDB.IgnoreReplicaType = Utility.ConvertAttributeValueToBiml<bool>(taskElement, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}IgnoreReplicaType", AstBackupDatabaseTaskNode.IgnoreReplicaTypeDefaultValue);
                }

                // A missing RetainDays attribute yields -1.
                var retainDays = Utility.GetAttributeValue<int>(taskElement, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}RetainDays", -1);

                // A value of 14 is reset to -1 unless InDays is true. So RetainDays 14 with InDays
                // false gives -1, RetainDays 14 with InDays true keeps 14, and RetainDays 7 keeps
                // 7.
                if (retainDays == 14 && !Utility.GetAttributeValue<bool>(taskElement, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}InDays", false))
                {
                    retainDays = -1;
                }

                backupDB.RetainDays = retainDays;

                // Destination type 1 builds an explicit list of destinations; any other value
                // takes the automatic-folder branch.
                if (Utility.GetAttributeValue<int>(taskElement, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}BackupDestinationType") == 1)
                {
                    AstManualDatabaseBackupDestinationNode backupDestinationNode = new(backupDB)
                    {
                        ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                        ExistingBackupsAction = Utility.GetAttributeValue<int>(taskElement, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}BackupActionForExistingBackups") == 0 ? BackupDatabaseTaskBackupFilesExist.Append : BackupDatabaseTaskBackupFilesExist.Overwrite
                    };

                    // Children are matched on local name only, so the namespace of
                    // BackupDestinationList elements is not checked.
                    foreach (var option in taskElement.Elements())
                    {
                        if (option.Name.LocalName == "BackupDestinationList")
                        {
                            // The location is split on commas; a missing attribute becomes an
                            // empty string, which gives an empty array.
                            var destinationDefinition = Utility.GetAttributeValue<string>(option, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}BackupDestinationLocation", string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                            // Only entries with exactly two parts are kept. "0,x" becomes a File
                            // destination named x, while a name that itself contains a comma
                            // splits into three parts and the entry is skipped.
                            if (destinationDefinition.Length == 2)
                            {
                                AstManualDatabaseBackupDestinationObjectNode destinationNode = new(backupDestinationNode)
                                {
                                    ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                                    DestinationType = int.Parse(destinationDefinition[0], CultureInfo.InvariantCulture) switch
                                    {
                                        1 => BackupDatabaseTaskManualDestinationDeviceType.Database,
                                        0 => BackupDatabaseTaskManualDestinationDeviceType.File,
                                        _ => BackupDatabaseTaskManualDestinationDeviceType.Suffix
                                    },
                                    Name = destinationDefinition[1],
                                };

                                backupDestinationNode.Destinations.Add(destinationNode);
                            }
                        }
                    }

                    backupDB.BackupDestination = backupDestinationNode;
                }
                else
                {
                    // Fallbacks are false for the subfolder flag, "bak" for the extension and null
                    // for the folder.
                    var createSubfolder = Utility.GetAttributeValue<bool>(taskElement, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}BackupCreateSubFolder", false);
                    var backupFileExtension = Utility.GetAttributeValue<string>(taskElement, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}BackupFileExtension", "bak");
                    var folderPath = Utility.GetAttributeValue<string>(taskElement, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}BackupDestinationAutoFolderPath", null);

                    // Because the extension falls back to "bak", the automatic destination is
                    // created unless the extension comes back empty, no subfolder is requested and
                    // no folder path is set.
                    if (createSubfolder || !string.IsNullOrEmpty(backupFileExtension) || !string.IsNullOrEmpty(folderPath))
                    {
                        AstAutomaticDatabaseBackupDestinationNode automaticBackupDestination = new(backupDB)
                        {
                            ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking,
                            CreateSubfolder = createSubfolder,
                            BackupFileExtension = backupFileExtension,
                            Folder = folderPath
                        };

                        backupDB.BackupDestination = automaticBackupDestination;
                    }
                }

                var fileGroupsFiles = Utility.GetAttributeValue<string>(taskElement, "{www.microsoft.com/sqlserver/dts/tasks/sqltask}BackupFileGroupsFiles");

                // Names are only added when the value contains a comma: "A,B" adds A and B, while
                // a single "A" adds nothing.
                if (fileGroupsFiles.Contains(","))
                {
                    foreach (var s in fileGroupsFiles.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        backupDB.FilegroupsFiles.Add(s);
                    }
                }

                // ProcessDatabaseSelections fills backupDB.Databases from the task element and
                // returns the selection mode stored on the node.
                backupDB.DatabaseSelectionMode = MaintenancePlanUtility.ProcessDatabaseSelections(taskElement, backupDB.Databases);
                return backupDB;
            }

            return null;
        }

        /// <summary>
        /// Only three pairs give a specific action: (0, false) gives Database, (1, true) gives
        /// Incremental and (2, false) gives Log. Every other pair, such as (1, false) or (2, true),
        /// falls back to Database.
        /// </summary>
        private static BackupDatabaseTaskBackupAction GetBackupAction(int backupAction, bool backupIsIncremental)
        {
            if (backupAction == 0 && !backupIsIncremental)
                return BackupDatabaseTaskBackupAction.Database;
            if (backupAction == 1 & backupIsIncremental)
                return BackupDatabaseTaskBackupAction.Incremental;
            if (backupAction == 2 && !backupIsIncremental)
                return BackupDatabaseTaskBackupAction.Log;
            return BackupDatabaseTaskBackupAction.Database;
        }

        /// <summary>
        /// 1 maps to Compress and 2 to DoNotCompress, while 0 and any unknown code map to Default.
        /// </summary>
        private static BackupDatabaseTaskBackupCompressionOption GetBackupCompressionOption(int backupCompressionOption)
        {
            return backupCompressionOption switch
            {
                0 => BackupDatabaseTaskBackupCompressionOption.Default,
                1 => BackupDatabaseTaskBackupCompressionOption.Compress,
                2 => BackupDatabaseTaskBackupCompressionOption.DoNotCompress,
                _ => BackupDatabaseTaskBackupCompressionOption.Default
            };
        }
    }
}

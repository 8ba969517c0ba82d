/*
 * Converts an imported executable whose object data holds TransferSqlServerObjectsTaskData into an
 * AstTransferSqlServerObjectsTaskNode, and returns null when that element is missing. Translate is
 * the mapped entry point and delegates to the typed method. That method runs the shared executable
 * translation and sets a long series of boolean flags plus one enum option. It then resolves
 * source and destination settings and fills one string collection per object kind. Each value
 * comes from one attribute of the data element, and no value depends on another.
 */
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
    static class TransferSqlServerObjectsTranslator
    {
        /// <summary>
        /// Registered under an empty mapping key and typed as AstNode so the plug-in layer calls it
        /// the same way as every other translator.
        /// </summary>
        [ComponentTranslatorMapping("")]
        public static AstNode Translate(IExecutable executable, IFrameworkItem parentItem, IR.Context context)
        {
            return TranslateTransferSqlServerObjectsTask(executable, parentItem, context);
        }

        public static AstTransferSqlServerObjectsTaskNode TranslateTransferSqlServerObjectsTask(IExecutable executable, IFrameworkItem parentItem, IR.Context context)
        {
            XmlNamespaceManager nsmgr;
            // Only the direct child element is searched; the out namespace manager is not used
            // again in this method.
            XElement dataXml = Utility.GetObjectDataElement(executable.ObjectData.Xml, out nsmgr).Element("TransferSqlServerObjectsTaskData");

            if (dataXml != null)
            {
                // The node is created with its parent and the global change-tracking flag before
                // anything else, so later calls receive a fully parented node.
                var transferSqlServerObjectsTask = new AstTransferSqlServerObjectsTaskNode(parentItem) { ForceDisableIncrementalChangeTracking = Utility.ForceDisableIncrementalChangeTracking };

                // Generic executable settings are applied first; the task-specific properties
                // below are then set on top of them.
                ExecutableTranslator.Translate(executable, transferSqlServerObjectsTask, context);

                // Every CopyAll flag from here to CopyAllXmlSchemaCollections reads an attribute
                // named like its property, except CopyAllDriObjects, which reads
                // CopyAllDRIObjects. Each call passes the node's matching DefaultValue constant as
                // the fallback.
                transferSqlServerObjectsTask.CopyAllDefaults = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "CopyAllDefaults", AstTransferSqlServerObjectsTaskNode.CopyAllDefaultsDefaultValue);
                transferSqlServerObjectsTask.CopyAllDriObjects = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "CopyAllDRIObjects", AstTransferSqlServerObjectsTaskNode.CopyAllDriObjectsDefaultValue);
                transferSqlServerObjectsTask.CopyAllObjects = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "CopyAllObjects", AstTransferSqlServerObjectsTaskNode.CopyAllObjectsDefaultValue);
                transferSqlServerObjectsTask.CopyAllPartitionFunctions = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "CopyAllPartitionFunctions", AstTransferSqlServerObjectsTaskNode.CopyAllPartitionFunctionsDefaultValue);
                transferSqlServerObjectsTask.CopyAllPartitionSchemes = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "CopyAllPartitionSchemes", AstTransferSqlServerObjectsTaskNode.CopyAllPartitionSchemesDefaultValue);
                transferSqlServerObjectsTask.CopyAllRules = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "CopyAllRules", AstTransferSqlServerObjectsTaskNode.CopyAllRulesDefaultValue);
                transferSqlServerObjectsTask.CopyAllSchemas = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "CopyAllSchemas", AstTransferSqlServerObjectsTaskNode.CopyAllSchemasDefaultValue);
                transferSqlServerObjectsTask.CopyAllSqlAssemblies = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "CopyAllSqlAssemblies", AstTransferSqlServerObjectsTaskNode.CopyAllSqlAssembliesDefaultValue);
                // This flag and the StoredProcedures list read further down are set independently,
                // and neither is checked against the other.
                transferSqlServerObjectsTask.CopyAllStoredProcedures = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "CopyAllStoredProcedures", AstTransferSqlServerObjectsTaskNode.CopyAllStoredProceduresDefaultValue);
                // This flag and the Tables list filled from TablesList are likewise read
                // separately.
                transferSqlServerObjectsTask.CopyAllTables = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "CopyAllTables", AstTransferSqlServerObjectsTaskNode.CopyAllTablesDefaultValue);
                transferSqlServerObjectsTask.CopyAllUserDefinedAggregates = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "CopyAllUserDefinedAggregates", AstTransferSqlServerObjectsTaskNode.CopyAllUserDefinedAggregatesDefaultValue);
                transferSqlServerObjectsTask.CopyAllUserDefinedDataTypes = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "CopyAllUserDefinedDataTypes", AstTransferSqlServerObjectsTaskNode.CopyAllUserDefinedDataTypesDefaultValue);
                transferSqlServerObjectsTask.CopyAllUserDefinedFunctions = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "CopyAllUserDefinedFunctions", AstTransferSqlServerObjectsTaskNode.CopyAllUserDefinedFunctionsDefaultValue);
                transferSqlServerObjectsTask.CopyAllUserDefinedTypes = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "CopyAllUserDefinedTypes", AstTransferSqlServerObjectsTaskNode.CopyAllUserDefinedTypesDefaultValue);
                transferSqlServerObjectsTask.CopyAllViews = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "CopyAllViews", AstTransferSqlServerObjectsTaskNode.CopyAllViewsDefaultValue);
                transferSqlServerObjectsTask.CopyAllXmlSchemaCollections = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "CopyAllXmlSchemaCollections", AstTransferSqlServerObjectsTaskNode.CopyAllXmlSchemaCollectionsDefaultValue);
                // The flags from CopyData through CopyTriggers follow the same rule: one
                // same-named attribute per property, with the node's constant as fallback.
                transferSqlServerObjectsTask.CopyData = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "CopyData", AstTransferSqlServerObjectsTaskNode.CopyDataDefaultValue);
                transferSqlServerObjectsTask.CopyDatabaseRoles = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "CopyDatabaseRoles", AstTransferSqlServerObjectsTaskNode.CopyDatabaseRolesDefaultValue);
                transferSqlServerObjectsTask.CopyDatabaseUsers = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "CopyDatabaseUsers", AstTransferSqlServerObjectsTaskNode.CopyDatabaseUsersDefaultValue);
                transferSqlServerObjectsTask.CopyForeignKeys = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "CopyForeignKeys", AstTransferSqlServerObjectsTaskNode.CopyForeignKeysDefaultValue);
                transferSqlServerObjectsTask.CopyFullTextIndexes = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "CopyFullTextIndexes", AstTransferSqlServerObjectsTaskNode.CopyFullTextIndexesDefaultValue);
                transferSqlServerObjectsTask.CopyIndexes = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "CopyIndexes", AstTransferSqlServerObjectsTaskNode.CopyIndexesDefaultValue);
                transferSqlServerObjectsTask.CopyObjectLevelPermissions = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "CopyObjectLevelPermissions", AstTransferSqlServerObjectsTaskNode.CopyObjectLevelPermissionsDefaultValue);
                transferSqlServerObjectsTask.CopyPrimaryKeys = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "CopyPrimaryKeys", AstTransferSqlServerObjectsTaskNode.CopyPrimaryKeysDefaultValue);
                transferSqlServerObjectsTask.CopySchema = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "CopySchema", AstTransferSqlServerObjectsTaskNode.CopySchemaDefaultValue);
                // Set independently of the Logins collection filled later from LoginsList.
                transferSqlServerObjectsTask.CopySqlServerLogins = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "CopySqlServerLogins", AstTransferSqlServerObjectsTaskNode.CopySqlServerLoginsDefaultValue);
                transferSqlServerObjectsTask.CopyTriggers = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "CopyTriggers", AstTransferSqlServerObjectsTaskNode.CopyTriggersDefaultValue);
                // DropObjectsFirst and the ExistingData option below are read separately, and no
                // combination of them is rejected here.
                transferSqlServerObjectsTask.DropObjectsFirst = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "DropObjectsFirst", AstTransferSqlServerObjectsTaskNode.DropObjectsFirstDefaultValue);
                // This is the only enum option in the task. The generic argument
                // TransferSqlServerObjectTaskExistingDataOption controls how the attribute text is
                // converted, with ExistingDataDefaultValue as fallback.
                transferSqlServerObjectsTask.ExistingData = Utility.ConvertAttributeValueToBiml<TransferSqlServerObjectTaskExistingDataOption>(dataXml, "ExistingData", AstTransferSqlServerObjectsTaskNode.ExistingDataDefaultValue);
                transferSqlServerObjectsTask.GenerateScriptsInUnicode = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "GenerateScriptsInUnicode", AstTransferSqlServerObjectsTaskNode.GenerateScriptsInUnicodeDefaultValue);
                transferSqlServerObjectsTask.IncludeDependentObjects = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "IncludeDependentObjects", AstTransferSqlServerObjectsTaskNode.IncludeDependentObjectsDefaultValue);
                transferSqlServerObjectsTask.IncludeExtendedProperties = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "IncludeExtendedProperties", AstTransferSqlServerObjectsTaskNode.IncludeExtendedPropertiesDefaultValue);
                transferSqlServerObjectsTask.UseCollation = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "UseCollation", AstTransferSqlServerObjectsTaskNode.UseCollationDefaultValue);
                // The source connection identifier is read raw and resolved through the context
                // with the node as owner and SourceConnection as property name. The as cast leaves
                // null for anything that is not a SQL Server management connection.
                transferSqlServerObjectsTask.SourceConnection = context.ConnectionManagerTranslator.TranslateReference(context, Utility.GetAttributeValue<string>(dataXml, "SourceConnection"), transferSqlServerObjectsTask, "SourceConnection") as AstSqlServerManagementConnectionNode;
                transferSqlServerObjectsTask.SourceTranslateChar = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "SourceTranslateChar", AstTransferSqlServerObjectsTaskNode.SourceTranslateCharDefaultValue);
                // The database name is converted with SourceDatabaseDefaultValue as fallback,
                // unlike the connection identifier above, which has no default.
                transferSqlServerObjectsTask.SourceDatabase = Utility.ConvertAttributeValueToBiml<string>(dataXml, "SourceDatabase", AstTransferSqlServerObjectsTaskNode.SourceDatabaseDefaultValue);
                // The destination settings mirror the source ones: connection resolved under the
                // DestinationConnection name, then the TranslateChar flag, then the database name
                // with its own default.
                transferSqlServerObjectsTask.DestinationConnection = context.ConnectionManagerTranslator.TranslateReference(context, Utility.GetAttributeValue<string>(dataXml, "DestinationConnection"), transferSqlServerObjectsTask, "DestinationConnection") as AstSqlServerManagementConnectionNode;
                transferSqlServerObjectsTask.DestinationTranslateChar = Utility.ConvertAttributeValueToBiml<bool>(dataXml, "DestinationTranslateChar", AstTransferSqlServerObjectsTaskNode.DestinationTranslateCharDefaultValue);
                transferSqlServerObjectsTask.DestinationDatabase = Utility.ConvertAttributeValueToBiml<string>(dataXml, "DestinationDatabase", AstTransferSqlServerObjectsTaskNode.DestinationDatabaseDefaultValue);
                // From here on, each object list is read as a raw string from an attribute named
                // after the collection plus List. The string is expanded by ProcessSafeArray and
                // appended with AddRange, so existing entries are kept and new items follow in the
                // order returned.
                transferSqlServerObjectsTask.Defaults.AddRange(MaintenancePlanUtility.ProcessSafeArray(Utility.GetAttributeValue<string>(dataXml, "DefaultsList")));
                transferSqlServerObjectsTask.Logins.AddRange(MaintenancePlanUtility.ProcessSafeArray(Utility.GetAttributeValue<string>(dataXml, "LoginsList")));
                transferSqlServerObjectsTask.PartitionFunctions.AddRange(MaintenancePlanUtility.ProcessSafeArray(Utility.GetAttributeValue<string>(dataXml, "PartitionFunctionsList")));
                transferSqlServerObjectsTask.PartitionSchemes.AddRange(MaintenancePlanUtility.ProcessSafeArray(Utility.GetAttributeValue<string>(dataXml, "PartitionSchemesList")));
                transferSqlServerObjectsTask.Rules.AddRange(MaintenancePlanUtility.ProcessSafeArray(Utility.GetAttributeValue<string>(dataXml, "RulesList")));
                transferSqlServerObjectsTask.Schemas.AddRange(MaintenancePlanUtility.ProcessSafeArray(Utility.GetAttributeValue<string>(dataXml, "SchemasList")));
                transferSqlServerObjectsTask.SqlAssemblies.AddRange(MaintenancePlanUtility.ProcessSafeArray(Utility.GetAttributeValue<string>(dataXml, "SqlAssembliesList")));
                transferSqlServerObjectsTask.StoredProcedures.AddRange(MaintenancePlanUtility.ProcessSafeArray(Utility.GetAttributeValue<string>(dataXml, "StoredProceduresList")));
                // Tables is filled whatever CopyAllTables holds, so both can carry values at once.
                transferSqlServerObjectsTask.Tables.AddRange(MaintenancePlanUtility.ProcessSafeArray(Utility.GetAttributeValue<string>(dataXml, "TablesList")));
                transferSqlServerObjectsTask.UserDefinedAggregates.AddRange(MaintenancePlanUtility.ProcessSafeArray(Utility.GetAttributeValue<string>(dataXml, "UserDefinedAggregatesList")));
                transferSqlServerObjectsTask.UserDefinedDataTypes.AddRange(MaintenancePlanUtility.ProcessSafeArray(Utility.GetAttributeValue<string>(dataXml, "UserDefinedDataTypesList")));
                transferSqlServerObjectsTask.UserDefinedFunctions.AddRange(MaintenancePlanUtility.ProcessSafeArray(Utility.GetAttributeValue<string>(dataXml, "UserDefinedFunctionsList")));
                transferSqlServerObjectsTask.UserDefinedTypes.AddRange(MaintenancePlanUtility.ProcessSafeArray(Utility.GetAttributeValue<string>(dataXml, "UserDefinedTypesList")));
                // Users is filled from UsersList independently of the CopyDatabaseUsers flag.
                transferSqlServerObjectsTask.Users.AddRange(MaintenancePlanUtility.ProcessSafeArray(Utility.GetAttributeValue<string>(dataXml, "UsersList")));
                transferSqlServerObjectsTask.Views.AddRange(MaintenancePlanUtility.ProcessSafeArray(Utility.GetAttributeValue<string>(dataXml, "ViewsList")));
                // The last collection; after this line every property this method sets has been
                // assigned.
                transferSqlServerObjectsTask.XmlSchemaCollections.AddRange(MaintenancePlanUtility.ProcessSafeArray(Utility.GetAttributeValue<string>(dataXml, "XmlSchemaCollectionsList")));

                // The node goes back with all flags, connections and lists set in this single
                // pass.
                return transferSqlServerObjectsTask;
            }
            else
            {
                // Reached only when TransferSqlServerObjectsTaskData is missing; the caller gets
                // null rather than an exception or a partly filled node.
                return null;
            }
        }
    }
}
